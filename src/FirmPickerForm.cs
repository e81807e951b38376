/*
 * Modal dialog that wraps a FirmSelector with OK and Cancel buttons; the chosen firm is read
 * through SelectedFirm after OK, or delivered through FirmDoubleClickEvent when a firm is
 * double-clicked.
 */
using System;
using System.Windows.Forms;

using Talrotro.OfficeTools.Controls;

namespace Talrotro.OfficeTools.TSAPIWizard
{
    public partial class FirmPickerForm : System.Windows.Forms.Form
    {
        public event FirmSelector.FirmDoubleClickEventHandler FirmDoubleClickEvent;

        public FirmPickerForm()
        {
            InitializeComponent();

            _firmSelector.FirmDoubleClickEvent += FirmDoubleClickEventHandler;

            // The parameterless UpdateFirm has an empty body, so this constructor leaves the list
            // empty.
            _firmSelector.UpdateFirm();
        }

        public FirmPickerForm(string [] firmList)
        {
            InitializeComponent();

            _firmSelector.FirmDoubleClickEvent += FirmDoubleClickEventHandler;

            _firmSelector.UpdateFirm(firmList);
        }

        public string SelectedFirm
        {
            get
            {
                return _firmSelector.SelectedFirm;
            }
        }

        private void _okButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void _firmSelector_Load(object sender, EventArgs e)
        {

        }

        private void FirmDoubleClickEventHandler(string selectedFirm)
        {
            // With no subscriber a double-click does nothing; otherwise the dialog closes with
            // result None rather than OK, and only then is the firm passed on.
            if (FirmDoubleClickEvent != null)
            {
                DialogResult = DialogResult.None;
                Close();
                FirmDoubleClickEvent(selectedFirm);
            }
        }
    }
}
