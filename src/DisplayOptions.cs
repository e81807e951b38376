/*
 * Wizard page that shows the report display settings (position unit, thousands scaling, second
 * risk, cash position, security filter, security name format and currency) and writes each user
 * change into a DisplayOptionsModel. The owner calls InitializeController and SetModel, then
 * WizardActivated, which copies the controller's current values into the controls. Any assignment
 * that changes a control raises that control's handler, which pushes the same value into the
 * model. The filter and name combos map enum values to item positions in one direction and item
 * strings in the other, so both mappings must follow the designer's item order and text. The
 * currency list is built once in the constructor from the loaded currency table, headed by a
 * default entry.
 */
using System;
using System.Windows.Forms;
using Talrotro.Util.Api.DataTypes;
using Talrotro.OfficeTools.TSFieldsSearchTool;
using talrotro.dataservices.tsapi;
using Talrotro.OfficeTools.Controls;
using Talrotro.OfficeTools.TSAPIWizard.Properties;

namespace Talrotro.OfficeTools.TSAPIWizard
{
    public partial class DisplayOptions : UserControl
    {
        #region class properties

        /// <summary>
        /// Hold the names of ComboItem's display and value properties, DisplayProp and
        /// DataValueProp.
        /// </summary>
        private const string DisplayMember = @"DisplayProp";
        private const string ValueMember = @"DataValueProp";
        /// <summary>
        /// Value stored in the first currency item; selecting that item clears the model's currency
        /// instead of building a Currency from it.
        /// </summary>
        private const string DEFAULT_CURRENCY = @"Default";
        /// <summary>
        /// Receives every user change and is set by SetModel. The check-box and radio handlers use
        /// it without a null check, so it must be set before those controls change.
        /// </summary>
        private DisplayOptionsModel _model;
        /// <summary>
        /// Source of the values shown by GetBusinessModel; it must be set through
        /// InitializeController before WizardActivated runs.
        /// </summary>
        private TSAPIWizardUipController Controller;
        private string selectedTsType;

        #endregion

        /// <summary>
        /// Called when the page becomes active; refreshes every control from the controller's
        /// current settings.
        /// </summary>
        public void WizardActivated()
        {
            GetBusinessModel();
        }

        /// <summary>
        /// We need the controller to speak back to view specific changes that happen
        /// asynchronously. 
        /// </summary>
        public void InitializeController(TSAPIWizardUipController controller)
        {
            this.Controller = controller;
        }

        /// <summary>
        /// Handler for the model's SelectedTsTypeUpdated event. The include-cash check box is
        /// visible only when TSAPI 7 is enabled in the registry and the type is exactly "AIM" (a
        /// case-sensitive compare); every other combination hides it.
        /// </summary>
        private void SelectedTsTypeUpdated(string tsType)
        {
            this.selectedTsType = tsType;

            if (TSAPIRegistryHelper.IsTSAPI7Enabled && SelectedTsType == "AIM")
            {
                this._includeCashPositionCheckBox.Show();
            }
            else
            {
                this._includeCashPositionCheckBox.Hide();
            }
        }

