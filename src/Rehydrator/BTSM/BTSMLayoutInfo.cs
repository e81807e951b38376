/*
 * Gives BTSM tables a layout step: it forwards the collector and region extractor to LayoutInfo.
 */
using Talrotro.OfficeTools.DataModel;
using Talrotro.Util;
using Talrotro.Util.Api.DataTypes;
using Talrotro.Util.Report;

using talrotro.dataservices.tsapi;

namespace Talrotro.OfficeTools.TSAPIWizard.Rehydrator.BTSM
{
    public class BTSMLayoutInfo : LayoutInfo
    {
        public BTSMLayoutInfo(ITableInfoCollector tableInfoCollector, IRegionExtractor regionExtractor)
            : base(tableInfoCollector, regionExtractor)
        {
        }

        /// <summary>
        /// Empty body, so BTSMTableParser's call to it changes nothing before the report parser
        /// runs.
        /// </summary>
        public override void ParseLayout()
        {
        }
    }
}
