// Stand-in for Talrotro.Util's Excel helpers (Talrotro.Util and Talrotro.Util.Excel): they find the
// Excel instance of a task and read and set its cells, regions and calculation mode, working on the
// Excel stand-in as Excel would. Written from the wizard's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Control = System.Windows.Forms.Control;
using Microsoft.Office.Interop.Excel;
using Talrotro.Util.Report;

namespace Talrotro.Util
{
    /// <summary>Range questions answered the way Excel's VBA answers them.</summary>
    public static class ExcelUtilVba
    {
        /// <summary>
        /// The current region around a cell: the block of non-empty cells reached from it through
        /// non-empty neighbours, diagonals included; an isolated cell is its own region.
        /// </summary>
        public static string GetCurrentRegion(Application app, string address)
        {
            var cell = new ExcelAddress(address, false);
            var sheet = ExcelCells.SheetOf(app, cell);
            var used = sheet.UsedCells.ToList();
            int left = cell.ColumnNum, top = cell.RowNum, right = left, bottom = top;
            for (bool grown = true; grown;)
            {
                grown = false;
                if (top > 1 && AnyFilled(used, left - 1, top - 1, right + 1, top - 1)) { top--; grown = true; }
                if (AnyFilled(used, left - 1, bottom + 1, right + 1, bottom + 1)) { bottom++; grown = true; }
                if (left > 1 && AnyFilled(used, left - 1, top - 1, left - 1, bottom + 1)) { left--; grown = true; }
                if (AnyFilled(used, right + 1, top - 1, right + 1, bottom + 1)) { right++; grown = true; }
            }
            return new ExcelAddress(cell.Book, sheet.Name, ExcelAddress.ColumnName(left), top.ToString(), ExcelAddress.ColumnName(right), bottom.ToString()).ToString();
        }

        /// <summary>The number of columns the sheet of the address uses, counted from column A.</summary>
        public static int GetColumnCount(Application app, string address)
        {
            var sheet = ExcelCells.SheetOf(app, new ExcelAddress(address, false));
            return sheet.UsedCells.Select(c => c.Column).DefaultIfEmpty(1).Max();
        }

        private static bool AnyFilled(List<Range> used, int left, int top, int right, int bottom)
        {
            return used.Any(c => c.Column >= left && c.Column <= right && c.Row >= top && c.Row <= bottom);
        }
    }

    /// <summary>Reads the formulas of a range.</summary>
    public class ExcelCellContentRetriever
    {
        private readonly Application app;

        public ExcelCellContentRetriever(Application app)
        {
            this.app = app;
        }

        /// <summary>Each cell's formula text, "" for an empty cell.</summary>
        public ReportDataAdaptor GetFormulasReport(ExcelAddress range)
        {
            var sheet = ExcelCells.SheetOf(app, range);
            var values = new object[range.Row2Num - range.RowNum + 1, range.Column2Num - range.ColumnNum + 1];
            for (int row = 0; row < values.GetLength(0); row++)
                for (int column = 0; column < values.GetLength(1); column++)
                    values[row, column] = sheet.GetFormula(range.ColumnNum + column, range.RowNum + row);
            return new ReportDataAdaptor(values);
        }
    }

    /// <summary>Walks the cells found by a formula search.</summary>
    public interface IExcelFormulaFindReader : IDisposable
    {
        bool MoveNext();

        ExcelAddress Address { get; }
    }

    /// <summary>Finds the cells of a range whose formula starts with a text.</summary>
    public class ExcelFormulaFinderVba
    {
        private readonly Application app;

        public ExcelFormulaFinderVba(Application app)
        {
            this.app = app;
        }

        /// <summary>The non-empty cells of the range whose formula starts with prefix (any case), row by row.</summary>
        public IExcelFormulaFindReader Execute(ExcelAddress range, string prefix)
        {
            var sheet = ExcelCells.SheetOf(app, range);
            var found = sheet.UsedCells
                .Where(c => c.Column >= range.ColumnNum && c.Column <= range.Column2Num && c.Row >= range.RowNum && c.Row <= range.Row2Num)
                .Where(c => c.Formula.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                .Select(c => new ExcelAddress(range.Book, sheet.Name, ExcelAddress.ColumnName(c.Column), c.Row.ToString(), "", ""));
            return new Reader(found.GetEnumerator());
        }

        private class Reader : IExcelFormulaFindReader
        {
            private readonly IEnumerator<ExcelAddress> cells;

            public Reader(IEnumerator<ExcelAddress> cells)
            {
                this.cells = cells;
            }

            public ExcelAddress Address { get { return cells.Current; } }

            public bool MoveNext()
            {
                return cells.MoveNext();
            }

            public void Dispose()
            {
                cells.Dispose();
            }
        }
    }

