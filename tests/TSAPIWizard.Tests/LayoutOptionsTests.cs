/*
 * Drives the wizard's layout page and the formula writer end to end. The first two tests run a
 * WizardSession through book and field choice to the layout page, check where the radio buttons
 * and the preview grid put the report, then finish and read the formulas back from the workbook.
 * The third builds a TSAPIWizardRenderer directly with 25 long mnemonics and renders it into
 * Excel. It then checks how the field argument was split and parses the cell back through
 * BTSMTableParser into a collector that keeps only the mnemonics.
 */
using System.Linq;
using System.Windows.Forms;
using Talrotro.OfficeTools.DataModel;
using Talrotro.OfficeTools.TSAPIWizard;
using Talrotro.OfficeTools.TSAPIWizard.Rehydrator;
using Talrotro.Util;
using Talrotro.Util.Api.DataTypes;
using Xunit;

namespace TSAPIWizard.Tests
{
    public class LayoutOptionsTests
    {
        [Fact]
        public void TheChosenPlaceReachesThePreviewAndTheWorkbook()
        {
            using (var wizard = new WizardSession("Sheet1!C5"))
            {
                wizard.PickBooks("Department", "HC_EQUITIES");
                wizard.PickFields("POSITION");
                // PickFields leaves the wizard on the display page; this Next moves on to the
                // layout page, where the place is chosen.
                wizard.Click("_nextButton");

                // With a single book the report goes on the existing sheet, starting at the cell
                // that was selected when the session opened.
                Assert.True(wizard.Find<RadioButton>("_existingWorksheetRadioBtn").Checked);
                Assert.Equal("Sheet1!C5", wizard.Text("_rangeTextBox"));
                var grid = wizard.Find<DataGridView>("_dataGridView");
                // The preview labels its first column and row with the origin's column letter and
                // row number, so C5 gives C and 5.
                Assert.Equal("C", grid.Columns[0].HeaderText);
                Assert.Equal("5", grid.Rows[0].HeaderCell.Value);
                Assert.StartsWith("=BTSM(\"Harbor Capital\",\"HC_EQUITIES\",\"Department\",\"POSITION\"", (string)grid.Rows[0].Cells[0].Value);

                // Setting the text box redraws the preview at once: E7 moves the headers to E and
                // 7.
                wizard.Find<TextBox>("_rangeTextBox").Text = "E7";
                Assert.Equal("E", grid.Columns[0].HeaderText);
                Assert.Equal("7", grid.Rows[0].HeaderCell.Value);
                // An address that does not parse leaves ExistingAddress at the last valid one, E7,
                // and puts an error on the origin picker instead.
                wizard.Find<TextBox>("_rangeTextBox").Text = "E7x";
                Assert.Equal(new ExcelAddress("E7"), wizard.Controller.ExistingAddress);
                // errorProvider is a non-public instance field of LayoutOptions, so it is read by
                // reflection.
                var errors = (ErrorProvider)typeof(LayoutOptions).GetField("errorProvider", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .GetValue(wizard.Find<LayoutOptions>("LayoutOptions"));
                Assert.NotEqual("", errors.GetError(wizard.Find<Control>("_originRangePicker")));

                // Finish writes at E7, the last valid address, not at the invalid text or at the
                // first selected cell, and then hides the window.
                wizard.Click("_finishButton");
                Assert.StartsWith("=BTSM(\"Harbor Capital\",\"HC_EQUITIES\"", wizard.Formula("Sheet1", "E7"));
                Assert.Equal("", wizard.Formula("Sheet1", "C5"));
                Assert.Equal(Talrotro.OfficeTools.DataWizard.WizardStates.Completed, wizard.Controller.WizardState);
                Assert.False(wizard.Window.Visible);
            }
        }

        [Fact]
        public void SeveralBooksGoOnANewSheetEach()
        {
            using (var wizard = new WizardSession())
            {
                // Two books of one type, HC_RATES picked first and HC_FX second.
                wizard.PickBooks("Trader/Account", "HC_RATES", "HC_FX");
                wizard.PickFields("POSITION");
                wizard.Click("_nextButton");

                // With two books the existing-sheet choice is disabled and the new-sheet choice is
                // checked.
                Assert.True(wizard.Find<RadioButton>("_newWorksheetRadioBtn").Checked);
                Assert.False(wizard.Enabled("_existingWorksheetRadioBtn"));
                wizard.Click("_finishButton");

                // Assert.Equal compares in order: after Sheet1 comes one sheet per book, named
                // after it, with HC_FX before HC_RATES although HC_RATES was picked first.
                Assert.Equal(new[] { "Sheet1", "HC_FX", "HC_RATES" }, wizard.Excel.ActiveWorkbook.Worksheets.Select(s => s.Name));
                // Each book's formula starts at A1 of its own sheet, and C5 on Sheet1 stays empty.
                Assert.StartsWith("=BTSM(\"Harbor Capital\",\"HC_FX\",", wizard.Formula("HC_FX", "A1"));
                Assert.StartsWith("=BTSM(\"Harbor Capital\",\"HC_RATES\",", wizard.Formula("HC_RATES", "A1"));
                Assert.Equal("", wizard.Formula("Sheet1", "C5"));
            }
        }

        /// <summary>A field list past 255 characters is split into literals joined by &amp;, which the parser joins again.</summary>
        [Fact]
        public void ALongFieldListIsSplitIntoLiteralsAndReadBackWhole()
        {
            // Each mnemonic has 21 or 22 characters, so with 24 commas the list is 9*21 + 16*22 +
            // 24 = 565 characters. That is more than two 255-character literals can hold, so three
            // are expected.
            var mnemonics = Enumerable.Range(1, 25).Select(i => "LONG_FIELD_MNEMONIC_" + i).ToArray();
            var excel = new Microsoft.Office.Interop.Excel.Application();
            var sheet = excel.ActiveWorkbook.Add("Sheet1");
            new TSAPIWizardRenderer(new LayoutOptionsModel(new ExcelAddress("Sheet1!B2")), new DisplayOptionsModel(), "Trader", "Firm", "Trader", new BookList("Book"),
                new FieldList(mnemonics.Select(m => (IField)new MnemonicOnlyField(m)).ToArray()))
                .Render(new Talrotro.OfficeTools.DataWizard.ExcelReportRenderer(excel));

            var formula = sheet.GetFormula(2, 2);
            // The marker "Trader"," is 10 characters long, so adding 10 starts the substring at
            // the field list.
            var fields = formula.Substring(formula.IndexOf("\"Trader\",\"") + 10);
            // The field argument ends where the SecFmt argument begins, and splitting on "&"
            // separates its literals.
            var literals = fields.Substring(0, fields.IndexOf("\",\"SecFmt")).Split(new[] { "\"&\"" }, System.StringSplitOptions.None);
            Assert.Equal(3, literals.Length);
            Assert.All(literals, literal => Assert.InRange(literal.Length, 1, 255));

            var collector = new RecordingCollector();
            // The extractor searches row 2 of Sheet1 for the BTSM formula, and its TopLeft anchors
            // the reference resolver the parser uses.
            var extractor = new ExcelRegionExtractor(excel, "Sheet1!2:2");
            Assert.True(extractor.FindFormula("=BTSM"));
            new Talrotro.OfficeTools.TSAPIWizard.Rehydrator.BTSM.BTSMTableParser(new ReferenceResolverExcel(extractor.TopLeft)).ParseTable(collector, extractor);
            // The parser must join the literals again, so the recorded mnemonics match all 25 in
            // their original order.
            Assert.Equal(mnemonics, collector.Fields);
        }

        /// <summary>
        /// Implements every ITableInfoCollector member but keeps only the mnemonics passed to
        /// AddField; each other value it is given is dropped.
        /// </summary>
        private class RecordingCollector : ITableInfoCollector
        {
            public System.Collections.Generic.List<string> Fields = new System.Collections.Generic.List<string>();
            public ExcelAddress StartAddress { set { } }
            public string SelectedFirm { set { } }
            public string SelectedTsType { set { } }
            public string SelectedBookType { set { } }
            public void AddBook(string book) { }
            public void AddField(IField field) { Fields.Add(field.Mnemonic); }
            public talrotro.dataservices.tsapi.ReportValueType ShowPositionBy { set { } }
            public bool DisplayInThousands { set { } }
            public bool SecondRisk { set { } }
            public bool IncludeCashPosition { set { } }
            public talrotro.dataservices.tsapi.SecurityFilter SecurityFilterValue { set { } }
            public talrotro.dataservices.tsapi.SecurityNameFormat SecurityNameFormatValue { set { } }
            public Currency Currency { set { } }
            public string FirstBookAddress { set { } }
            public bool NewWorksheet { set { } }
            public ExcelAddress ExistingAddress { set { } }
            public void SetNavigationNext(string value) { }
            public void SetOriginCell(ExcelAddress address) { }
            public void SetCurrentRegion(ExcelAddress currentRegion) { }
        }
    }
}
