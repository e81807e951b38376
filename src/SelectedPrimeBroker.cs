/*
 * Keeps the user's chosen prime brokers in a list view, which is this control's only state. The
 * owner fills it through the three Populate overloads and queries it with ContainsPrimeBroker and
 * Count. The RemoveSelectedPrimeBroker event reports each removal with the item's Name. It fires
 * both when the user removes selected items with the button and when the owner empties the list
 * with ClearSelectedPrimeBrokersListView, so subscribers can keep their own record in step.
 */
using System;
using System.Windows.Forms;

namespace Talrotro.OfficeTools.TSAPIWizard
{
    public partial class SelectedPrimeBroker : UserControl
    {
        public SelectedPrimeBroker()
        {
            InitializeComponent();
        }

        private void SelectedPrimeBroker_Load(object sender, EventArgs e)
        {
        }


        public bool ContainsPrimeBroker(string selectedPrimeBroker)
        {
            // ContainsKey compares against each item's Name, not its displayed Text.
            return _selectedPrimeBrokerView.Items.ContainsKey(selectedPrimeBroker);
        }

        public void PopulateSelectedPrimeBrokersListView(ListViewItem[] selectedPrimeBrokers)
        {
            for (int itemCount = 0; itemCount < selectedPrimeBrokers.Length; itemCount++)
                _selectedPrimeBrokerView.Items.Add(selectedPrimeBrokers[itemCount]);
        }

        public void PopulateSelectedPrimeBrokersListView(ListViewItem selectedPrimeBroker)
        {
            _selectedPrimeBrokerView.Items.Add(selectedPrimeBroker);
        }

        public void PopulateSelectedPrimeBrokersListView(string selectedPrimeBroker)
        {
            _selectedPrimeBrokerView.Items.Add(selectedPrimeBroker);
        }

        public int Count()
        {
            return _selectedPrimeBrokerView.Items.Count;
        }

        public void ClearSelectedPrimeBrokersListView()
        {
            foreach (ListViewItem item in _selectedPrimeBrokerView.Items)
            {
                // Subscribers hear of every item one by one before the whole list is cleared
                // below.
                RemoveSelectedPrimeBroker(item.Name);
            }

            _selectedPrimeBrokerView.Items.Clear();
        }

        public delegate void RemoveSelectedPrimeBrokerHandler(string primeBroker);
        public event RemoveSelectedPrimeBrokerHandler RemoveSelectedPrimeBroker;
        private void _removePrimeBrokerBtn_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in _selectedPrimeBrokerView.SelectedItems)
            {
                RemoveSelectedPrimeBroker(item.Name);
                _selectedPrimeBrokerView.Items.Remove(item);
            }
        }
    }
}
