/*
 * Holds the trading-system choice between beta and production, the firm list and a selected firm.
 * The firm list is refreshed at construction and whenever RunningOnBeta changes value.
 * SelectedFirm accepts only names found in that list.
 */
using System;
using System.Collections.Generic;

namespace Talrotro.OfficeTools.TSAPIWizard
{
    public class TradingSystemConfigurationModel
    {
        bool _runningOnBeta;
        List<string> _firms;
        string _selectedFirm;

        public TradingSystemConfigurationModel() : this(null)
        {
            
        }

        public TradingSystemConfigurationModel(bool? runningOnBeta)
        {
            // A null argument, as passed by the parameterless constructor, means not running on
            // beta.
            _runningOnBeta = runningOnBeta ?? false;
            UpdateFirms();
        }

        public bool RunningOnBeta
        {
            get { return _runningOnBeta; }
            set
            {
                // The firm list is refreshed only on an actual change; setting the same value does
                // nothing.
                if( _runningOnBeta != value )
                {
                    _runningOnBeta = value;
                    UpdateFirms();
                }
            }
        }

        public List<string> Firms
        {
            get
            {
                return _firms;
            }
        }

        public string SelectedFirm
        {
            get { return _selectedFirm; }
            set
            {
                // The value is ignored, and the old selection kept, when the list is null or empty
                // or does not contain the name.
                if( Firms != null )
                {
                    if( Firms.Count > 0 )
                    {
                        if (Firms.Contains(value))
                        {
                            _selectedFirm = value;
                        }
                    }
                }
            }
        }

        private void UpdateFirms()
        {
        }
    }
}