        public void SetModel(DisplayOptionsModel model, string tsType)
        {
            this._model = model;
            // Later type changes on the model reach SelectedTsTypeUpdated through this
            // subscription; the initial type below is stored through the property and does not
            // raise it.
            this._model.SelectedTsTypeUpdated += SelectedTsTypeUpdated;
            this.SelectedTsType = tsType;

            // Same rule as SelectedTsTypeUpdated, but this branch only hides: when the flag is on
            // and the type is "AIM", the check box keeps whatever visibility it already has.
            if (!TSAPIRegistryHelper.IsTSAPI7Enabled)
            {
                _includeCashPositionCheckBox.Hide();
            }
            else
            {
                if (SelectedTsType != "AIM")
                {
                    _includeCashPositionCheckBox.Hide();
                }
            }
        }
        /// <summary>
        /// Copies the controller's settings into the controls. Each changed value raises its
        /// control's handler, so this also writes the values into _model; a value that already
        /// matches raises nothing.
        /// </summary>
        private void GetBusinessModel()
        {


            // Any value other than CASH selects the contracts button.
            if (Controller.ShowPositionBy == ReportValueType.CASH)
            {
                _cashRadioBtn.Checked = true;
                _numOfContractsRadioBtn.Checked = false;
            }
            else
            {
                _cashRadioBtn.Checked = false;
                _numOfContractsRadioBtn.Checked = true;
            }
            if (Controller.DisplayInThousands)
            {
                _displayPositionInThousandsCheckBox.Checked = true;
            }
            else
            {
                _displayPositionInThousandsCheckBox.Checked = false;
            }
            if (Controller.SecondRisk)
            {
                _secondRiskCheckbox.Checked = true;
            }
            else
            {
                _secondRiskCheckbox.Checked = false;
            }
            if (Controller.IncludeCashPosition)
            {
                _includeCashPositionCheckBox.Checked = true;
            }
            else
            {
                _includeCashPositionCheckBox.Checked = false;
            }
            // Each case picks the designer item whose text _secFilterComboBox_SelectedIndexChanged
            // maps back to the same enum, so both switches must stay in step with the item list;
            // unknown values fall back to "All" at index 0.
            switch (Controller.SecurityFilterValue)
            {
                //All, Position, Market, MTD_COMBINED, MTD_INDIVIDUAL, YTD_COMBINED, YTD_INDIVIDUAL
                case SecurityFilter.ALL:
                    _secFilterComboBox.SelectedIndex = 0;
                    break;
                case SecurityFilter.FUTURE_CURRENT:
                    _secFilterComboBox.SelectedIndex = 1;
                    break;
                case SecurityFilter.FUTURE_INVENTORY:
                    _secFilterComboBox.SelectedIndex = 2;
                    break;
                case SecurityFilter.FUTURE_MTD_COMBINED:
                    _secFilterComboBox.SelectedIndex = 3;
                    break;
                case SecurityFilter.FUTURE_MTD_INDIVIDUAL:
                    _secFilterComboBox.SelectedIndex = 4;
                    break;
                case SecurityFilter.FUTURE_YTD_COMBINED:
                    _secFilterComboBox.SelectedIndex = 5;
                    break;
                case SecurityFilter.FUTURE_YTD_INDIVIDUAL:
                    _secFilterComboBox.SelectedIndex = 6;
                    break;
                default:
                    _secFilterComboBox.SelectedIndex = 0;
                    break;
            }

            // Same index mapping for name formats; indices follow the designer list, and unknown
            // values select "Short/Ticker Coupon" at index 0.
            switch (Controller.SecurityNameFormatValue)
            {
                case SecurityNameFormat.SHORT_NAME:
                    _secNameComboBox.SelectedIndex = 0;
                    break;
                case SecurityNameFormat.LONG_NAME:
                    _secNameComboBox.SelectedIndex = 1;
                    break;
                case SecurityNameFormat.IDENTIFIER:
                    _secNameComboBox.SelectedIndex = 2;
                    break;
                case SecurityNameFormat.LONG_NAME_CPN_MTR:
                    _secNameComboBox.SelectedIndex = 3;
                    break;
                case SecurityNameFormat.LONG_NAME_CPN_MTR_SEPARATED:
                    _secNameComboBox.SelectedIndex = 4;
                    break;
                default:
                    _secNameComboBox.SelectedIndex = 0;
                    break;
            }

            // A null currency leaves the current selection as it is.
            if (Controller.Currency != null)
            {
                int selectedItemIndex = 0;
                var counter = 0;


                // Linear search by ISO code. Index 0 is the default entry, so a code not in the
                // list selects the default. With items Default, A, B, C, a code equal to B stops
                // the loop with counter 2.
                foreach (ComboItem comboItem in this._currencyComboEditor.Items)
                {
                    if (comboItem.DataValue == Controller.Currency.IsoCode)
                    {
                        selectedItemIndex = counter;
                        break;
                    }

                    counter++;
                }

                // If the index changes, this raises _currencyComboEditor_SelectedIndexChanged,
                // which writes the currency back to the model.
                this._currencyComboEditor.SelectedIndex = selectedItemIndex;

            }


            return;
        }

