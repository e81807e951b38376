// Excel host stand-in: does Excel's part in starting the TSAPI Wizard. It loads a workbook into the Excel
// stand-in from a text file (one cell a line: sheet!cell, a tab, its formula or value), selects a cell,
// hands the wizard a cookie as Excel's task pane does, shows the wizard's container in a window, and when
// the window closes prints every non-empty cell in the same form.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Talrotro.OfficeTools.TSAPIWizard;
using Talrotro.Util;
using Talrotro.Util.Excel;
using Talrotro.Util.ServiceAdapters;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 1 || args.Length > 2)
            {
                Console.Error.WriteLine("usage: ExcelHost.exe WORKBOOK.txt [CELL]   (CELL such as Sheet1!C5; default the first sheet's A1)");
                return 2;
            }
            var app = LoadWorkbook(File.ReadAllLines(args[0]));
            Application.EnableVisualStyles();
            var launcher = StartWizard(app, args.Length > 1 ? args[1] : "A1");
            // As TSAPIWizardMainWindow does in WPF: the launcher's container goes into the pane's window.
            var navigator = launcher.Navigator;
            var container = navigator.ViewManager.GetContainer(navigator.CurrentState.TaskId);
            container.Dock = DockStyle.Fill;
            var window = new Form { Text = "TSAPI Wizard", ClientSize = container.Size };
            window.Controls.Add(container);
            Application.Run(window);

            foreach (var worksheet in app.ActiveWorkbook.Worksheets)
                foreach (var used in worksheet.UsedCells)
                    Console.WriteLine(new ExcelAddress(null, worksheet.Name, ExcelAddress.ColumnName(used.Column), used.Row.ToString(), "", "") + "\t" + used.Formula);
            return 0;
        }

        /// <summary>
        /// Selects the cell (the first sheet's when it names none) and starts the wizard on it with a
        /// cookie as Excel's task pane hands it: the activation parameters and the instance's cookie.
        /// </summary>
        public static TSAPIWizardLauncher StartWizard(Excel.Application app, string cellText)
        {
            var cell = new ExcelAddress(cellText);
            var sheet = cell.Sheet == null ? app.ActiveWorkbook.Worksheets[0] : app.ActiveWorkbook.Sheet(cell.Sheet) ?? app.ActiveWorkbook.Add(cell.Sheet);
            app.Select(sheet, cell.ColumnNum, cell.RowNum);
            var cookie = new UserInterfaceHostCookie(RunningTableUtil.Register(app), new Dictionary<string, string>
            {
                { UserInterfaceHostMessages.ReservedKeyExcelAddress, new ExcelAddress(null, sheet.Name, cell.Column, cell.Row, "", "").ToString() },
                { UserInterfaceHostMessages.ReservedKeyOfficeApplicationVersion, "16.0" },
                { UserInterfaceHostMessages.ReservedKeyURLPath, "" },
            });
            return new TSAPIWizardLauncher(cookie);
        }

        /// <summary>A workbook with the cells of the lines; a sheet is added where a line first names it.</summary>
        public static Excel.Application LoadWorkbook(IEnumerable<string> lines)
        {
            var app = new Excel.Application();
            foreach (var line in lines.Where(l => l.Trim().Length > 0))
            {
                var tab = line.IndexOf('\t');
                var address = new ExcelAddress(tab < 0 ? line : line.Substring(0, tab));
                var sheetName = address.Sheet ?? "Sheet1";
                var sheet = app.ActiveWorkbook.Sheet(sheetName) ?? app.ActiveWorkbook.Add(sheetName);
                sheet.SetFormula(address.ColumnNum, address.RowNum, tab < 0 ? "" : line.Substring(tab + 1));
            }
            if (app.ActiveWorkbook.Worksheets.Count == 0)
                app.ActiveWorkbook.Add("Sheet1");
            return app;
        }
    }
}
