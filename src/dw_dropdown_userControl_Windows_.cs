using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Talrotro.OfficeTools.TSAPIWizard
{
    /// <summary>
    /// Read-only description of a firm; fields are set once in the constructor and Selected
    /// defaults to false.
    /// </summary>
    public class Firm
    {
        string firmName;
        string priceNumber;
        string tsType;
        List<string> entityTypes;
        bool selected;

        public Firm(string fn, string pn,string tt, List<string> et, bool s = false)
        {
            firmName = fn;
            priceNumber = pn;
            tsType = tt;
            entityTypes = et;
            selected = s;
        }

        public string FirmName { get { return firmName; } }
        public string PriceNumber { get { return priceNumber; } }
        public string TSType { get { return tsType; } }
        /// <summary>
        /// Returns the caller's own list, so outside changes show through.
        /// </summary>
        public List<string> EntityTypes { get { return entityTypes; } }
        public bool Selected { get { return selected; } }
    }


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
            // Matches on item Name (the key), not Text; an item added from a plain string has no
            // key and is never found here.
            return _selectedStrategyView.Items.ContainsKey(selectedStrategy);
        }

        /// <summary>
        /// Adds in array order; an item already owned by another ListView makes Add throw.
        /// </summary>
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
            // Each item's Name is reported to the host before the whole list is cleared; items
            // added by text alone have an empty Name, so the host receives an empty string for
            // them.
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
            // Items are removed from the same SelectedItems collection being enumerated, so a
            // multi-item selection can fail mid-loop; only a single selection is handled cleanly.
            foreach (ListViewItem item in _selectedStrategyView.SelectedItems)
            {
                // The host is told before the item leaves the list, so a handler still sees it;
                // with no subscriber this call throws NullReferenceException.
                RemoveSelectedStrategy(item.Name);
                _selectedStrategyView.Items.Remove(item);
            }
        }
    }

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
            // Looks up by Name key only, the same as ContainsStrategy.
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
            // Reports every entry to the host before clearing, in list order.
            foreach (ListViewItem item in _selectedPrimeBrokerView.Items)
            {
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
                // The host is notified before removal, and a missing subscriber throws here as
                // well.
                RemoveSelectedPrimeBroker(item.Name);
                _selectedPrimeBrokerView.Items.Remove(item);
            }
        }
    }

}
