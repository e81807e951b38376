/*
 * Holds the display options for a request as plain properties with no validation. The only
 * notification is SelectedTsTypeUpdated, raised from the SelectedTsType setter. Every option keeps
 * its type's default value except DisplayResultsBy, which the constructor sets to ROW.
 */
using System;
using System.Windows.Forms;
using Talrotro.OfficeTools.DataModel;
using Microsoft.Office.Interop.Excel;
using talrotro.dataservices.tsapi;
using Talrotro.Util.Api.DataTypes;
using System.IO;
using Path = System.IO.Path;

namespace Talrotro.OfficeTools.TSAPIWizard
{
    public class DisplayOptionsModel
    {
        public event SelectedTsTypeUpdatedHandler SelectedTsTypeUpdated;

        public delegate void SelectedTsTypeUpdatedHandler(string tsType);

        public ReportValueType ShowPositionBy { get { return _showPositionBy; } set { _showPositionBy = value; } }

        public bool DisplayInThousands { get { return _displayInThousands; } set { _displayInThousands = value; } }

        public bool SecondRisk { get { return _secondRisk; } set { _secondRisk = value; } }

        public bool IncludeCashPosition { get { return _includeCashPosition; } set { _includeCashPosition = value; } }

        public RequestType DisplayResultsBy { get { return _displayResultsBy; } set { _displayResultsBy = value; } }

        public SecurityFilter SecurityFilterValue { get { return _securityFilter; } set { _securityFilter = value; } }

        public SecurityNameFormat SecurityNameFormatValue { get { return _securityNameFormat; } set { _securityNameFormat = value; } }

        public Talrotro.Util.Api.DataTypes.Currency Currency { get { return _currency; } set { _currency = value; } }
        /// <summary>
        /// The event fires on every assignment, whether or not the value changed, and it carries
        /// the new value.
        /// </summary>
        public String SelectedTsType { get { return _tstype; } set { _tstype = value; if(SelectedTsTypeUpdated != null)SelectedTsTypeUpdated(_tstype); } }

        private ReportValueType _showPositionBy;
        private bool _displayInThousands;
        private bool _secondRisk;
        private bool _includeCashPosition;
        private RequestType _displayResultsBy;
        private SecurityFilter _securityFilter;
        private SecurityNameFormat _securityNameFormat;
        private Talrotro.Util.Api.DataTypes.Currency _currency;
        private String _tstype;

        /// <summary>
        /// The other options stay at their defaults: false for the flags, null for strings and
        /// references, and the default value for each enum.
        /// </summary>
        public DisplayOptionsModel()
        {
            _displayResultsBy = RequestType.ROW;
           
        }
    }
}
