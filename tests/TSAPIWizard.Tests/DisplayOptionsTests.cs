/*
 * Checks the display-options page in three ways. It checks the defaults after books and fields are
 * picked, and that changed choices end up as name=code arguments of the BTSM formula written on
 * Finish. It checks that each option value writes its code. It checks when the Include Cash box is
 * shown. Check and Render skip the wizard: they set a DisplayOptionsModel directly and render it
 * through TSAPIWizardRenderer into a fresh Excel application, then read back the formula.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Talrotro.OfficeTools.TSAPIWizard;
using talrotro.dataservices.tsapi;
using Xunit;

namespace TSAPIWizard.Tests
{
    public class DisplayOptionsTests
    {
        [Fact]
        public void ThePagesChoicesReachTheFormula()
        {
            using (var wizard = new WizardSession())
            {
                wizard.PickBooks("Trader/Account", "HC_RATES");
                wizard.PickFields("POSITION", "MKT_VAL");

                Assert.True(wizard.Find<RadioButton>("_cashRadioBtn").Checked);
                Assert.Equal("All", wizard.Text("_secFilterComboBox"));
                Assert.Equal("Short/Ticker Coupon", wizard.Text("_secNameComboBox"));
                Assert.Equal("Default", wizard.Text("_currencyComboEditor"));

                wizard.Find<RadioButton>("_numOfContractsRadioBtn").Checked = true;
                wizard.Find<CheckBox>("_displayPositionInThousandsCheckBox").Checked = true;
                wizard.Find<CheckBox>("_secondRiskCheckbox").Checked = true;
                wizard.Find<ComboBox>("_secFilterComboBox").SelectedItem = "Market";
                wizard.Find<ComboBox>("_secNameComboBox").SelectedItem = "Long Name";
                var currency = wizard.Find<ComboBox>("_currencyComboEditor");
                currency.SelectedIndex = currency.Items.Cast<object>().ToList().FindIndex(item => item.ToString() == "EUR");
                wizard.Click("_nextButton");
                wizard.Click("_finishButton");

                // Long Name gives SecFmt=LN and Market gives SecFltr=MK. Number of contracts gives
                // PosBy=NC, the two checked boxes give Yes, and the unchecked cash box gives
                // IncCash=No. ResBy is empty, which is the code Check pairs with RequestType's
                // first value.
                Assert.Equal("=BTSM(\"Harbor Capital\",\"HC_RATES\",\"Trader\",\"POSITION,MKT_VAL\",\"SecFmt=LN\",\"SecFltr=MK\",\"ResBy=\",\"PosBy=NC\",\"PosIn1K=Yes\",\"SecRisk=Yes\",\"IncCash=No\",\"Crncy=EUR\")",
                    wizard.Formula("Sheet1", "C5"));
            }
        }

        /// <summary>Every name of an option value, whichever ToString() gives, writes the value's code.</summary>
        [Fact]
        public void EachSpellingOfAnOptionWritesItsCodeAndDefaultLeavesCurrencyOut()
        {
            // The codes are listed by integer value. For SecurityFilter, the value 2 must write
            // "SecFltr=MK", and for ReportValueType, the value 1 must write "PosBy=NC".
            Check<SecurityNameFormat>((m, v) => m.SecurityNameFormatValue = v, "SecFmt=", "ST", "LN", "ID", "LC", "MO", "DO");
            Check<SecurityFilter>((m, v) => m.SecurityFilterValue = v, "SecFltr=", "AL", "PS", "MK", "MC", "MI", "YC", "YI");
            Check<ReportValueType>((m, v) => m.ShowPositionBy = v, "PosBy=", "C", "NC");
            Check<RequestType>((m, v) => m.DisplayResultsBy = v, "ResBy=", "", "TR", "SC", "MC");
            // A currency named Default leaves the Crncy argument out altogether, whereas EUR wrote
            // Crncy=EUR.
            Assert.DoesNotContain("Crncy", Render(new DisplayOptionsModel { Currency = new Talrotro.Util.Api.DataTypes.Currency("Default") }));
        }

        private static void Check<T>(Action<DisplayOptionsModel, T> set, string key, params string[] codes)
        {
            foreach (var name in Enum.GetNames(typeof(T)))
            {
                var model = new DisplayOptionsModel();
                set(model, (T)Enum.Parse(typeof(T), name));
                // The code is looked up by the value's integer, so a value outside 0 to
                // codes.Length - 1 throws. The surrounding quotes make the match a whole argument,
                // so "PosBy=C" is not found inside "PosBy=NC".
                Assert.Contains("\"" + key + codes[Convert.ToInt32(Enum.Parse(typeof(T), name))] + "\"", Render(model));
            }
        }

        private static string Render(DisplayOptionsModel model)
        {
            // Each call makes a new Excel application and sheet. The layout anchors the report at
            // Sheet1!A1, so the formula is read from row 1, column 1.
            var excel = new Microsoft.Office.Interop.Excel.Application();
            var sheet = excel.ActiveWorkbook.Add("Sheet1");
            var layout = new LayoutOptionsModel(new Talrotro.Util.ExcelAddress("Sheet1!A1"));
            new TSAPIWizardRenderer(layout, model, "Trader", "Firm", "Trader", new BookList("Book"), new Talrotro.OfficeTools.DataModel.FieldList(new Talrotro.Util.Api.DataTypes.IField[0]))
                .Render(new Talrotro.OfficeTools.DataWizard.ExcelReportRenderer(excel));
            return sheet.GetFormula(1, 1);
        }

        [Fact]
        public void IncludeCashShowsOnlyWithTsapi7AndAnAimFirm()
        {
            // With TSAPI7 on and Harbor Capital as the firm, the Include Cash box shows. Checking
            // it sets the controller's IncludeCashPosition.
            using (var wizard = new WizardSession(settings: ("TSAPI7_ENABLED", "1")))
            {
                wizard.PickBooks("Trader", "HC_RATES");
                wizard.PickFields("POSITION");
                Assert.True(wizard.Find<CheckBox>("_includeCashPositionCheckBox").Visible);
                wizard.Find<CheckBox>("_includeCashPositionCheckBox").Checked = true;
                Assert.True(wizard.Controller.IncludeCashPosition);

                // Two Backs go from display options through the field page to the entity page,
                // where the firm is switched to Northwind Partners, whose cash box then stays
                // hidden.
                wizard.Click("_backButton");
                wizard.Click("_backButton");
                var picker = (Form)typeof(BookSelector).GetField("firmPicker", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .GetValue(wizard.Find<BookSelector>("_bookSelector"));
                var firms = (ListBox)picker.Controls.Find("_firmListBox", true)[0];
                firms.SelectedItem = "1305: Northwind Partners";
                WizardSession.Raise(firms, "OnDoubleClick");
                wizard.PickBooks("Trader", "NW_ALPHA");
                wizard.Click("_nextButton");
                Assert.False(wizard.Find<CheckBox>("_includeCashPositionCheckBox").Visible);
            }
            using (var wizard = new WizardSession())
            {
                wizard.PickBooks("Trader/Account", "HC_RATES");
                wizard.PickFields("POSITION");
                // Without TSAPI7 the box is hidden even for Harbor Capital.
                Assert.False(wizard.Find<CheckBox>("_includeCashPositionCheckBox").Visible);
            }
        }
    }
}
