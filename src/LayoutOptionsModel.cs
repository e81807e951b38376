/*
 * Holds the layout choices for placing results. Only UseNewWorksheet and ExistingAddress raise
 * ModelChanged, and only when their value actually changes; the other two properties are plain
 * fields.
 */
using Talrotro.Util;

namespace Talrotro.OfficeTools.TSAPIWizard
{
    public class LayoutOptionsModel
    {
        #region events
        public delegate void ChangedHandler();
        public event ChangedHandler ModelChanged;

        #endregion
        bool useNewWorksheet;
        string _firstBookAddress;
        ExcelAddress existingAddress;
        bool isMultiAccount;

        /// <summary>
        /// Setting this does not raise ModelChanged.
        /// </summary>
        public bool IsMultiAccount
        {
            get { return isMultiAccount; }
            set { isMultiAccount = value; }
        }

        public string FirstBookAddress
        {
            get { return _firstBookAddress; }
            set { _firstBookAddress = value; }
        }
        public bool UseNewWorksheet
        {
            get { return useNewWorksheet; }
            set
            {
                ApplyValue
                    (
                        ref useNewWorksheet
                        ,  value
                        ,  true
                    );
            }
        }

        public ExcelAddress ExistingAddress
        {
            get { return existingAddress; }
            set
            {
                ApplyValue
                    (
                        ref existingAddress
                        , value
                        , true
                    );
            }
        }

        /// <summary>
        /// The start address is stored directly, so construction never raises ModelChanged.
        /// </summary>
        public LayoutOptionsModel( ExcelAddress startCellAddress )
        {
            existingAddress = startCellAddress;
        }

        /// <summary>
        /// Assigns through ref only when the value differs, as judged by current.Equals. It returns
        /// true and optionally raises ModelChanged on a change, and returns false with no event
        /// when the value is equal.
        /// </summary>
        bool ApplyValue<T>( ref T current,  T value,  bool fireModelChange )
        {
            if( !current.Equals( value ) )
            {
                current = value;
                if( fireModelChange )
                    FireModelChanged();

                return true;
            }
            return false;
        }
        void FireModelChanged()
        {
            if( ModelChanged != null )
            {
                ModelChanged(); 
            }
        }
    }
}