        public DisplayOptions()
        {
            InitializeComponent();
            // Setting the index raises SelectedIndexChanged, and both combo handlers return early
            // here because _model is still null.
            _secFilterComboBox.SelectedIndex = 0; //BCTS3023 Changing initial value from null to default to prevent error in TS Desktop
            _secNameComboBox.SelectedIndex = 0; //BCTS3023 Changing initial value from null to default to prevent error in TS Desktop
            // The display-results-by label, radio buttons and their panel stay hidden; nothing in
            // this class shows them again.
            HideDisplayResultsByControls();

            var ISOCodes = Talrotro.Util.Api.DataTypes.CurrencyTable.LoadedInstance.GetISOCodes();

            // The first item carries DEFAULT_CURRENCY as its value and a resource string as its
            // text. The ISO codes follow in the order GetISOCodes returns them, each using the
            // code as both value and text.
            _currencyComboEditor.Items.Add(new ComboItem(DEFAULT_CURRENCY, Properties.Resources.SecurityDefault));

            foreach (var currencyCode in ISOCodes)
            {
                _currencyComboEditor.Items.Add(new ComboItem(currencyCode, currencyCode));
            }

            // Raises the currency handler, which returns early because _model is not yet set.
            _currencyComboEditor.SelectedIndex = 0;


        }

        private void HideDisplayResultsByControls()
        {
            _displayResultsByLbl.Hide();
            _displayByTraderRadioBtn.Hide();
            _displayBySecurityRadioBtn.Hide();
            _displayByPanel.Hide();
        }

        /// <summary>
        /// Both position radio handlers write ShowPositionBy. When the selection moves, each button
        /// raises CheckedChanged, and both handlers store the same final value.
        /// </summary>
        private void _numOfContractsRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (_numOfContractsRadioBtn.Checked)
            {
                _model.ShowPositionBy = ReportValueType.NUMBER_OF_CONTRACTS;
            }
            else
            {
                _model.ShowPositionBy = ReportValueType.CASH;
            }
        }

