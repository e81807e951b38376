// Stand-in for the maker's data wizard block (Talrotro.OfficeTools.DataWizard): the launcher base that
// starts a wizard task from the navigation config, the range controller, the wizard states, the range
// selector, the preview grid and the renderer that writes into the task's Excel instance.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Microsoft.Office.Interop.Excel;
using Talrotro.Util;
using Talrotro.Util.Excel;
using Talrotro.Util.Report;
using Talrotro.Util.ServiceAdapters;

namespace Talrotro.OfficeTools.DataWizard
{
    public enum WizardStates
    {
        Unknown,
        Running,
        Finished,
        Completed,
        Cancelled,
    }

    /// <summary>A controller that can ask for the range selected in the task's workbook.</summary>
    public class RangeController : ControllerBase
    {
        private readonly Func<Guid, string> importSelectedRange;

        public RangeController(Navigator navigator, Func<Guid, string> importSelectedRange) : base(navigator)
        {
            this.importSelectedRange = importSelectedRange;
        }

        /// <summary>The address of the workbook's selected cell, or null.</summary>
        public string ImportSelectedRange()
        {
            return importSelectedRange(State.TaskId);
        }

        public override void EnterTask(TaskArgumentsHolder taskArguments)
        {
            base.EnterTask(taskArguments);
            State["WizardState"] = WizardStates.Running;
        }

        public override void CompleteTask()
        {
            State["WizardState"] = WizardStates.Completed;
            base.CompleteTask();
        }
    }

    /// <summary>
    /// Starts a wizard for the host: reads the host's cookie, runs the task of the navigation config
    /// that ships beside the wizard's assembly (named after it, .uip.config) and finishes it.
    /// </summary>
    public abstract class UipToolWizardLauncher
    {
        private static readonly Dictionary<Guid, UipToolWizardLauncher> tasks = new Dictionary<Guid, UipToolWizardLauncher>();
        private string[] parameters;
        private ControllerBase controller;

        protected UipToolWizardLauncher(object smartClientCookie)
        {
            var cookie = smartClientCookie as UserInterfaceHostCookie;
            ActivationParameters = cookie?.ActivationParameters;
            RotCookie = cookie?.RotCookie ?? 0;
        }

        protected IDictionary<string, string> ActivationParameters { get; }

        /// <summary>The cookie of the Excel instance in the running object table.</summary>
        protected int RotCookie { get; }

        public Navigator Navigator { get; private set; }

        protected abstract void InitializeWizardModel(ControllerBase controllerBase);

        protected abstract bool IsRunning(ControllerBase controllerBase);

        protected abstract bool IsFinished(ControllerBase controllerBase);

        protected abstract string GetWizardPath(ControllerBase controllerBase);

        protected abstract void FinishWizard(ControllerBase controllerBase);

        /// <summary>
        /// Starts the task: makes the config's controller, enters the task, shows the first view, then
        /// lets the wizard fill its model.
        /// </summary>
        protected void ActivateAction(string[] actionParameters)
        {
            parameters = actionParameters;
            var assembly = GetType().Assembly;
            var configuration = UIPConfiguration.Load(Path.Combine(Path.GetDirectoryName(assembly.Location), assembly.GetName().Name + ".uip.config"));
            Navigator = new Navigator(configuration, new State(Guid.NewGuid()));
            var taskId = Navigator.CurrentState.TaskId;
            lock (tasks)
                tasks[taskId] = this;
            Activator.CreateInstance(configuration.ControllerType, Navigator);
            if (controller == null)
                throw new InvalidOperationException("The controller did not register with its task.");
            controller.EnterTask(new TaskArgumentsHolder());
            Navigator.ViewManager.StoreProperty(taskId, "WizardDisplayName", GetParameter(2));
            UIPManager.AddEventHandler(taskId, StateChanged);
            Navigator.Start(GetWizardPath(controller), controller);
            InitializeWizardModel(controller);
        }

        /// <summary>Action parameter i; IndexOutOfRangeException past the end.</summary>
        protected string GetParameter(int i)
        {
            if (parameters == null || i < 0 || i >= parameters.Length)
                throw new IndexOutOfRangeException("No action parameter " + i);
            return parameters[i];
        }

        /// <summary>Hands action a renderer that writes into the task's Excel instance.</summary>
        protected void RentExcelRenderer(Action<IReportRenderer> action)
        {
            RunningTableUtil.RentExcelInstance(RotCookie, app => action(new ExcelReportRenderer(app)));
        }

        private void StateChanged(State state)
        {
            if (IsRunning(controller))
                return;
            if (IsFinished(controller))
            {
                FinishWizard(controller);
                controller.CompleteTask();
            }
            lock (tasks)
                tasks.Remove(state.TaskId);
        }

