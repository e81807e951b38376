/*
 * List box of firm names that exposes the current selection and forwards list double-clicks as an
 * event carrying the name as a string.
 */
using System;
using System.Windows.Forms;

using Talrotro.Util;


namespace Talrotro.OfficeTools.TSAPIWizard
{
    public partial class FirmSelector : UserControl
    {
        public FirmSelector()
        {
            InitializeComponent();
        }
        public event FirmDoubleClickEventHandler FirmDoubleClickEvent;

        public delegate void FirmDoubleClickEventHandler(string selectedFirm);

        public void UpdateFirm()
        {

        }
        public void UpdateFirm(string[] firmList)
        {
            // A null array is ignored; items are appended without clearing, so calling twice with
            // the same names lists each name twice.
            if (firmList != null)
            {
                foreach (string firm in firmList)
                {
                    _firmListBox.Items.Add(firm);
                }

            }
        }
        private System.Windows.Forms.Control Control
        {
            get { return this; }
        }

        public string SelectedFirm
        {
            get
            {
                // SelectedItem is null when nothing is selected, so this returns null, and the
                // double-click event can likewise pass null.
                return (string)_firmListBox.SelectedItem;
            }
        }

        private void _firmListBox_DoubleClick(object sender, EventArgs e)
        {
            if (FirmDoubleClickEvent != null)
            {
                FirmDoubleClickEvent((string)_firmListBox.SelectedItem);
            }
        }

    }
}
