/*
 * Contract for one function's parser: ParseTable fills a collector from a sheet region, and
 * AdjustCurrentRegion then gives the table's corners.
 */
using Talrotro.Util;

namespace Talrotro.OfficeTools.TSAPIWizard.Rehydrator
{
    public interface IFunctionTableParser
    {
        void ParseTable(ITableInfoCollector tableInfoCollector, IRegionExtractor regionExtractor);

        void AdjustCurrentRegion(out Offset topLeft, out Offset bottomRight);
    }
}
