/*
 * Turns the wizard's selections into one =BTSM formula per selected book and passes each to an
 * IReportRenderer, which writes it into a single cell. The constructor only stores the selections.
 * Render, which the launcher hands to RentExcelRenderer when the wizard finishes, builds a
 * report-options string once from the display options and reuses it for every book. The private
 * mappers turn option ToString() text into short codes for that string. Field mnemonics are joined
 * into one quoted argument that is split where it would grow too long.
 */
using System;
using System.Collections.Generic;
using Talrotro.Util;
using Talrotro.Util.Report;
using Talrotro.Excel.FormulaRendering;
using Talrotro.OfficeTools.DataModel;
using Talrotro.OfficeTools.TSFieldsSearchTool;
namespace Talrotro.OfficeTools.TSAPIWizard
{
    /// <summary>
    ///  NSF renderer class for rendering a BTSM formula in a cell
    ///  </summary>
    public class TSAPIWizardRenderer
    {
        /// <summary>
        /// Layout choices: whether to open a new worksheet per book, and the existing cell to write
        /// to otherwise.
        /// </summary>
        readonly LayoutOptionsModel _layoutOptionsModel;
        /// <summary>
        /// Display options that become the quoted key=value arguments after the field list.
        /// </summary>
        readonly DisplayOptionsModel _displayOptionsModel;
        readonly string _selectedTsType;
        readonly string _selectedFirm;
        readonly string _selectedBookType;
        /// <summary>
        /// Its Books array sets how many formulas Render writes, one per entry, in array order.
        /// </summary>
        readonly BookList _selectedBooksList;
        /// <summary>
        /// Each field's Mnemonic becomes part of the comma-separated field argument, kept in list
        /// order.
        /// </summary>
        readonly Talrotro.OfficeTools.DataModel.FieldList _selectedFieldList;

