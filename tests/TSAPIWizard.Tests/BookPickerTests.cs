/*
 * Drives the TSAPI wizard's entity picker through a WizardSession and checks what reaches the
 * controller: the chosen entities in BookPickerModel.Books, the selected firm, book type and
 * trading-system type. It also checks that Next follows whether any entity is chosen, the cap of
 * ten entities, types that take a single entity, firm records under TSAPI7, switching firms, and
 * the rows shown when data or the service is missing. Each session is disposed by its using block.
 * The optional settings pairs carry the same names as the environment variables that the settings
 * read.
 */
using System.Linq;
using Talrotro.OfficeTools.TSAPIWizard;
using Xunit;

namespace TSAPIWizard.Tests
{
    public class BookPickerTests
    {
        [Fact]
        public void ChosenEntitiesOfTheFirstFirmReachTheModel()
        {
            using (var wizard = new WizardSession())
            {
                // With default settings the firm label shows the first firm by name alone. Next
                // stays off because no entity has been chosen yet.
                Assert.Equal("Harbor Capital", wizard.Text("_firmLabel"));
                Assert.False(wizard.Enabled("_nextButton"));

                wizard.ChooseEntityType("Trader/Account");
                wizard.AddEntities("HC_RATES", "HC_FX");

                // The entities are added as HC_RATES, HC_FX, but the model holds them as HC_FX,
                // HC_RATES. The combo entry Trader/Account gives the controller the book type
                // Trader.
                Assert.Equal(new[] { "HC_FX", "HC_RATES" }, wizard.Controller.BookPickerModel.Books.Books);
                Assert.Equal("Harbor Capital", wizard.Controller.SelectedFirm);
                Assert.Equal("Trader", wizard.Controller.SelectedBookType);
                Assert.True(wizard.Enabled("_nextButton"));

                // Trader/Account chosen again empties the chosen entities, in view and in the model.
                wizard.ChooseEntityType("<Select Entity Type>");
                wizard.ChooseEntityType("Trader/Account");
                Assert.Empty(wizard.Controller.BookPickerModel.Books.Books);
                Assert.Empty(wizard.Items("_selectedBooksView"));
                // With the list emptied, Next goes off again, as it was before any entity was
                // chosen.
                Assert.False(wizard.Enabled("_nextButton"));
            }
        }
    
        [Fact]
        public void AtMostTenEntitiesAreChosenAndRemoveFreesAPlace()
        {
            using (var wizard = new WizardSession())
            {
                wizard.ChooseEntityType("Trader/Account");
                var all = wizard.Items("_bookListView");
                wizard.AddEntities(all);

                // Trader/Account lists twelve entities. Adding all of them keeps only the first
                // ten in list order and turns Add off.
                Assert.Equal(12, all.Length);
                Assert.Equal(all.Take(10), wizard.Controller.BookPickerModel.Books.Books);
                Assert.False(wizard.Enabled("_addBooksBtn"));

                var chosen = wizard.Find<System.Windows.Forms.ListView>("_selectedBooksView");
                chosen.Items[0].Selected = true;
                wizard.Click("_removeBookBtn");

                // Removing one of the ten leaves nine, which frees a place, so Add comes back on.
                Assert.Equal(9, wizard.Controller.BookPickerModel.Books.Count());
                Assert.True(wizard.Enabled("_addBooksBtn"));
            }
        }

        [Fact]
        public void ASingleEntityTypeSelectsOneAndTurnsAddToReplace()
        {
            using (var wizard = new WizardSession())
            {
                wizard.ChooseEntityType("Department");
                // Department takes a single entity. Its Add button reads Select and turns into
                // Replace once an entity is chosen, so a second add replaces the first rather than
                // joining it.
                Assert.Equal("&Select", wizard.Text("_addBooksBtn"));
                wizard.AddEntities("HC_EQUITIES");
                wizard.AddEntities("HC_FIXED_INCOME");

                Assert.Equal(new[] { "HC_FIXED_INCOME" }, wizard.Controller.BookPickerModel.Books.Books);
                Assert.Equal("Department", wizard.Controller.SelectedBookType);
                Assert.Equal("&Replace", wizard.Text("_addBooksBtn"));

                // Unlike Trader/Account, choosing Department again keeps its entity. That entity
                // is shown in a label, with the chosen-entities list hidden.
                wizard.ChooseEntityType("<Select Entity Type>");
                wizard.ChooseEntityType("Department");
                Assert.Equal(new[] { "HC_FIXED_INCOME" }, wizard.Controller.BookPickerModel.Books.Books);
                Assert.True(wizard.Find<System.Windows.Forms.Label>("_selectedBookNameLbl").Visible);
                Assert.Equal("HC_FIXED_INCOME", wizard.Text("_selectedBookNameLbl"));
                Assert.False(wizard.Find<System.Windows.Forms.ListView>("_selectedBooksView").Visible);
            }
        }

