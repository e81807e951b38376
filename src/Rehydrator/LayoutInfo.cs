namespace Talrotro.OfficeTools.TSAPIWizard.Rehydrator
{
    /// <summary>
    /// Pulls information out of layout formulas.
    /// </summary>
    public abstract class LayoutInfo
    {
        protected ITableInfoCollector _tableInfoCollector;
        protected IRegionExtractor _regionExtractor;

        /// <summary>
        /// Subclasses read their layout settings from the sheet through _regionExtractor and pass
        /// what they find to _tableInfoCollector.
        /// </summary>
        public abstract void ParseLayout();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="tableInfoCollector">collector.</param>
        /// <param name="regionExtractor">extractor.</param>
        protected LayoutInfo (ITableInfoCollector tableInfoCollector, IRegionExtractor regionExtractor)
        {
            _tableInfoCollector = tableInfoCollector;
            _regionExtractor = regionExtractor;
        }
    }
}
