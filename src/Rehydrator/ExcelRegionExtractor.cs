/*
 * Locates a formula inside a fixed Excel region and reads formulas from rectangles within it, with
 * every position held as a zero-based column/row offset from the region's top-left cell. The
 * constructor fixes the region and its bottom-right offset once. FindFormula must succeed before
 * FirstFormula holds a meaningful offset. RetrieveCells turns a pair of offsets back into absolute
 * addresses on the region's sheet and has the content retriever return their formulas.
 */
using Talrotro.Util;
using Talrotro.Util.Report;

using XL = Microsoft.Office.Interop.Excel;

namespace Talrotro.OfficeTools.TSAPIWizard.Rehydrator
{
    /// <summary>
    /// Excel extractor.
    /// </summary>
    public class ExcelRegionExtractor : IRegionExtractor
    {
        private readonly XL.Application _excelApp;
        private readonly ExcelAddress _currRegionAddress;
        private readonly Offset _bottomRight;
        /// <summary>
        /// Written only by a successful FindFormula; until then FirstFormula returns this field's
        /// default value.
        /// </summary>
        private Offset _firstFormula;
        private ExcelCellContentRetriever _excelCellContentRetriever;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="excelApp">app.</param>
        /// <param name="currentRegion">current region.</param>
        public ExcelRegionExtractor(XL.Application excelApp, string currentRegion)
        {
            _excelApp = excelApp;
            _currRegionAddress = new ExcelAddress(currentRegion, false);
            // When the parsed last column is int.MaxValue, the region is resized to the row count
            // it already has and to a column count that Excel reports for that region, so later
            // offset arithmetic works on a finite width.
            if(_currRegionAddress.Column2Num == int.MaxValue)
            {
                var maxcol = ExcelUtilVba.GetColumnCount(excelApp, currentRegion);
                _currRegionAddress = _currRegionAddress.Resize(_currRegionAddress.Row2Num - _currRegionAddress.RowNum + 1, maxcol);
            }
            // Both parts are differences, so the top-left cell is (0, 0); for a region A1:C4 the
            // bottom-right offset is (3-1, 4-1) = (2, 3).
            _bottomRight = new Offset(_currRegionAddress.Column2Num - _currRegionAddress.ColumnNum, _currRegionAddress.Row2Num - _currRegionAddress.RowNum);
            _excelCellContentRetriever = new ExcelCellContentRetriever(excelApp);
        }

        /// <summary>
        /// First formula offset.
        /// </summary>
        public Offset FirstFormula
        {
            get { return _firstFormula; }
        }

        /// <summary>
        /// Bottom right offset.
        /// </summary>
        public Offset BottomRight
        {
            get { return _bottomRight; }
        }

        /// <summary>
        /// Top left.
        /// </summary>
        public ExcelAddress TopLeft
        {
            // The region shrunk to one cell, keeping its first row and column.
            get { return _currRegionAddress.Resize(1, 1); }
        }

        /// <summary>
        /// Retrieve cells.
        /// </summary>
        /// <param name="topLeft">top left.</param>
        /// <param name="bottomRight">bottom right.</param>
        /// <returns>Report of cell content.</returns>
        public IReportData RetrieveCells(Offset topLeft, Offset bottomRight)
        {
            ReportDataAdaptor report = null;
            // Offsets are applied to the region's origin; for a region starting at B2, offset (1,
            // 0) gives C2.
            ExcelAddress topLeftAddress = _currRegionAddress.OffsetBy(topLeft.col, topLeft.row).Resize(1, 1);
            // A single-cell request passes that one cell directly. Otherwise a rectangle is built
            // on the top-left cell's book and sheet, running from that cell to the bottom-right
            // cell.
            if (topLeft == bottomRight)
                report = _excelCellContentRetriever.GetFormulasReport(topLeftAddress);
            else
            {
                ExcelAddress bottomRightAddress = _currRegionAddress.OffsetBy(bottomRight.col, bottomRight.row).Resize(1, 1);
                report =
                    _excelCellContentRetriever.GetFormulasReport(
                        new ExcelAddress(
                            topLeftAddress.Book,
                            topLeftAddress.Sheet,
                            topLeftAddress.Column,
                            topLeftAddress.Row,
                            bottomRightAddress.Column,
                            bottomRightAddress.Row));
            }

            return report;
        }

        /// <summary>
        /// Find formula.
        /// </summary>
        /// <param name="formula">formula.</param>
        /// <returns>bool.</returns>
        public bool FindFormula(string formula)
        {
            ExcelFormulaFinderVba formulaFinder = new ExcelFormulaFinderVba(_excelApp);
            ExcelAddress formulaCellAddress = null;
            // The using block disposes the reader on both returns. Only the first match is taken
            // and later matches are ignored.
            using (IExcelFormulaFindReader reader = formulaFinder.Execute(_currRegionAddress, formula))
            {
                if (reader.MoveNext())
                    formulaCellAddress = reader.Address;
                if(formulaCellAddress != null)
                {
                    // Converts the absolute match into an offset from the region; a match at D5 in
                    // a region starting at B2 gives column 4-2 = 2 and row 5-2 = 3.
                    int deltaRow = formulaCellAddress.RowNum - _currRegionAddress.RowNum;
                    int deltaCol = formulaCellAddress.ColumnNum - _currRegionAddress.ColumnNum;
                    _firstFormula = new Offset(deltaCol, deltaRow);
                    return true;
                }

                // No match leaves _firstFormula as it was, including any offset from an earlier
                // successful call.
                return false;
            }
        }
    }
}
