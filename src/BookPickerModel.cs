/*
 * Holds the book picker's state: the chosen books, the entity type, the firm and the
 * SelectedTsType string. Only SelectedTsType raises an event when set; the other properties are
 * plain fields.
 */
using BbgTSApi = talrotro.dataservices.tsapi;

namespace Talrotro.OfficeTools.TSAPIWizard
{
    public class BookPickerModel
    {
        public event SelectedTsTypeUpdatedHandler SelectedTsTypeUpdated;

        public delegate void SelectedTsTypeUpdatedHandler(string tsType);

        /**************************************************************************************************
         * book management
         *************************************************************************************************/

        public BookList Books { get { return _bookList; } set { _bookList = value; } }

        public BbgTSApi.EntityType SelectedBookType { get { return _bookType; } set { _bookType = value; } }

        public string SelectedFirm { get { return _selectedFirm; } set { _selectedFirm = value; } }

        public string SelectedTsType
        {
            get
            {
                return _tsType;
            }
            set
            {
                _tsType = value;
                // Raised on every assignment, even when the value is unchanged.
                if (SelectedTsTypeUpdated != null)
                    SelectedTsTypeUpdated(_tsType);
            }
        }

        /// <summary>
        /// True when the list holds no books; this reads the list through BookList.Books, which
        /// builds a new array.
        /// </summary>
        public bool Empty { get { return _bookList.Books.Length > 0 ? false : true; } }

        /**************************************************************************************************
         * construction / init
         *************************************************************************************************/

        public BookPickerModel()
        {
            // The entity type keeps the enum's default value here, whereas the other constructor
            // starts it at TRADER.
            _bookList = new BookList();
        }

        public BookPickerModel(TradingSystemConfigurationModel tradingSystemModel)
        {
            _bookList = new BookList();
            _tradingSystemModel = tradingSystemModel;
            // TRADER is the starting type for a model built with a trading system configuration.
            _bookType = BbgTSApi.EntityType.TRADER;
        }

        /**************************************************************************************************
         * internal
         *************************************************************************************************/
        private BookList _bookList;
        private BbgTSApi.EntityType _bookType;
        private string _selectedFirm;
        private string _tsType;
        private TradingSystemConfigurationModel _tradingSystemModel;
    }
}