        [Fact]
        public void Tsapi7FirmRecordsGiveEachFirmItsOwnTypesAndTradingSystem()
        {
            // With TSAPI7 on, firm labels carry a number prefix such as "1201: ". Each firm has
            // its own entity types, and PriceNumToTSType maps a firm label to its trading-system
            // type.
            using (var wizard = new WizardSession(settings: ("TSAPI7_ENABLED", "1")))
            {
                Assert.Equal("1201: Harbor Capital", wizard.Text("_firmLabel"));
                Assert.Equal(new[] { "<Select Entity Type>", "Trader", "Department", "Group", "Account" }, wizard.Find<System.Windows.Forms.ComboBox>("_bookTypeComboBox").Items.Cast<string>());
                Assert.Equal("TOMS", global::TSAPIConfigurator.PriceNumToTSType["1305: Northwind Partners"]);

                // Change Firm opens the firm picker; a double-click on a firm takes it.
                var picker = (System.Windows.Forms.Form)typeof(BookSelector).GetField("firmPicker", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .GetValue(wizard.Find<BookSelector>("_bookSelector"));
                // The firm picker form is read from BookSelector's private firmPicker field by
                // reflection. Controls.Find with true also searches nested controls for the list
                // box.
                var firms = (System.Windows.Forms.ListBox)picker.Controls.Find("_firmListBox", true)[0];
                firms.SelectedItem = "1305: Northwind Partners";
                // Raise is given the name of the list box's protected OnDoubleClick method, which
                // stands for the user's double-click on the selected firm.
                WizardSession.Raise(firms, "OnDoubleClick");

                Assert.Equal("1305: Northwind Partners", wizard.Text("_firmLabel"));
                Assert.Equal(new[] { "<Select Entity Type>", "Trader", "FirmwideMacro", "UserDefinedMacro", "Strategy" }, wizard.Find<System.Windows.Forms.ComboBox>("_bookTypeComboBox").Items.Cast<string>());
                // After switching to Northwind Partners, the controller's trading-system type
                // matches the TOMS that PriceNumToTSType gave for that firm.
                Assert.Equal("TOMS", wizard.Controller.SelectedTsType);

                wizard.ChooseEntityType("Strategy");
                Assert.Equal(new[] { "NW_CARRY", "NW_RELATIVE_VALUE" }, wizard.Items("_bookListView"));
            }
        }

        [Fact]
        public void ChangeFirmOkSwitchesTheFirmAndBetaAsksTheBetaService()
        {
            using (var wizard = new WizardSession())
            {
                // The click on Change Firm is expected to return only once the picker closes. The
                // timer's ticks run on the UI thread's message loop, every 200 ms. The first tick
                // that finds a FirmPickerForm among the open forms stops the timer, so the firm is
                // picked just once, then selects Bluewater Funds and clicks OK.
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (sender, e) =>
                {
                    var picker = System.Windows.Forms.Application.OpenForms.OfType<FirmPickerForm>().FirstOrDefault();
                    if (picker == null)
                        return;
                    timer.Stop();
                    ((System.Windows.Forms.ListBox)picker.Controls.Find("_firmListBox", true)[0]).SelectedItem = "Bluewater Funds";
                    ((System.Windows.Forms.Button)picker.Controls.Find("_OkBtn", true)[0]).PerformClick();
                };
                timer.Start();
                wizard.Click("_changeFirmBtn");

                Assert.Equal("Bluewater Funds", wizard.Text("_firmLabel"));
                Assert.Equal("Bluewater Funds", wizard.Controller.SelectedFirm);
                wizard.ChooseEntityType("Trader/Account");
                Assert.Equal(new[] { "BW_CORE" }, wizard.Items("_bookListView"));
            }
            // On the Beta system the firm label shows the beta firm and Change Firm is hidden, so
            // the firm cannot be switched.
            using (var wizard = new WizardSession(settings: ("TSAPI_SYSTEM", "Beta")))
            {
                Assert.Equal("Beta Test Firm", wizard.Text("_firmLabel"));
                Assert.False(wizard.Find<System.Windows.Forms.Button>("_changeFirmBtn").Visible);
            }
        }

        [Fact]
        public void MissingEntitiesAndAnUnreachableServiceAreShown()
        {
            using (var wizard = new WizardSession())
            {
                wizard.ChooseEntityType("FirmwideMacro");
                // The default firm has no FirmwideMacro entities. The list shows a single message
                // row, and Add stays off, so the message cannot be chosen as an entity.
                Assert.Equal(new[] { "Data not found." }, wizard.Items("_bookListView"));
                Assert.False(wizard.Enabled("_addBooksBtn"));
            }
            using (var wizard = new WizardSession(settings: ("TSAPI_DATA_DIR", "/nonexistent/tsapi")))
            {
                // With the data folder pointing nowhere, the list shows a retry message and no
                // firm is selected.
                Assert.Equal(new[] { "Trading System service unavailable (please retry)." }, wizard.Items("_bookListView"));
                Assert.Equal("<Select Firm>", wizard.Text("_firmLabel"));
            }
        }
    }
}
