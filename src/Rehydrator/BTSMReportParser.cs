using System.Collections.Generic;
using Talrotro.OfficeTools.Function.Metadata;
using Talrotro.Util;
using Talrotro.Util.Api.DataTypes;
using Talrotro.Util.Report;

namespace Talrotro.OfficeTools.TSAPIWizard.Rehydrator
{
    /// <summary>
    /// BTSM Report Interpreter - dissects BTSM report.
    /// </summary>
    public class BTSMReportParser : ReportParser
    {
        private readonly List<Security> _securities = new List<Security>();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="tableInfoCollector">collector.</param>
        /// <param name="regionExtractor">extractor.</param>
        /// <param name="layoutInfo">layout.</param>
        /// <param name="addressResolver">address resolver.</param>
        public BTSMReportParser(ITableInfoCollector tableInfoCollector, IRegionExtractor regionExtractor, LayoutInfo layoutInfo, IAddressResolver addressResolver) : base(tableInfoCollector, regionExtractor, layoutInfo, addressResolver)
        {

        }

        /// <summary>
        /// Parse method of ReportParser is overridden especially for BTSM.
        /// The ParseBTSM method is delegated and different code for parsing is used.
        /// </summary>
        public override void Parse()
        {
            ParseBTSM();
        }

        /// <summary>
        /// Adjusts the exract.
        /// </summary>
        /// <param name="topLeft">top left position.</param>
        /// <param name="bottomRight">bottom right position.</param>
        public override void AdjustCurrentRegion(out Offset topLeft, out Offset bottomRight)
        {
            // The region is anchored at the first formula found, not at the top-left of the sheet
            // region.
            int startColumn = _regionExtractor.FirstFormula.col;
            int startRow = _regionExtractor.FirstFormula.row;
            topLeft = new Offset(startColumn, startRow);
            // Example: first formula at col 2,row 1 with numCols 3 and numRows 4 gives a bottom
            // right of col 4,row 4.
            bottomRight = new Offset(
                 _regionExtractor.FirstFormula.col + numCols - 1,
                 _regionExtractor.FirstFormula.row + numRows - 1);
        }

        /// <summary>
        /// Parses a BTSM report.
        /// </summary>
        private void ParseBTSM()
        {
            IReportData firstRow, firstColumn;
            GetFirstColumnAndRow(out firstRow, out firstColumn);

            // Columns are counted only until the first cell that does not parse, so trailing cells
            // are left out of the report width.
            for (int i = 0; i < firstRow.Columns; i++)
            {
                string formula = (string)firstRow[i, 0];
                if (!ParseBTSMFormula(formula))
                    break;
                numCols++;
            }
            // A row with no leading parsable formula means no report could be found at the anchor.
            if (numCols == 0)
            {
                throw new RehydrationException(RehydrationException.DEFAULT_MESSAGE, null);
            }

            // Every row of the first column counts, down to the region's bottom edge.
            for (int i = 0; i < firstColumn.Rows; i++)
            {
                numRows++;
            }

            if (numRows == 0)
            {
                throw new RehydrationException(RehydrationException.DEFAULT_MESSAGE, null);
            }
        }

        /// <summary>
        /// Gets first column and row.
        /// </summary>
        /// <param name="reportFirstRow">row.</param>
        /// <param name="reportFirstColumn">column.</param>
        private void GetFirstColumnAndRow(out IReportData reportFirstRow, out IReportData reportFirstColumn)
        {
            Offset topLeft = _regionExtractor.FirstFormula;
            // This is the anchor row, from the first formula across to the right edge of the
            // region.
            Offset bottomRight = new Offset(_regionExtractor.BottomRight.col, _regionExtractor.FirstFormula.row);
            reportFirstRow = _regionExtractor.RetrieveCells(topLeft, bottomRight);
            topLeft = _regionExtractor.FirstFormula;
            // This is the anchor column, from the first formula down to the bottom edge of the
            // region.
            bottomRight = new Offset(_regionExtractor.FirstFormula.col, _regionExtractor.BottomRight.row);
            reportFirstColumn = _regionExtractor.RetrieveCells(topLeft, bottomRight);
        }
    }
}
