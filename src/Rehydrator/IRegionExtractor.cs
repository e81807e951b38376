/*
 * Read access to a sheet around formulas: two key offsets, cell blocks between offsets, and a
 * formula search.
 */
using Talrotro.Util;
using Talrotro.Util.Report;

namespace Talrotro.OfficeTools.TSAPIWizard.Rehydrator
{
    public interface IRegionExtractor
    {
        Offset FirstFormula { get; }

        Offset BottomRight { get; }

        IReportData RetrieveCells(Offset topLeft, Offset bottomRight);

        bool FindFormula(string formula);
    }
}
