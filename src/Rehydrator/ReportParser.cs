/*
 * Base for function-specific parsers that read a spreadsheet formula back into table settings. The
 * constructor reads the first formula cell through the region extractor and splits it into
 * _formula; subclasses implement Parse and AdjustCurrentRegion and use the helpers here to walk
 * that array, pull key=value options, turn cell references into text and check row or column
 * counts. ParseBTSMFormula instead splits a given cell text itself and writes firm, trading-system
 * type, books, book type, fields and report options straight into the collector. Every result
 * leaves through _tableInfoCollector.
 */
using System;
using System.Collections.Generic;

using Talrotro.OfficeTools.DataModel;
using Talrotro.OfficeTools.Function.Metadata;
using Talrotro.Util;
using Talrotro.Util.Api.DataTypes;
using Talrotro.Util.Report;

using talrotro.dataservices.tsapi;

namespace Talrotro.OfficeTools.TSAPIWizard.Rehydrator
{
    /// <summary>
    /// Each instance holds the formula it read at construction, so it serves that one table.
    /// </summary>
    public abstract class ReportParser
    {

        /// <summary>
        /// A wrapper to allow the table parser to add information to the table object
        /// (which we don't have, since we're outside the UIProcess)
        /// </summary>
        protected ITableInfoCollector _tableInfoCollector;

        /// <summary>
        /// Source of every cell read here, both the formula cell and cells named by references
        /// inside the formula.
        /// </summary>
        protected IRegionExtractor _regionExtractor;
        /// <summary>
        /// Stored for subclasses; nothing in this class reads it.
        /// </summary>
        protected LayoutInfo _layoutInfo;

        protected FunctionMetadata METADATA;

        /// <summary>
        /// Contains the formula split by the delimiters defined in seps
        /// </summary>
        protected string[] _formula;

        /// <summary>
        /// Turns reference text found in a formula into an Offset that _regionExtractor can read.
        /// </summary>
        protected IAddressResolver _addressResolver;


        /// <summary>
        /// Used to determine how many columns the report is wide
        /// </summary>
        protected int numCols;

        protected int numRows;

        /// <summary>
        /// Shared by the constructor and ParseBTSMFormula; splitting on the double quote unwraps
        /// string literals, and RemoveEmptyEntries drops empty pieces between adjacent separators,
        /// but a piece holding only spaces survives.
        /// </summary>
        protected static char[] seps = { '(', ')', ';', '"' };

        protected ReportParser(ITableInfoCollector tableInfoCollector, IRegionExtractor regionExtractor, LayoutInfo layoutInfo, IAddressResolver addressResolver)
        {
            _tableInfoCollector = tableInfoCollector;

            _regionExtractor = regionExtractor;
            _layoutInfo = layoutInfo;
            
            // Reads the single cell at FirstFormula; the cast below expects its value to be the
            // formula text as a string.
            IReportData data = _regionExtractor.RetrieveCells(_regionExtractor.FirstFormula, _regionExtractor.FirstFormula);

            // Example: =F("a";"b") becomes ["=F", "a", "b"].
            _formula = ((string)data[0, 0]).Split(seps, StringSplitOptions.RemoveEmptyEntries);

            _addressResolver = addressResolver;

        }
        
        /// <summary>
        /// BTSMTableParser.ParseTable calls this right after construction, so _formula is already
        /// filled.
        /// </summary>
        public abstract void Parse();

