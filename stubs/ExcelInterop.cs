// Stand-in for Excel (Microsoft.Office.Interop.Excel), which is a host program and can't be had here:
// a plain in-memory application with one workbook of sheets whose cells hold formula text, a selected
// cell and a calculation mode. Only what the wizard's Excel helpers need.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlCalculation
    {
        xlCalculationAutomatic = -4105,
        xlCalculationManual = -4135,
        xlCalculationSemiautomatic = 2,
    }

    /// <summary>An Excel instance with one workbook.</summary>
    public class Application
    {
        public Application()
        {
            ActiveWorkbook = new Workbook(this);
        }

        public Workbook ActiveWorkbook { get; }

        public Worksheet ActiveSheet { get; set; }

        /// <summary>The selected cell: its sheet, column and row (1-based).</summary>
        public Range ActiveCell { get; private set; }

        public XlCalculation Calculation { get; set; } = XlCalculation.xlCalculationAutomatic;

        /// <summary>Selects a cell and makes its sheet active.</summary>
        public void Select(Worksheet sheet, int column, int row)
        {
            ActiveSheet = sheet;
            ActiveCell = new Range(sheet, column, row);
        }
    }

    /// <summary>The sheets of a workbook, in order.</summary>
    public class Workbook
    {
        private readonly Application application;
        private readonly List<Worksheet> worksheets = new List<Worksheet>();

        internal Workbook(Application application)
        {
            this.application = application;
        }

        public IList<Worksheet> Worksheets { get { return worksheets.AsReadOnly(); } }

        /// <summary>The sheet of that name (case-insensitive), or null.</summary>
        public Worksheet Sheet(string name)
        {
            return worksheets.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Adds a sheet at the end and makes it active; Excel refuses a name in use.</summary>
        public Worksheet Add(string name)
        {
            if (Sheet(name) != null)
                throw new ArgumentException("A sheet named " + name + " already exists.");
            var sheet = new Worksheet(name);
            worksheets.Add(sheet);
            application.ActiveSheet = sheet;
            return sheet;
        }
    }

    /// <summary>A sheet's cells: each holds its formula text, a constant's text or nothing.</summary>
    public class Worksheet
    {
        private readonly SortedDictionary<(int row, int column), string> cells = new SortedDictionary<(int row, int column), string>();

        internal Worksheet(string name)
        {
            Name = name;
        }

        public string Name { get; }

        /// <summary>The cell's formula; an empty cell's reads as "", as in Excel.</summary>
        public string GetFormula(int column, int row)
        {
            return cells.TryGetValue((row, column), out var text) ? text : "";
        }

        public void SetFormula(int column, int row, string text)
        {
            if (string.IsNullOrEmpty(text))
                cells.Remove((row, column));
            else
                cells[(row, column)] = text;
        }

        /// <summary>The non-empty cells by row, then column.</summary>
        public IEnumerable<Range> UsedCells
        {
            get { return cells.Keys.Select(key => new Range(this, key.column, key.row)).ToList(); }
        }
    }

    /// <summary>One cell of a sheet.</summary>
    public class Range
    {
        public Range(Worksheet worksheet, int column, int row)
        {
            Worksheet = worksheet;
            Column = column;
            Row = row;
        }

        public Worksheet Worksheet { get; }

        public int Column { get; }

        public int Row { get; }

        public string Formula { get { return Worksheet.GetFormula(Column, Row); } }
    }
}