        /// <summary>
        ///  Constructor is invoked by TSAPIWizardUipController Creator Method
        ///  </summary>
        /// <param name="layoutOptionsModel"/>
        /// <param name="displayOptionsModel"/>
        /// <param name="selectedTsType"/>
        /// <param name="selectedFirm"/>
        /// <param name="selectedBookType"/>
        /// <param name="selectedBooksList"/>
        /// <param name="selectedFieldList"/>
        public TSAPIWizardRenderer(
            LayoutOptionsModel layoutOptionsModel,
            DisplayOptionsModel displayOptionsModel,
            string selectedTsType,
            string selectedFirm,
            string selectedBookType,
            BookList selectedBooksList,
            Talrotro.OfficeTools.DataModel.FieldList selectedFieldList)
        {
            _layoutOptionsModel = layoutOptionsModel;
            _displayOptionsModel = displayOptionsModel;
            // Stored but not read anywhere in Render or the mappers.
            _selectedTsType = selectedTsType; //not really required now but added for consistency.
            _selectedFirm = selectedFirm;
            _selectedBookType = selectedBookType;
            _selectedBooksList = selectedBooksList;
            _selectedFieldList = selectedFieldList;
        }
        /// <summary>
        ///  Where the function is called to render the cell
        ///  </summary>
        /// <param name="reportRenderer"/>        
        public void Render(IReportRenderer reportRenderer)
        {
            // Read once, so every book in one Render call is laid out the same way.
            var startNew = startNewSheet();
            // A new sheet always starts at A1; otherwise the formula goes to the address chosen in
            // the layout options.
            var topLeftAddress = startNew ? new ExcelAddress("A1") : _layoutOptionsModel.ExistingAddress;
            var referenceResolver = new ReferenceResolverExcel(topLeftAddress.LocalAddress);
            var stringBuilder = new ExcelFormulaStringBuilder();
            var syntaxBuilder = new FormulaSyntaxBuilderAdapter("BTSM");
            var keyValueBuilder = new KeyValueBuilderExcel("{0}={1}", "&",
                (string s, out ExcelAddress address) => TryParseExcelAddress(topLeftAddress, s, out address));
            // Builds seven quoted arguments, such as "SecFmt=ST","SecFltr=AL". The last one,
            // IncCash, is left open here; GetCurrencyAbbreviation adds its closing quote and may
            // add a Crncy argument.
            String reportOptions = "\"SecFmt=" + GetSecNameAbbreviation(_displayOptionsModel.SecurityNameFormatValue.ToString()) + "\""
                + ",\"SecFltr=" + GetSecFilterAbbreviation(_displayOptionsModel.SecurityFilterValue.ToString()) + "\""
                + ",\"ResBy=" + GetViewResultByAbbreviation(_displayOptionsModel.DisplayResultsBy.ToString()) + "\""
                + ",\"PosBy=" + GetCashNumberContractAbbreviation(_displayOptionsModel.ShowPositionBy.ToString()) + "\""
                + ",\"PosIn1K=" + GetPosInThousandAbbreviation(_displayOptionsModel.DisplayInThousands.ToString()) + "\""
                + ",\"SecRisk=" + GetSecondRiskAbbreviation(_displayOptionsModel.SecondRisk.ToString()) + "\""
                + ",\"IncCash=" + GetIncludeCashPositionAbbreviation(_displayOptionsModel.IncludeCashPosition.ToString()) + GetCurrencyAbbreviation();

            // The options string above is shared, so only the book name changes from one formula
            // to the next.
            for (int indexBook = 0; indexBook < _selectedBooksList.Books.Length; indexBook++)
            {
                // A 1x1 array, so each report block writes exactly one cell holding the formula
                // text.
                var values2D = new object[1, 1];
                string fieldNames = string.Empty;
                // The index in fieldNames where the current quoted piece starts. The length check
                // below counts only the characters added since that index.
                int fieldNamesPreviousIndex = 0;
                //Building the 2D value parameter to the BTSM function.
                for (int indexField = 0; indexField < _selectedFieldList.Fields.Length; indexField++)
                {
                    // Keeps each quoted piece of the field list within 255 characters, Excel's
                    // limit for a text constant in a formula. With ten-character mnemonics, 23
                    // fields plus commas reach 253. For the 24th, 253+10+1-0=264>255, so a break
                    // is inserted first.
                    if (fieldNames.Length + _selectedFieldList.Fields[indexField].Mnemonic.Length + 1 - fieldNamesPreviousIndex > 255)
                    {
                        // Closes the current literal, joins with the & operator and opens a new
                        // one. Inside the outer quotes added at 416, the result reads
                        // "A,B,"&"C,...".
                        fieldNames += "\"&\"";
                        fieldNamesPreviousIndex = fieldNames.Length;
                    }
                    fieldNames += _selectedFieldList.Fields[indexField].Mnemonic;
                    // A comma follows every mnemonic except the last, so the list never ends with
                    // a separator.
                    if (indexField != _selectedFieldList.Fields.Length - 1)
                    {
                        fieldNames += ",";
                    }
                }
                var firm = "\"" + _selectedFirm + "\"";
                var book = "\"" + _selectedBooksList.Books[indexBook] + "\"";
                var typeOfBook = "\"" + _selectedBookType + "\"";
                var fieldNamesFormatted = "\"" + fieldNames + "\"";
                // Arguments go in the order firm, book, book type, field list, then the option
                // arguments. For example:
                // =BTSM("F","B1","T","PX,YLD","SecFmt=ST",...,"IncCash=Yes").
                values2D[0, 0] = "=BTSM(" + firm + "," + book + "," + typeOfBook + "," + fieldNamesFormatted + "," + reportOptions + ")";
                //Write the formula in the cell.
                IReportData reportDataAdaptor = new ReportDataAdaptor(values2D);
                var reportData = new List<IReportData> { reportDataAdaptor };

                var cellOffsets = new List<Offset>();
                cellOffsets.Add(new Offset(0, 0));

                if (startNew)
                {
                    // Each book gets its own worksheet, named after the book, before its formula
                    // is laid out at A1.
                    reportRenderer.GotoNewSheet(_selectedBooksList.Books[indexBook], false);
                }
                // One offset of (0,0) paired with one data block places the formula exactly at
                // topLeftAddress.
                reportRenderer.OnReportLayout(topLeftAddress,
                    new ReportLayoutAdaptor(cellOffsets.ToArray(), reportData.ToArray()));
            }// end of for 
        }
        private String GetCurrencyAbbreviation() {
            // Adds a currency argument only when a currency is set and its ISO code is not the
            // literal "Default". Otherwise it returns a lone quote that closes the IncCash
            // argument. For example, USD gives ...,"IncCash=Yes","Crncy=USD".
            return (_displayOptionsModel.Currency != null && _displayOptionsModel.Currency.IsoCode != "Default")
                ? "\",\"Crncy=" + _displayOptionsModel.Currency.IsoCode + "\"" : "\"";
        }
        private bool startNewSheet() {
            return _layoutOptionsModel.UseNewWorksheet;
        }
        /// <summary>
        /// This and the mappers below take the option's ToString() text. An option value has a name
        /// in each spelling, and ToString() may give any of them, so each case lists them all. Any
        /// value not listed maps to an empty abbreviation, which still writes the key with no value
        /// (e.g. "SecRisk=").
        /// </summary>
        private String GetSecondRiskAbbreviation(String p) {
            String s = "";
            switch (p) {
                case "True":
                    s = "Yes";
                    break;
                case "False":
                    s = "No";
                    break;
                default:
                    s = "";
                    break;
            }
            return s;
        }
        private String GetIncludeCashPositionAbbreviation(String p) {
            String s = "";
            switch (p) {
                case "True":
                    s = "Yes";
                    break;
                case "False":
                    s = "No";
                    break;
                default:
                    s = "";
                    break;
            }
            return s;
        }
        private String GetPosInThousandAbbreviation(String p) {
            String s = "";
            switch (p) {
                case "True":
                    s = "Yes";
                    break;
                case "False":
                    s = "No";
                    break;
                default:
                    s = "";
                    break;
            }
            return s;
        }
        private String GetCashNumberContractAbbreviation(String p) {
            String s = "";
            switch (p) {
                // Several spellings of the same option all map to C.
                case "CASH": case "REPORT_VTYPE_CASH":
                case "Cash":
                    s = "C";
                    break;
                case "NUMBER_OF_CONTRACTS": case "REPORT_VTYPE_NOTIONAL":
                case "NumberOfContracts":
                    s = "NC";
                    break;
                default:
                    s = "";
                    break;
            }
            return s;
        }
        private String GetViewResultByAbbreviation(String p) {
            String s = "";
            switch (p) {
                // Both casings map to the same code. MultiCurrency has only one spelling listed
                // here.
                case "TRADER":
                case "Trader":
                    s = "TR";
                    break;
                case "SECURITY":
                case "Security":
                    s = "SC";
                    break;
                // The resulting MC matches the code GetSecFilterAbbreviation uses for the
                // MTD-combined filter, but the two sit under different keys (ResBy and SecFltr).
                case "MultiCurrency":
                    s = "MC";
                    break;
                default:
                    s = "";
                    break;
            }
            return s;
        }
        private String GetSecNameAbbreviation(String p) {
            String s = "";
            switch (p) {
                case "SHORT_NAME": case "SEC_FORMAT_SHORT_TAG":
                case "ShortTickerCoupon":
                    s = "ST";
                    break;
                case "LONG_NAME": case "SEC_FORMAT_LONG_NAME":
                case "LongName":
                    s = "LN";
                    break;
                case "IDENTIFIER": case "SEC_FORMAT_ID":
                case "Identifier":
                    s = "ID";
                    break;
                case "LONG_NAME_CPN_MTR": case "SEC_FORMAT_LOCAL":
                case "LongCouponMaturityOrder":
                    s = "LC";
                    break;
                case "LONG_NAME_CPN_MTR_SEPARATED": case "SEC_FORMAT_MOST_OFTEN":
                case "LongNameCouponMaturityOrder":
                    s = "MO";
                    break;
                // Only this one spelling is listed, so its other names fall to the default and
                // give an empty SecFmt value.
                case "TickerCouponMaturityCouponDateOrder":
                    s = "DO";
                    break;
                default:
                    s = "";
                    break;
            }
            return s;
        }
        private String GetSecFilterAbbreviation(String p) {
            String s = "";
            switch (p) {
                case "ALL": case "SEC_FILTER_ALL":
                case "All":
                    s = "AL";
                    break;
                case "FUTURE_CURRENT": case "SEC_FILTER_PUBLIC_SECURITIES":
                case "Position":
                    s = "PS";
                    break;
                case "FUTURE_INVENTORY": case "SEC_FILTER_PUBLIC_SECURITIES_MARKET":
                case "Market":
                    s = "MK";
                    break;
                case "FUTURE_MTD_COMBINED": case "SEC_FILTER_PUBLIC_SECURITIES_LEVEL_1":
                case "MTDCombinedMVDIE":
                    s = "MC";
                    break;
                case "FUTURE_MTD_INDIVIDUAL": case "SEC_FILTER_PUBLIC_SECURITIES_LEVEL_2":
                case "MTDIndividualMVDIE":
                    s = "MI";
                    break;
                case "FUTURE_YTD_COMBINED": case "SEC_FILTER_PUBLIC_SECURITIES_YELLOW_COMPOSITE":
                case "YTDCombinedMVDIE":
                    s = "YC";
                    break;
                case "FUTURE_YTD_INDIVIDUAL": case "SEC_FILTER_PUBLIC_SECURITIES_YELLOW_INDUSTRIAL":
                case "YTDIndividualMVDIE":
                    s = "YI";
                    break;
                default:
                    s = "";
                    break;
            }

            return s;
        }
        /// <summary>
        /// Parses s as an Excel address. It returns false, with address left as TryParse set it,
        /// when s does not parse.
        /// </summary>
        static bool TryParseExcelAddress(ExcelAddress relativeTo, string s, out ExcelAddress address)
        {
            if (!ExcelAddress.TryParse(s, out address))
            {
                return false;
            }
            // An address on the same book and sheet as the formula's top-left cell is reduced to
            // its local form, so it has no book or sheet prefix. Addresses elsewhere keep their
            // full qualification.
            if (relativeTo.Book == address.Book && relativeTo.Sheet == address.Sheet)
            {
                address = address.LocalAddress;
            }
            return true;
        }
    }
}