        private void _cashRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (_cashRadioBtn.Checked)
            {
                _model.ShowPositionBy = ReportValueType.CASH;
            }
            else
            {
                _model.ShowPositionBy = ReportValueType.NUMBER_OF_CONTRACTS;
            }
        }

        private void _displayPositionInThousandsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_displayPositionInThousandsCheckBox.Checked)
            {
                _model.DisplayInThousands = true;
            }
            else
            {
                _model.DisplayInThousands = false;
            }
        }

        private void _secondRiskCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            if (_secondRiskCheckbox.Checked)
            {
                _model.SecondRisk = true;
            }
            else
            {
                _model.SecondRisk = false;
            }
        }
        private void _includeCashPositionCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            if (_includeCashPositionCheckBox.Checked)
            {
                _model.IncludeCashPosition = true;
            }
            else
            {
                _model.IncludeCashPosition = false;
            }
        }

        /// <summary>
        /// The results-by radio buttons sit inside the panel hidden in the constructor, so users
        /// never reach them.
        /// </summary>
        private void _displayByTraderRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (_displayByTraderRadioBtn.Checked)
            {
                _model.DisplayResultsBy = RequestType.TRADER;
            }
            else
            {
                _model.DisplayResultsBy = RequestType.SECURITY;
            }
            _model.DisplayResultsBy = RequestType.SECURITY;
        }

        private void _displayBySecurityRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            if(_displayBySecurityRadioBtn.Checked)
            {
                _model.DisplayResultsBy = RequestType.SECURITY;  
            }
            else
            {
                _model.DisplayResultsBy = RequestType.TRADER;
            }

            _model.DisplayResultsBy = RequestType.SECURITY;
           
        }

        /// <summary>
        /// Maps the selected item's text, not its index, back to the enum, so the strings here must
        /// match the designer items exactly or the filter falls back to ALL. It skips the update
        /// when no model is attached yet or nothing is selected.
        /// </summary>
        private void _secFilterComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedItem = (string)_secFilterComboBox.SelectedItem;

            if (_model == null || selectedItem == null)
                return;

            switch (selectedItem)
            {
                //All, Position, Market, MTD_COMBINED, MTD_INDIVIDUAL, YTD_COMBINED, YTD_INDIVIDUAL
                case "All":
                    _model.SecurityFilterValue = SecurityFilter.ALL;
                    break;
                case "Position":
                    _model.SecurityFilterValue = SecurityFilter.FUTURE_CURRENT;
                    break;
                case "Market":
                    _model.SecurityFilterValue = SecurityFilter.FUTURE_INVENTORY;
                    break;
                case "MTD SECS (Combined M/D/E)":
                    _model.SecurityFilterValue = SecurityFilter.FUTURE_MTD_COMBINED;
                    break;
                case "MTD SECS (Inidvidual M/D/E)":
                    _model.SecurityFilterValue = SecurityFilter.FUTURE_MTD_INDIVIDUAL;
                    break;
                case "YTD SECS (Combined M/D/E)":
                    _model.SecurityFilterValue = SecurityFilter.FUTURE_YTD_COMBINED;
                    break;
                case "YTD SECS (Inidvidual M/D/E)":
                    _model.SecurityFilterValue = SecurityFilter.FUTURE_YTD_INDIVIDUAL;
                    break;
                default:
                    _model.SecurityFilterValue = SecurityFilter.ALL;
                    break;
            }
        }

        /// <summary>
        /// Same text-to-enum mapping for name formats, defaulting to SHORT_NAME for unmatched text.
        /// </summary>
        private void _secNameComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedItem = (string) _secNameComboBox.SelectedItem;

            if (_model == null || selectedItem == null)
                return;

            switch (selectedItem)
            {
                case "Short/Ticker Coupon":
                    _model.SecurityNameFormatValue = SecurityNameFormat.SHORT_NAME;
                    break;
                case "Long Name":
                    _model.SecurityNameFormatValue = SecurityNameFormat.LONG_NAME;
                    break;
                case "Identifier":
                    _model.SecurityNameFormatValue = SecurityNameFormat.IDENTIFIER;
                    break;
                case "Long/Cpn/Maturity order":
                    _model.SecurityNameFormatValue = SecurityNameFormat.LONG_NAME_CPN_MTR;
                    break;
                case "Long Name, Coupon, Maturity order":
                    _model.SecurityNameFormatValue = SecurityNameFormat.LONG_NAME_CPN_MTR_SEPARATED;
                    break;
                default:
                    _model.SecurityNameFormatValue = SecurityNameFormat.SHORT_NAME;
                    break;
         
            }
        }

        /// <summary>
        /// Returns before the cast when no model is attached, which covers the selection made in
        /// the constructor.
        /// </summary>
        private void _currencyComboEditor_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_model == null)
            {
                return;
            }

            // The default entry maps to a null currency on the model.
            if (((ComboItem)_currencyComboEditor.SelectedItem).DataValue == DEFAULT_CURRENCY)
            {
                _model.Currency = null;
            }
            else
            {
                // Text is the item's display string, which for ISO entries equals the code;
                // selecting the entry added for a code builds a Currency from that same code.
                _model.Currency = new Currency(this._currencyComboEditor.Text);
            }
        }

        /// <summary>
        /// Plain accessor. Setting it does not change the include-cash check box's visibility.
        /// </summary>
        public string SelectedTsType
        {
            get { return this.selectedTsType; }
            set { this.selectedTsType = value; }
        }

        /// <summary>
        /// We need to maintain a backing store of the local currency.
        /// </summary>
        private class ComboItem
        {
            /// <summary>
            /// Value read by GetBusinessModel and the currency handler: either an ISO code or
            /// DEFAULT_CURRENCY.
            /// </summary>
            private string dataValue;
            private string display;

            public ComboItem(string val, string display)
            {
                this.dataValue = val;
                this.display = display;
            }

            public string DataValue
            {
                get { return this.dataValue; }
                set { this.dataValue = value; }
            }

            /// <summary>
            /// Read-only aliases whose names match the ValueMember and DisplayMember constants.
            /// </summary>
            public string DataValueProp
            {
                get { return this.DataValue; }
            }

            public string DisplayProp
            {
                get { return this.display; }
            }

            /// <summary>
            /// No display member is set on _currencyComboEditor, so the combo shows this text for
            /// each item, which is how the resource label and the codes appear.
            /// </summary>
            public override string ToString()
            {
                return this.display;
            }
        }
    }
}
