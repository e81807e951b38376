/*
 * Checks the field page. The search text narrows the available list, and chosen fields keep the
 * order in which they were added, both in the model and in the chosen list. Next follows whether
 * any field is chosen, and at most 25 fields are taken.
 */
using System.Windows.Forms;
using Xunit;

namespace TSAPIWizard.Tests
{
    public class FieldPickerTests
    {
        [Fact]
        public void ChosenFieldsReachTheModelInOrderAndNextFollowsThem()
        {
            using (var wizard = new WizardSession())
            {
                wizard.PickBooks("Trader/Account", "HC_RATES");
                Assert.False(wizard.Enabled("_nextButton"));

                wizard.Find<TextBox>("_searchTextBox").Text = "profit";
                // Available items hold more text after a space, so only each item's first word is
                // compared.
                Assert.Equal(new[] { "DAILY_PNL", "MTD_PNL", "YTD_PNL", "REALIZED_PNL_DAILY", "UNREALIZED_PNL_BASE" },
                    System.Array.ConvertAll(wizard.Items("_availableListBox"), item => item.Split(' ')[0]));
                wizard.AddFields("YTD_PNL");
                wizard.AddFields("DAILY_PNL");
                wizard.Find<TextBox>("_searchTextBox").Text = "";
                wizard.AddFields("CUSIP");

                // The order of adding is kept, not the order of the available list, and clearing
                // the search does not drop fields chosen while it was set.
                Assert.Equal(new[] { "YTD_PNL", "DAILY_PNL", "CUSIP" }, wizard.ChosenFields());
                Assert.True(wizard.Enabled("_nextButton"));

                // Going Back and then Next again shows the same chosen list, in the same order.
                wizard.Click("_backButton");
                wizard.Click("_nextButton");
                Assert.Equal(new[] { "YTD_PNL", "DAILY_PNL", "CUSIP" }, wizard.Items("_chosenListBox"));

                wizard.Click("_removeAllButton");
                Assert.Empty(wizard.ChosenFields());
                Assert.False(wizard.Enabled("_nextButton"));
            }
        }

        [Fact]
        public void TheTwentySixthFieldIsRefused()
        {
            using (var wizard = new WizardSession())
            {
                wizard.PickBooks("Trader/Account", "HC_RATES");
                var available = wizard.Find<ListBox>("_availableListBox");
                // Twenty-six fields are selected and added in one click. Only 25 are taken, and
                // the message label explains the limit.
                for (int i = 0; i < 26; i++)
                    available.SetSelected(i, true);
                wizard.Click("_addButton");

                Assert.Equal(25, wizard.ChosenFields().Length);
                Assert.Equal("At most 25 fields can be chosen.", wizard.Text("_messageLabel"));
            }
        }
    }
}