        /// <summary>The address of the selected cell in the Excel instance of the task.</summary>
        public static string ImportExcelSelectedRangeContent(Guid taskId)
        {
            UipToolWizardLauncher launcher;
            lock (tasks)
                tasks.TryGetValue(taskId, out launcher);
            string address = null;
            if (launcher != null)
                RunningTableUtil.RentExcelInstance(launcher.RotCookie, app =>
                {
                    if (app.ActiveCell != null)
                        address = new ExcelAddress(null, app.ActiveCell.Worksheet.Name, ExcelAddress.ColumnName(app.ActiveCell.Column), app.ActiveCell.Row.ToString(), "", "").ToString();
                });
            return address;
        }

        /// <summary>Makes controller the controller of the task's launcher.</summary>
        public static void RegisterWithTask(Guid taskId, ControllerBase controller)
        {
            lock (tasks)
                tasks[taskId].controller = controller;
        }

        /// <summary>The window that owns the task's dialogs: the host's active form, if any.</summary>
        public static IntPtr GetHwndOwner(Guid taskId)
        {
            var owner = Form.ActiveForm;
            return owner != null && owner.IsHandleCreated ? owner.Handle : IntPtr.Zero;
        }
    }

    /// <summary>Gives a range picker the selected cell of the controller's workbook.</summary>
    public class DataWizardRangeSelector : WizardControls.IRangePickerSelector
    {
        private readonly RangeController controller;

        public DataWizardRangeSelector(RangeController controller, string viewName)
        {
            this.controller = controller;
        }

        public string GetSelectedRange()
        {
            return controller.ImportSelectedRange();
        }
    }

    /// <summary>A grid that previews cells as Excel would show them, headed by column letters and row numbers from Origin.</summary>
    public class PreviewDataGridView : DataGridView
    {
        /// <summary>The sheet cell shown in the grid's first row and column.</summary>
        public ExcelAddress Origin { get; set; }

        /// <summary>The most characters a column header shows.</summary>
        public int TruncateColumnLabel { get; set; } = int.MaxValue;

        /// <summary>The most characters a row header shows.</summary>
        public int TruncateRowLabel { get; set; } = int.MaxValue;

        public void SetHeaders()
        {
            int column = Origin?.ColumnNum ?? 1, row = Origin?.RowNum ?? 1;
            for (int i = 0; i < Columns.Count; i++)
            {
                Columns[i].HeaderText = Truncate(ExcelAddress.ColumnName(column + i), TruncateColumnLabel);
                Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            for (int i = 0; i < Rows.Count; i++)
                Rows[i].HeaderCell.Value = Truncate((row + i).ToString(), TruncateRowLabel);
        }

        /// <summary>Marks the cells that hold something and shows their whole text as a tip.</summary>
        public void SetCellAttributes()
        {
            foreach (DataGridViewRow row in Rows)
                foreach (DataGridViewCell cell in row.Cells)
                {
                    var text = Convert.ToString(cell.Value);
                    cell.ToolTipText = text;
                    cell.Style.BackColor = text.Length > 0 ? Color.LightYellow : Color.Empty;
                }
        }

        private static string Truncate(string text, int length)
        {
            return text.Length > length ? text.Substring(0, length) : text;
        }
    }

    /// <summary>Writes reports into an Excel instance's active workbook.</summary>
    public class ExcelReportRenderer : IReportRenderer
    {
        private readonly Microsoft.Office.Interop.Excel.Application app;

        public ExcelReportRenderer(Microsoft.Office.Interop.Excel.Application app)
        {
            this.app = app;
        }

        /// <summary>Adds a sheet of that name at the end and makes it active; with overwrite a sheet of that name is reused.</summary>
        public void GotoNewSheet(string name, bool overwrite)
        {
            var sheet = app.ActiveWorkbook.Sheet(name);
            if (sheet != null && overwrite)
                app.ActiveSheet = sheet;
            else
                app.ActiveWorkbook.Add(name);
        }

        /// <summary>Writes each block at topLeft moved by its offset; text starting with "=" is a formula.</summary>
        public void OnReportLayout(ExcelAddress topLeft, IReportLayout layout)
        {
            var sheet = topLeft.Sheet == null ? app.ActiveSheet : app.ActiveWorkbook.Sheet(topLeft.Sheet) ?? app.ActiveWorkbook.Add(topLeft.Sheet);
            for (int block = 0; block < layout.Data.Length; block++)
            {
                var data = layout.Data[block];
                for (int row = 0; row < data.Rows; row++)
                    for (int column = 0; column < data.Columns; column++)
                        sheet.SetFormula(topLeft.ColumnNum + layout.Offsets[block].col + column, topLeft.RowNum + layout.Offsets[block].row + row,
                            Convert.ToString(data[column, row], System.Globalization.CultureInfo.InvariantCulture));
            }
        }
    }
}
