/*
 * Walks the four wizard pages by their caption texts and checks which navigation buttons are
 * enabled on each. It then cancels and checks that the workbook is unchanged. A second session
 * cancels while an entity list is still loading.
 */
using Talrotro.OfficeTools.DataWizard;
using Xunit;

namespace TSAPIWizard.Tests
{
    public class WizardFrameTests
    {
        [Fact]
        public void PagesFollowTheNavigationConfigAndCancelWritesNothing()
        {
            using (var wizard = new WizardSession())
            {
                Assert.Equal(WizardStates.Running, wizard.Controller.WizardState);
                Assert.Equal("Launchpad (TSAPIWizard) - Page 1 of 4 : Book Selector", wizard.Text("_captionLabel"));
                // Back is disabled on the first page and Next on the last; Finish is disabled on
                // page 3 and enabled on page 4.
                Assert.False(wizard.Enabled("_backButton"));

                wizard.PickBooks("Trader/Account", "HC_RATES");
                Assert.Equal("Launchpad (TSAPIWizard) - Page 2 of 4 : Field Selector", wizard.Text("_captionLabel"));
                wizard.PickFields("POSITION");
                Assert.Equal("Launchpad (TSAPIWizard) - Page 3 of 4 : Display Options", wizard.Text("_captionLabel"));
                Assert.False(wizard.Enabled("_finishButton"));
                wizard.Click("_nextButton");
                Assert.Equal("Launchpad (TSAPIWizard) - Page 4 of 4 : Layout Options", wizard.Text("_captionLabel"));
                Assert.False(wizard.Enabled("_nextButton"));
                Assert.True(wizard.Enabled("_finishButton"));
                wizard.Click("_backButton");
                Assert.Equal("Launchpad (TSAPIWizard) - Page 3 of 4 : Display Options", wizard.Text("_captionLabel"));

                // Cancel sets the Cancelled state, hides the window and writes nothing: C5 stays
                // empty and no sheet is added.
                wizard.Click("_cancelButton");
                Assert.Equal(WizardStates.Cancelled, wizard.Controller.WizardState);
                Assert.False(wizard.Window.Visible);
                Assert.Equal("", wizard.Formula("Sheet1", "C5"));
                Assert.Single(wizard.Excel.ActiveWorkbook.Worksheets);
            }
            // Cancel while the entities are loading: their answer comes to a closed page.
            using (var wizard = new WizardSession())
            {
                // The type is set and Cancel pressed directly, not through ChooseEntityType or
                // Click, because those wait for the service and would let the loading finish
                // first.
                wizard.Find<System.Windows.Forms.ComboBox>("_bookTypeComboBox").SelectedItem = "Trader/Account";
                wizard.Find<System.Windows.Forms.Button>("_cancelButton").PerformClick();
                // The wait gives the pending answer time to arrive after the cancel.
                System.Threading.Thread.Sleep(1000);
                Assert.Equal(WizardStates.Cancelled, wizard.Controller.WizardState);
            }
        }
    }
}