        /// <summary>
        /// TableParser.SetExcelSpecificInfo turns these offsets into the table's current region and
        /// origin cell.
        /// </summary>
        public abstract void AdjustCurrentRegion(out Offset topLeft, out Offset bottomRight);
        /// <summary>
        /// This method is for parsing BTSM object function
        /// BTSM 
	        /// (header field, tstype, bookname, richvalue, bookpos, booktype, fundid, valueddate, afundcurrency, button)
        /// </summary>
        /// <param name="cellValue">the value of the cell that contains the function.</param>
        /// <returns></returns>
        protected bool ParseBTSMFormula(string cellValue)
        {
            // Minimum number of split entries a BTSM formula must have (entry 7 holds the fields);
            // shorter formulas are rejected.
            int btsmParams = 8;
            // Joins string literals concatenated with &, so "A"&"B" becomes "AB" and stays one
            // entry after the split.
            cellValue = cellValue.Replace("\"&\"", "");
            // Example: =BTSM("F";"x";"B1,B2";"y";"T";"z";"Px,Qty";"w";"SecFmt=LN") splits into 10
            // entries: [1] F is the firm, [3] the books, [5] the book type, [7] the fields and [9]
            // the first option; the even entries after 0 are not read here.
            string[] priceFormulaParam = cellValue.Split(seps, StringSplitOptions.RemoveEmptyEntries);

            //Make sure we have enough params
            if (priceFormulaParam.Length < btsmParams)
            {
                // Returns before any collector write, so a rejected formula leaves the collector
                // as it was.
                return false;
            }

            //set firm and trading system selector formulas
            _tableInfoCollector.SelectedFirm = priceFormulaParam[1];
            // Entry 1, already set as the firm, is also the lookup key for the trading-system
            // type; an unmatched value falls back to Trader.
            if (TSAPIConfigurator.PriceNumToTSType.ContainsKey(priceFormulaParam[1]))
            {
                _tableInfoCollector.SelectedTsType = TSAPIConfigurator.PriceNumToTSType[priceFormulaParam[1]];
            }
            else
            {
                _tableInfoCollector.SelectedTsType = "Trader";
            }




            //book name
            char[] delims = { ',', ';', '=' };
            // This Split keeps empty pieces, so "B1,,B2" or a trailing comma adds an empty book
            // name.
            string[] bookNames = priceFormulaParam[3].Split(delims);
            foreach (string bookName in bookNames)
            {
                _tableInfoCollector.AddBook(bookName);
            }


            //book type
            _tableInfoCollector.SelectedBookType = priceFormulaParam[5];
            
            
            //parse header fields
            string[] fieldNames = priceFormulaParam[7].Split(delims);
            // Fields are added in the order written, e.g. "Px,Qty" adds Px and then Qty.
            for (int i = 0; i < fieldNames.Length; i++)
            {
                string field = fieldNames[i];

                //if the field is a Excel address, get the string.

                if (ExcelAddress.TryParse(fieldNames[i], out var excelAddress, false))
                {
                    // The field name comes from the referenced cell's text rather than from the
                    // reference itself.
                    field = this.GetStringFromAddress(fieldNames[i]);
                }

                IField overridenField = new MnemonicOnlyField(field);
                _tableInfoCollector.AddField(overridenField);
            }

            //parse report options
            
            List<string> paramOptionsOrAddress = new List<string>();
            // Options sit at every second entry from 9: with 12 entries, indices 9 and 11 are
            // read; with 9 or fewer entries, none are.
            for (int i = 9; i < priceFormulaParam.Length; i = i + 2)
            { 
                paramOptionsOrAddress.Add(priceFormulaParam[i]);
            }

            foreach (string optionString in paramOptionsOrAddress)
            {
                // Uses the same delimiters as books and fields, so "SecFmt=LN" yields ["SecFmt",
                // "LN"].
                string[] optionKeyAndValue = optionString.Split(delims);
                
                // Anything not splitting into exactly two pieces, such as a bare cell reference or
                // a value containing a comma, is ignored.
                if (optionKeyAndValue.Length == 2)
                {
                    string keyValue = optionKeyAndValue[0];
                    // Keys and values are matched case-sensitively; a repeated key sets its value
                    // again, in formula order.
                    switch (keyValue)
                    {
                        
                        case "SecFmt":
                            switch (optionKeyAndValue[1])
                            {
                                case "ST":
                                    _tableInfoCollector.SecurityNameFormatValue = SecurityNameFormat.SEC_FORMAT_SHORT_TAG;
                                    break;
                                case "LN":
                                    _tableInfoCollector.SecurityNameFormatValue = SecurityNameFormat.SEC_FORMAT_LONG_NAME;
                                    break;
                                case "ID":
                                    _tableInfoCollector.SecurityNameFormatValue = SecurityNameFormat.SEC_FORMAT_ID;
                                    break;
                                case "LC":
                                    _tableInfoCollector.SecurityNameFormatValue = SecurityNameFormat.SEC_FORMAT_LOCAL;
                                    break;
                                case "MO":
                                    _tableInfoCollector.SecurityNameFormatValue = SecurityNameFormat.SEC_FORMAT_MOST_OFTEN;
                                    break;
                                // DO and any unknown code fall back to the short-tag format, as ST
                                // does.
                                case "DO":
                                    _tableInfoCollector.SecurityNameFormatValue = SecurityNameFormat.SEC_FORMAT_SHORT_TAG;
                                    break;
                                default:
                                    _tableInfoCollector.SecurityNameFormatValue = SecurityNameFormat.SEC_FORMAT_SHORT_TAG;
                                    break;
                            }
                            
                            break;
                        case "SecFltr":
                            switch (optionKeyAndValue[1])
                            {
                                case "AL":
                                    _tableInfoCollector.SecurityFilterValue = SecurityFilter.SEC_FILTER_ALL;
                                    break;
                                case "PS":
                                    _tableInfoCollector.SecurityFilterValue = SecurityFilter.SEC_FILTER_PUBLIC_SECURITIES;
                                    break;
                                case "MK":
                                    _tableInfoCollector.SecurityFilterValue = SecurityFilter.SEC_FILTER_PUBLIC_SECURITIES_MARKET;
                                    break;
                                case "MC":
                                    _tableInfoCollector.SecurityFilterValue = SecurityFilter.SEC_FILTER_PUBLIC_SECURITIES_LEVEL_1;
                                    break;
                                case "MI":
                                    _tableInfoCollector.SecurityFilterValue = SecurityFilter.SEC_FILTER_PUBLIC_SECURITIES_LEVEL_2;
                                    break;
                                case "YC":
                                    _tableInfoCollector.SecurityFilterValue = SecurityFilter.SEC_FILTER_PUBLIC_SECURITIES_YELLOW_COMPOSITE;
                                    break;
                                case "YI":
                                    _tableInfoCollector.SecurityFilterValue = SecurityFilter.SEC_FILTER_PUBLIC_SECURITIES_YELLOW_INDUSTRIAL;
                                    break;
                                // Unknown filter codes select SEC_FILTER_ALL.
                                default:
                                    _tableInfoCollector.SecurityFilterValue = SecurityFilter.SEC_FILTER_ALL;
                                    break;
                            }
                            break;
                        // Recognised, but neither value sets anything.
                        case "ResBy":
                            switch (optionKeyAndValue[1])
                            {
                                case "SC":
                                    //nothing right now
                                    break;
                                default:
                                    break;

                            }
                            break;
                        // Only NC selects notional; C and any other value select cash.
                        case "PosBy":
                            switch (optionKeyAndValue[1])
                            {
                                case "C":
                                    _tableInfoCollector.ShowPositionBy = ReportValueType.REPORT_VTYPE_CASH;
                                    break;
                                case "NC":
                                    _tableInfoCollector.ShowPositionBy = ReportValueType.REPORT_VTYPE_NOTIONAL;
                                    break;
                                default:
                                    _tableInfoCollector.ShowPositionBy = ReportValueType.REPORT_VTYPE_CASH;
                                    break;

                            }
                            
                            break;
                        // Only the exact text Yes turns this flag on; SecRisk and IncCash below
                        // work the same way.
                        case "PosIn1K":
                            switch (optionKeyAndValue[1])
                            {
                                case "No":
                                    _tableInfoCollector.DisplayInThousands = false;
                                    break;
                                case "Yes":
                                    _tableInfoCollector.DisplayInThousands = true;
                                    break;
                                default:
                                    _tableInfoCollector.DisplayInThousands = false;
                                    break;

                            }
                            break;
                        case "SecRisk":    
                            switch (optionKeyAndValue[1])
                            {
                                case "No":
                                    _tableInfoCollector.SecondRisk = false;
                                    break;
                                case "Yes":
                                    _tableInfoCollector.SecondRisk = true;
                                    break;
                                default:
                                    _tableInfoCollector.SecondRisk = false;
                                    break;
                            }
                            break;
                        case "IncCash":
                            switch (optionKeyAndValue[1])
                            {
                                case "No":
                                    _tableInfoCollector.IncludeCashPosition = false;
                                    break;
                                case "Yes":
                                    _tableInfoCollector.IncludeCashPosition = true;
                                    break;
                                default:
                                    _tableInfoCollector.IncludeCashPosition = false;
                                    break;
                            }
                            break;
                        // The value text is passed unchanged to the Currency constructor.
                        case "Crncy":
                            _tableInfoCollector.Currency = new Currency(optionKeyAndValue[1]);
                            break;
                        // Unrecognised keys are skipped without error.
                        default:
                            break;

                    }
                }
            }


            // True means the formula had enough entries; it does not mean every option was
            // recognised.
            return true;
        }
        

