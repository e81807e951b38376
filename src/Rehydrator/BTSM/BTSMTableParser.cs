/*
 * Handles tables whose formula is BTSM: ParseTable builds a BTSMLayoutInfo, runs its layout step,
 * then creates and runs a BTSMReportParser that writes into the collector.
 */
using Talrotro.OfficeTools.Function.Metadata;
using Talrotro.Util;

using talrotro.dataservices.tsapi;

namespace Talrotro.OfficeTools.TSAPIWizard.Rehydrator.BTSM
{
    public class BTSMTableParser : IFunctionTableParser
    {
        private IAddressResolver _addressResolver;
        /// <summary>
        /// Set only by ParseTable, so AdjustCurrentRegion needs ParseTable to have run first on
        /// this instance.
        /// </summary>
        private BTSMReportParser _reportParser;

        public BTSMTableParser(IAddressResolver addressResolver)
        {
            _addressResolver = addressResolver;
        }

        public void ParseTable(ITableInfoCollector tableInfoCollector, IRegionExtractor regionExtractor)
        {
            BTSMLayoutInfo layoutInfo = new BTSMLayoutInfo(tableInfoCollector, regionExtractor);
            layoutInfo.ParseLayout();
            _reportParser = new BTSMReportParser(tableInfoCollector, regionExtractor, layoutInfo, _addressResolver);
            _reportParser.Parse();
        }

        public void AdjustCurrentRegion(out Offset topLeft, out Offset bottomRight)
        {
            _reportParser.AdjustCurrentRegion(out topLeft, out bottomRight);
        }
    }
}