    /// <summary>The largest range an Excel version allows.</summary>
    public class ExcelMaxRangeCalculator
    {
        private readonly ExcelAddress maxRange;

        public ExcelMaxRangeCalculator(string excelVersion)
        {
            // Excel 2007 (version 12) grew the sheet from 256 x 65536 cells to 16384 x 1048576.
            bool large = double.TryParse(excelVersion, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var version) && version >= 12;
            maxRange = large ? new ExcelAddress("A1:XFD1048576") : new ExcelAddress("A1:IV65536");
        }
    }

    /// <summary>Window messages sent to controls.</summary>
    public static class WindowMessage
    {
        /// <summary>Turns a control's redrawing off and on again (layout is held while off).</summary>
        public static void RedrawMode(IntPtr handle, bool redraw)
        {
            var control = Control.FromHandle(handle);
            if (control == null)
                return;
            if (redraw)
            {
                control.ResumeLayout(true);
                control.Invalidate(true);
            }
            else
            {
                control.SuspendLayout();
            }
        }
    }

    /// <summary>Finds the sheet a range names, as Excel does: no sheet means the active one.</summary>
    internal static class ExcelCells
    {
        /// <summary>0x800A03EC is the error Excel gives for a range it can't resolve.</summary>
        internal static Worksheet SheetOf(Application app, ExcelAddress address)
        {
            var sheet = address.Sheet == null ? app.ActiveSheet : app.ActiveWorkbook.Sheet(address.Sheet);
            if (sheet == null)
                throw new COMException("No sheet for " + address, unchecked((int)0x800A03EC));
            return sheet;
        }
    }
}

namespace Talrotro.Util.Excel
{
    /// <summary>The running Excel instances, registered under cookies as in the running object table.</summary>
    public static class RunningTableUtil
    {
        private static readonly Dictionary<int, Application> instances = new Dictionary<int, Application>();
        private static int lastCookie;

        /// <summary>Registers an instance and returns its cookie.</summary>
        public static int Register(Application app)
        {
            lock (instances)
            {
                instances[++lastCookie] = app;
                return lastCookie;
            }
        }

        /// <summary>The instance registered under the cookie, or null.</summary>
        public static object GetObject(int rotCookie)
        {
            lock (instances)
                return instances.TryGetValue(rotCookie, out var app) ? app : null;
        }

        /// <summary>Runs action with the instance under the cookie; nothing runs when there is none.</summary>
        public static void RentExcelInstance(int rotCookie, Action<Application> action)
        {
            var app = (Application)GetObject(rotCookie);
            if (app != null)
                action(app);
        }
    }

    public static class ExcelUtil
    {
        /// <summary>Lets go of an Excel reference.</summary>
        public static void Release(ref Application app)
        {
            app = null;
        }
    }

    /// <summary>Saves Excel's calculation mode, changes it and puts it back.</summary>
    public class ExcelCalculationMode
    {
        private readonly int retries;
        private XlCalculation saved;

        /// <summary>retries: how often a call that Excel rejects as busy is tried.</summary>
        public ExcelCalculationMode(int retries)
        {
            this.retries = retries;
        }

        public void SaveDefaultMode(Application app)
        {
            Retry(() => saved = app.Calculation);
        }

        public void SetNewMode(Application app, XlCalculation mode)
        {
            Retry(() => app.Calculation = mode);
        }

        public void RestoreDefault(Application app)
        {
            Retry(() => app.Calculation = saved);
        }

        private void Retry(System.Action call)
        {
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    call();
                    return;
                }
                catch (COMException) when (attempt < retries)
                {
                    System.Threading.Thread.Sleep(50);
                }
            }
        }
    }

    /// <summary>Finds the region of an existing report formula around a cell.</summary>
    public class ExcelRehydrationRegion
    {
        private readonly Application app;

        public ExcelRehydrationRegion(Application app)
        {
            this.app = app;
        }

        /// <summary>The current region around the cell when its formula starts with prefix, else null.</summary>
        public string GetRehydrationRegion(string currentCell, string prefix)
        {
            var cell = new ExcelAddress(currentCell, false);
            var formula = ExcelCells.SheetOf(app, cell).GetFormula(cell.ColumnNum, cell.RowNum);
            return formula.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? ExcelUtilVba.GetCurrentRegion(app, currentCell) : null;
        }
    }
}
