/*
 * Shows the strategies the user has chosen in a list view, the control's only state. Items arrive
 * through the three Populate overloads, and ContainsStrategy and Count answer queries about them.
 * RemoveSelectedStrategy is raised with an item's Name for each item taken out. The Remove button
 * raises it for the selected items, and ClearSelectedStrategyListView raises it for every item, so
 * the owner can update its own selection.
 */
using System;
using System.Windows.Forms;

namespace Talrotro.OfficeTools.TSAPIWizard
{
    public partial class SelectedStrategy : UserControl
    {
        public SelectedStrategy()
        {
            InitializeComponent();
        }

        private void SelectedStrategies_Load(object sender, EventArgs e)
        {
        }


        public bool ContainsStrategy(string selectedStrategy)
        {
            // The lookup is by item Name, the list view key, so only an item added with a matching
            // Name is found here.
            return _selectedStrategyView.Items.ContainsKey(selectedStrategy);
        }

        public void PopulateSelectedStrategiesListView(ListViewItem[] selectedStrategies)
        {
            for (int itemCount = 0; itemCount < selectedStrategies.Length; itemCount++)
                _selectedStrategyView.Items.Add(selectedStrategies[itemCount]);
        }

        public void PopulateSelectedStrategiesListView(ListViewItem selectedStrategies)
        {
            _selectedStrategyView.Items.Add(selectedStrategies);
        }

        public void PopulateSelectedStrategiesListView(string selectedStrategy)
        {
            _selectedStrategyView.Items.Add(selectedStrategy);
        }

        public int Count()
        {
            return _selectedStrategyView.Items.Count;
        }

        public void ClearSelectedStrategyListView()
        {
            foreach(ListViewItem item in _selectedStrategyView.Items)
            {
                RemoveSelectedStrategy(item.Name);
            }

            _selectedStrategyView.Items.Clear();
        }

        public delegate void RemoveSelectedStrategyHandler(string strategy);
        public event RemoveSelectedStrategyHandler RemoveSelectedStrategy;
        private void _removeStrategyBtn_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in _selectedStrategyView.SelectedItems)
            {
                // The owner is told before the item leaves the view.
                RemoveSelectedStrategy(item.Name);
                _selectedStrategyView.Items.Remove(item);
            }
        }
    }
}