        /// <summary>
        /// Resolves reference text to an Offset and returns that cell's value as a string, or null
        /// when the resolver gives no offset.
        /// </summary>
        protected string GetStringFromAddress(string address)
        {
            // The resolver's two out flags are not needed here, so both go to this one variable.
            bool unused;
            Offset o = _addressResolver.ResolveAddress(address, out unused, out unused);
            if (o == null)
                return null;

            return (string)_regionExtractor.RetrieveCells(o, o)[0, 0];
        }

        /// <summary>
        /// Break up a formula and store the paramters into a dictionary
        /// </summary>
        /// <param name="startIndex">Where the parameters to begin in the formula</param>
        /// <param name="options">The parameters that were scanned for</param>
        protected void ExtractParams(int startIndex, out Dictionary<string, string> options)
        {
            // Same as the overload below, applied to the formula split in the constructor.
            this.ExtractParams(startIndex, out options, this._formula);
        }

        /// <summary>
        /// Break up a formula and store the paramters into a dictionary
        /// </summary>
        /// <param name="startIndex">Where the parameters to begin in the formula</param>
        /// <param name="options">The parameters that were scanned for</param>
        protected void ExtractParams(int startIndex, out Dictionary<string, string> options, string[] formula)
        {
            options = new Dictionary<string, string>();

            string unparsedValue = null;
            // When startIndex is at or past the end, options stays empty.
            if (formula.Length > startIndex)
            {
                //BBSM(period="daily"; options="dt=mx; cols=; rows=;")
                for (int i = startIndex; i < formula.Length; i++)
                {
                    int index = formula[i].IndexOf('=');
                    // An entry without '=' is treated as a cell reference whose text is scanned
                    // instead; if it does not resolve, the entry is skipped.
                    if (index < 0)
                    {
                        unparsedValue = this.GetStringFromAddress(formula[i]);
                        if (unparsedValue == null)
                            continue;

                        index = unparsedValue.IndexOf('=');
                    }
                    else
                        unparsedValue = formula[i];

                    // Needs a non-empty key: "=x" (index 0) and text with no '=' (index -1) add
                    // nothing. Example: entries ["period=daily", " cols = 3 "] give {period:
                    // daily, cols: 3} after trimming; Dictionary.Add throws on a key seen twice.
                    if (index > 0)
                        options.Add(unparsedValue.Substring(0, index).Trim(), unparsedValue.Substring(index + 1).Trim());
                }
            }
        }


