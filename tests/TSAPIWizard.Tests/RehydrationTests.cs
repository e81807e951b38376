/*
 * Checks that the wizard, opened on a cell that holds a BTSM formula, reads that formula back into
 * its pages. Finished without changes, it must then write the same text again. The second theory
 * covers cases where nothing is read: an empty cell, both settings off, or a formula with too few
 * arguments. Each case opens a WizardSession on a workbook given as address-tab-formula lines,
 * together with the setting under test.
 */
using System.Windows.Forms;
using Talrotro.Util;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace TSAPIWizard.Tests
{
    public class RehydrationTests
    {
        /// <summary>
        /// {0} takes the firm. The arguments after the field list carry the display choices that
        /// the first theory expects on page 3: number of contracts, positions in thousands, and
        /// JPY.
        /// </summary>
        private const string Written = "=BTSM(\"{0}\",\"HC_RATES\",\"Trader\",\"POSITION,MTD_PNL,CUSIP\",\"SecFmt=LC\",\"SecFltr=MI\",\"ResBy=\",\"PosBy=NC\",\"PosIn1K=Yes\",\"SecRisk=No\",\"IncCash=No\",\"Crncy=JPY\")";

        /// <summary>
        /// Each setting is tried alone. The firm text and the entity type the wizard should show
        /// differ between them: Trader/Account under the V6 setting, Trader under TSAPI7.
        /// </summary>
        [Theory]
        [InlineData("TSAPI_V6_REHYDRATION", "Harbor Capital", "Trader/Account")]
        [InlineData("TSAPI7_ENABLED", "1201: Harbor Capital", "Trader")]
        public void AWrittenFormulaComesBackAsTheSameChoicesAndTheSameFormula(string setting, string firm, string entityType)
        {
            var written = string.Format(Written, firm);
            using (var wizard = new WizardSession("Sheet1!B2", new[] { "Sheet1!B2\t" + written }, settings: (setting, "1")))
            {
                // A parsed formula skips the book page and opens on the field page, with the
                // fields in the formula's order.
                Assert.EndsWith("Page 2 of 4 : Field Selector", wizard.Text("_captionLabel"));
                Assert.Equal(new[] { "POSITION", "MTD_PNL", "CUSIP" }, wizard.Items("_chosenListBox"));
                Assert.Equal(new ExcelAddress("Sheet1!B2"), wizard.Controller.OriginAddress);
                // OriginalOriginAddress keeps the cell as the string it was given, beside the
                // parsed OriginAddress.
                Assert.Equal("Sheet1!B2", wizard.Controller.OriginalOriginAddress);
                Assert.Equal(Excel.XlCalculation.xlCalculationAutomatic, wizard.Excel.Calculation);

                // Going back shows that the book page was filled from the formula's firm, entity
                // type and book.
                wizard.Click("_backButton");
                Assert.Equal(firm, wizard.Text("_firmLabel"));
                Assert.Equal(entityType, wizard.Text("_bookTypeComboBox"));
                Assert.Equal(new[] { "HC_RATES" }, wizard.Items("_selectedBooksView"));

                // Two Nexts lead through the field page to the display page.
                wizard.Click("_nextButton");
                wizard.Click("_nextButton");
                Assert.True(wizard.Find<RadioButton>("_numOfContractsRadioBtn").Checked);
                Assert.True(wizard.Find<CheckBox>("_displayPositionInThousandsCheckBox").Checked);
                Assert.Equal("MTD SECS (Inidvidual M/D/E)", wizard.Text("_secFilterComboBox"));
                Assert.Equal("Long/Cpn/Maturity order", wizard.Text("_secNameComboBox"));
                Assert.Equal("JPY", wizard.Text("_currencyComboEditor"));

                wizard.Click("_nextButton");
                // The layout page offers the formula's own cell, so Finish writes over it, and the
                // result must equal the original text.
                Assert.Equal("Sheet1!B2", wizard.Text("_rangeTextBox"));
                wizard.Click("_finishButton");
                Assert.Equal(written, wizard.Formula("Sheet1", "B2"));
            }
        }

        /// <summary>An empty cell, both settings off, or a formula with too few arguments (without the fields, or with them empty): the wizard starts empty, and Excel's calculation mode is put back.</summary>
        [Theory]
        [InlineData("Sheet1!C9", "1")]
        [InlineData("Sheet1!B2", null)]
        [InlineData("Sheet1!B4", "1")]
        [InlineData("Sheet1!B6", "1")]
        public void WithoutAFormulaThatParsesTheWizardStartsEmpty(string cell, string rehydration)
        {
            // B2 holds a full formula, B4 one without the field argument, and B6 one whose field
            // argument is empty; C9 is empty.
            var workbook = new[] { "Sheet1!B2\t" + string.Format(Written, "Harbor Capital"), "Sheet1!B4\t=BTSM(\"Harbor Capital\",\"HC_RATES\",\"Trader\")", "Sheet1!B6\t=BTSM(\"Harbor Capital\",\"HC_RATES\",\"Trader\",)" };
            // The session clears all four settings before applying this one, so the null case has
            // both rehydration settings off. Calculation is made semiautomatic before the start,
            // so the last assertion shows that mode is kept rather than reset.
            using (var wizard = new WizardSession(cell, workbook, app => app.Calculation = Excel.XlCalculation.xlCalculationSemiautomatic, ("TSAPI_V6_REHYDRATION", rehydration)))
            {
                // Nothing is read, so the book page opens with no firm, books or fields, while the
                // origin is still the selected cell.
                Assert.EndsWith("Page 1 of 4 : Book Selector", wizard.Text("_captionLabel"));
                Assert.Null(wizard.Controller.SelectedFirm);
                Assert.Empty(wizard.Controller.BookPickerModel.Books.Books);
                Assert.Empty(wizard.ChosenFields());
                Assert.Equal(new ExcelAddress(cell), wizard.Controller.OriginAddress);
                Assert.Equal(Excel.XlCalculation.xlCalculationSemiautomatic, wizard.Excel.Calculation);
            }
        }
    }
}
