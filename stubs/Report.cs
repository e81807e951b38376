// Stand-in for Talrotro.Util.Report: blocks of report data, their layout, and the renderers that place
// them (a DataTable for the preview, an offset that moves another renderer). Written from the wizard's calls.
using System;
using System.Data;
using System.Globalization;
using System.Linq;

namespace Talrotro.Util.Report
{
    /// <summary>A block of cells, read by column and row.</summary>
    public interface IReportData
    {
        int Columns { get; }

        int Rows { get; }

        object this[int column, int row] { get; }
    }

    /// <summary>Data blocks and the offset of each from the report's top-left cell.</summary>
    public interface IReportLayout
    {
        Offset[] Offsets { get; }

        IReportData[] Data { get; }
    }

    /// <summary>Places a report somewhere.</summary>
    public interface IReportRenderer
    {
        /// <summary>Starts a new sheet of that name; with overwrite, a sheet of that name is reused.</summary>
        void GotoNewSheet(string name, bool overwrite);

        void OnReportLayout(ExcelAddress topLeft, IReportLayout layout);
    }

    /// <summary>Report data over an array laid out as Excel gives it, [row, column].</summary>
    public class ReportDataAdaptor : IReportData
    {
        private readonly object[,] values;

        public ReportDataAdaptor(object[,] values)
        {
            this.values = values;
        }

        public int Columns { get { return values.GetLength(1); } }

        public int Rows { get { return values.GetLength(0); } }

        public object this[int column, int row] { get { return values[row, column]; } }
    }

    public class ReportLayoutAdaptor : IReportLayout
    {
        public ReportLayoutAdaptor(Offset[] offsets, IReportData[] data)
        {
            Offsets = offsets;
            Data = data;
        }

        public Offset[] Offsets { get; }

        public IReportData[] Data { get; }
    }

    /// <summary>
    /// Writes reports into a DataTable whose cell (0,0) is A1 of the sheet; cells left or above A1
    /// are dropped. Each new sheet starts the table afresh. Calls are passed on to next, if any.
    /// </summary>
    public class ReportRendererDataTable : IReportRenderer
    {
        private readonly DataTable table;
        private readonly IReportRenderer next;

        public ReportRendererDataTable(DataTable table, IReportRenderer next)
        {
            this.table = table;
            this.next = next;
        }

        public void GotoNewSheet(string name, bool overwrite)
        {
            foreach (DataRow row in table.Rows)
                row.ItemArray = new object[table.Columns.Count];
            next?.GotoNewSheet(name, overwrite);
        }

        public void OnReportLayout(ExcelAddress topLeft, IReportLayout layout)
        {
            for (int block = 0; block < layout.Data.Length; block++)
            {
                var data = layout.Data[block];
                for (int row = 0; row < data.Rows; row++)
                    for (int column = 0; column < data.Columns; column++)
                    {
                        int x = topLeft.ColumnNum - 1 + layout.Offsets[block].col + column;
                        int y = topLeft.RowNum - 1 + layout.Offsets[block].row + row;
                        if (x < 0 || y < 0)
                            continue;
                        MinSize(x + 1, y + 1);
                        table.Rows[y][x] = Convert.ToString(data[column, row], CultureInfo.InvariantCulture);
                    }
            }
            next?.OnReportLayout(topLeft, layout);
        }

        /// <summary>Grows the table to at least that many columns and rows.</summary>
        public void MinSize(int columns, int rows)
        {
            while (table.Columns.Count < columns)
                table.Columns.Add("C" + table.Columns.Count, typeof(string));
            while (table.Rows.Count < rows)
                table.Rows.Add(table.NewRow());
        }
    }

    /// <summary>Moves every block that it passes on to another renderer by an offset.</summary>
    public class ReportRendererOffset : IReportRenderer
    {
        private readonly Offset offset;
        private readonly IReportRenderer renderer;

        public ReportRendererOffset(Offset offset, IReportRenderer renderer)
        {
            this.offset = offset;
            this.renderer = renderer;
        }

        public void GotoNewSheet(string name, bool overwrite)
        {
            renderer.GotoNewSheet(name, overwrite);
        }

        public void OnReportLayout(ExcelAddress topLeft, IReportLayout layout)
        {
            var moved = layout.Offsets.Select(o => new Offset(o.col + offset.col, o.row + offset.row)).ToArray();
            renderer.OnReportLayout(topLeft, new ReportLayoutAdaptor(moved, layout.Data));
        }
    }
}
