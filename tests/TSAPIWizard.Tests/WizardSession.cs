using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Talrotro.OfficeTools.TSAPIWizard;
using Talrotro.OfficeTools.TSFieldsSearchTool;
using Talrotro.Util;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TSAPIWizard.Tests
{
    /// <summary>
    /// The wizard as the Excel host starts it: a workbook in the Excel stand-in, a selected cell, the
    /// launcher, and its container in a shown window. The settings are set for the session only.
    /// </summary>
    internal sealed class WizardSession : IDisposable
    {
        private static readonly string[] Settings = { "TSAPI7_ENABLED", "TSAPI_V6_REHYDRATION", "TSAPI_SYSTEM", "TSAPI_DATA_DIR" };

        public WizardSession(string cell = "Sheet1!C5", string[] workbook = null, Action<Excel.Application> beforeStart = null, params (string name, string value)[] settings)
        {
            foreach (var name in Settings)
                Environment.SetEnvironmentVariable(name, null);
            foreach (var (name, value) in settings)
                Environment.SetEnvironmentVariable(name, value);
            TSAPIRegistryHelper.ReloadRegistryValues();
            BofaddinImports.ResetTSAPIProviders();

            Excel = ExcelHost.Program.LoadWorkbook(workbook ?? new string[0]);
            beforeStart?.Invoke(Excel);
            Launcher = ExcelHost.Program.StartWizard(Excel, cell);
            Controller = (TSAPIWizardUipController)Launcher.Navigator.Controller;
            Container = Launcher.Navigator.ViewManager.GetContainer(Controller.State.TaskId);
            Window = new Form { ClientSize = Container.Size };
            Container.Dock = DockStyle.Fill;
            Window.Controls.Add(Container);
            Window.Show();
            WaitForService();
        }

        public Excel.Application Excel { get; }

        public TSAPIWizardLauncher Launcher { get; }

        public TSAPIWizardUipController Controller { get; }

        public Control Container { get; }

        public Form Window { get; }

        /// <summary>The control of that name in the wizard, a visible one first.</summary>
        public T Find<T>(string name) where T : Control
        {
            var found = Container.Controls.Find(name, true).OfType<T>().ToList();
            return found.FirstOrDefault(c => c.Visible) ?? found.First();
        }

        public string Text(string name)
        {
            return Find<Control>(name).Text;
        }

        public void Click(string name)
        {
            var button = Find<Button>(name);
            Assert.True(button.Enabled, name + " is disabled");
            WaitForService();
            button.PerformClick();
            if (!Window.IsDisposed)
                WaitForService();
        }

        /// <summary>Waits until the book page has the service's answers to its requests.</summary>
        public void WaitForService()
        {
            Pump(() => !Items("_bookListView").Any(item => item.StartsWith("Loading")));
        }

        public bool Enabled(string name)
        {
            return Find<Control>(name).Enabled;
        }

        /// <summary>Picks an entity type and waits for its entities.</summary>
        public void ChooseEntityType(string type)
        {
            Find<ComboBox>("_bookTypeComboBox").SelectedItem = type;
            WaitForService();
        }

        public string[] Items(string listName)
        {
            var control = Find<Control>(listName);
            if (control is ListView view)
                return view.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
            return ((ListBox)control).Items.Cast<object>().Select(i => i.ToString()).ToArray();
        }

        /// <summary>Selects the entities named in the entity list and presses Add.</summary>
        public void AddEntities(params string[] names)
        {
            foreach (ListViewItem item in Find<ListView>("_bookListView").Items)
                item.Selected = names.Contains(item.Text);
            Click("_addBooksBtn");
        }

        /// <summary>Chooses entities of a type on the book page and goes to the field page.</summary>
        public void PickBooks(string type, params string[] books)
        {
            ChooseEntityType(type);
            AddEntities(books);
            Click("_nextButton");
        }

        /// <summary>Adds fields on the field page, one at a time, and goes to the display page.</summary>
        public void PickFields(params string[] mnemonics)
        {
            foreach (var mnemonic in mnemonics)
                AddFields(mnemonic);
            Click("_nextButton");
        }

        /// <summary>Types into the field search and adds the matching fields whose mnemonics are given.</summary>
        public void AddFields(params string[] mnemonics)
        {
            var available = Find<ListBox>("_availableListBox");
            available.ClearSelected();
            for (int i = 0; i < available.Items.Count; i++)
                if (mnemonics.Contains(available.Items[i].ToString().Split(' ')[0]))
                    available.SetSelected(i, true);
            Click("_addButton");
        }

        /// <summary>The fields in the field page's choice, as FieldPickerModel holds them.</summary>
        public string[] ChosenFields()
        {
            return Controller.FieldPickerModel.Fields.Fields.Select(f => f.Mnemonic).ToArray();
        }

        public string Formula(string sheet, string cell)
        {
            var address = new ExcelAddress(cell);
            return Excel.ActiveWorkbook.Sheet(sheet).GetFormula(address.ColumnNum, address.RowNum);
        }

        /// <summary>Runs the window's messages until the condition holds.</summary>
        public static void Pump(Func<bool> condition, int timeoutMs = 10000)
        {
            var watch = Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
                if (condition())
                    return;
                Thread.Sleep(10);
            } while (watch.ElapsedMilliseconds < timeoutMs);
            throw new TimeoutException("The wizard did not get there in time.");
        }

        /// <summary>Raises a control's protected On... event method, as a user's action would.</summary>
        public static void Raise(Control control, string onEvent)
        {
            control.GetType().GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(EventArgs) }, null).Invoke(control, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        public void Dispose()
        {
            if (!Window.IsDisposed)
            {
                WaitForService();
                Window.Close();
            }
            Window.Dispose();
            foreach (var name in Settings)
                Environment.SetEnvironmentVariable(name, null);
            TSAPIRegistryHelper.ReloadRegistryValues();
        }
    }
}