        /// <summary>
        /// Moves idx forward to the next entry that is not blank, leaves it unchanged if
        /// _formula[idx] already has text, and throws RehydrationException when it runs off the
        /// end. Example: ["F", "a", " ", "b"] with idx 2 ends at idx 3; ["F", " "] with idx 1
        /// throws.
        /// </summary>
        protected void FormulaArrayIncrementer(ref int idx)
        {
            // Checks idx is in range before the first read.
            if (this._formula.Length < idx + 1)
            {
                throw new RehydrationException(RehydrationException.DEFAULT_MESSAGE);
            }

            //Ignore blank entries which are caused by the formula being split
            //BBSM(period="daily"; options="dt=mx; cols=; rows=;")
            while (this._formula[idx].Trim().Length == 0)
            {
                idx++;
                if (this._formula.Length < idx + 1)
                {
                    throw new RehydrationException(RehydrationException.DEFAULT_MESSAGE);
                }
            }
        }

        /// <summary>
        /// Accepts zero and positive integers: "3" gives 3, while "-1", "abc" and values too large
        /// for int throw RehydrationException.
        /// </summary>
        protected void ConvertColsRowsInt(string value, out int intVal)
        {
            if (int.TryParse(value, out intVal))
            {
                if (intVal < 0)
                    throw new RehydrationException("Invalid negative parameter for cols or rows");
            }
            else
            {
                throw new RehydrationException("Invalid parameter for cols or rows");
            }
        }
    }
}
