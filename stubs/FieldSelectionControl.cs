// Stand-in for the field search tool (Talrotro.OfficeTools.TSFieldsSearchTool.FieldSelectionControl): lists the fields of the service's catalogue, tsapi-data/fields.txt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Talrotro.OfficeTools.DataModel;
using Talrotro.Util;
using Talrotro.Util.Api.DataTypes;

namespace Talrotro.OfficeTools.TSFieldsSearchTool
{
    /// <summary>
    /// Lets the user search the service's field catalogue and choose an ordered list of fields.
    /// </summary>
    public class FieldSelectionControl : UserControl
    {
        private const string CatalogueUnavailableMessage = "Field catalogue unavailable.";

        private readonly TextBox _searchTextBox = new TextBox { Name = "_searchTextBox", Dock = DockStyle.Fill };
        private readonly ListBox _availableListBox = new ListBox { Name = "_availableListBox", Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended, IntegralHeight = false };
        private readonly ListBox _chosenListBox = new ListBox { Name = "_chosenListBox", Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended, IntegralHeight = false };
        private readonly Button _addButton = new Button { Name = "_addButton", Text = "Add >", Width = 92 };
        private readonly Button _removeButton = new Button { Name = "_removeButton", Text = "< Remove", Width = 92 };
        private readonly Button _removeAllButton = new Button { Name = "_removeAllButton", Text = "<< Remove All", Width = 92 };
        private readonly Label _messageLabel = new Label { Name = "_messageLabel", Dock = DockStyle.Fill, ForeColor = Color.DarkRed, TextAlign = ContentAlignment.MiddleLeft };

        /// <summary>The chosen fields, in the order chosen; parallel to the items of the chosen list.</summary>
        private readonly List<IField> _chosen = new List<IField>();

        /// <summary>The catalogue as last read; null until first loaded.</summary>
        private List<CatalogueField> _catalogue;

        /// <summary>The categories of the last content filter given; null shows all categories.</summary>
        private HashSet<string> _categories;

        /// <summary>The message shown when no other message applies (the catalogue's state).</summary>
        private string _baseMessage = string.Empty;

        private string _selectedTsType;

        /// <summary>Raised after every change of the choice made by the user.</summary>
        public event EventHandler StateUpdate;

        /// <summary>Creates the control and lays out its children.</summary>
        public FieldSelectionControl()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, Padding = new Padding(4, 40, 0, 0) };
            buttons.Controls.AddRange(new Control[] { _addButton, _removeButton, _removeAllButton });

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 4 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 104));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 20));
            layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 26));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 24));
            layout.Controls.Add(new Label { Text = "Search available fields:", Dock = DockStyle.Fill, TextAlign = ContentAlignment.BottomLeft }, 0, 0);
            layout.Controls.Add(new Label { Text = "Chosen fields:", Dock = DockStyle.Fill, TextAlign = ContentAlignment.BottomLeft }, 2, 0);
            layout.Controls.Add(_searchTextBox, 0, 1);
            layout.Controls.Add(_availableListBox, 0, 2);
            layout.Controls.Add(buttons, 1, 2);
            layout.Controls.Add(_chosenListBox, 2, 1);
            layout.SetRowSpan(_chosenListBox, 2);
            layout.Controls.Add(_messageLabel, 0, 3);
            layout.SetColumnSpan(_messageLabel, 3);
            Controls.Add(layout);
            Size = new Size(672, 432);

            _searchTextBox.TextChanged += (s, e) => RefreshAvailable();
            _addButton.Click += (s, e) => AddSelected();
            _removeButton.Click += (s, e) => RemoveSelected();
            _removeAllButton.Click += (s, e) => RemoveAll();
            _availableListBox.MouseDoubleClick += (s, e) => { if (_availableListBox.IndexFromPoint(e.Location) >= 0) AddSelected(); };
            _chosenListBox.MouseDoubleClick += (s, e) => { if (_chosenListBox.IndexFromPoint(e.Location) >= 0) RemoveSelected(); };
        }

        /// <summary>The current choice in the order chosen (a copy).</summary>
        public IField[] SelectedFields => _chosen.ToArray();

        /// <summary>The trading-system type whose fields are offered; null, empty or "NoTSType" offers all fields.</summary>
        public string SelectedTsType
        {
            get => _selectedTsType;
            set { _selectedTsType = value; RefreshAvailable(); }
        }

        /// <summary>The Excel version of the host (kept for the caller; not used by the stand-in).</summary>
        public string ExcelVersion { get; set; }

        /// <summary>The largest number of fields the user may choose.</summary>
        public int MaxFields { get; set; } = 25;

        /// <summary>The number of field types shown (kept for the caller; not used by the stand-in).</summary>
        public int NumberOfFieldTypesShown { get; set; }

        /// <summary>Loads the catalogue and fills the available list.</summary>
        public void ViewActivated()
        {
            LoadCatalogue();
            RefreshAvailable();
        }

        /// <summary>Shows <paramref name="fields"/> as the current choice and refreshes the available list for the filters.</summary>
        public void GetBusinessModel(SortedList contentFilter, SortedList yellowKeys, IField[] fields)
        {
            _chosen.Clear();
            _chosen.AddRange((fields ?? new IField[0]).Where(f => f != null));
            _chosenListBox.Items.Clear();
            _chosenListBox.Items.AddRange(_chosen.Select(f => (object)f.Mnemonic).ToArray());
            ApplyFilters(contentFilter);
        }

        /// <summary>Clears the search box and refreshes the available list for the filters; keeps the choice.</summary>
        public void ResetUI(SortedList contentFilter, SortedList yellowKeys)
        {
            _searchTextBox.Text = string.Empty;
            ApplyFilters(contentFilter);
        }

        /// <summary>Takes the categories of <paramref name="contentFilter"/> (null keeps the last ones) and refreshes the available list.</summary>
        private void ApplyFilters(SortedList contentFilter)
        {
            if (contentFilter != null)
                _categories = new HashSet<string>(contentFilter.Keys.Cast<object>().Select(k => Convert.ToString(k)), StringComparer.OrdinalIgnoreCase);
            if (_catalogue == null)
                LoadCatalogue();
            _messageLabel.Text = _baseMessage;
            RefreshAvailable();
        }

        /// <summary>Reads the catalogue file; a missing or unreadable file gives an empty catalogue and a message.</summary>
        private void LoadCatalogue()
        {
            _catalogue = new List<CatalogueField>();
            try
            {
                string path = Path.Combine(TsapiDataFolder.Path, "fields.txt");
                if (File.Exists(path))
                    _catalogue.AddRange(File.ReadAllLines(path).Select(CatalogueField.Parse).Where(f => f != null));
                _baseMessage = File.Exists(path) ? string.Empty : CatalogueUnavailableMessage;
            }
            catch (Exception)
            {
                _catalogue.Clear();
                _baseMessage = CatalogueUnavailableMessage;
            }
            _messageLabel.Text = _baseMessage;
        }

        /// <summary>Refills the available list from the catalogue, the categories, the trading-system type and the search text.</summary>
        private void RefreshAvailable()
        {
            if (_catalogue == null)
                return;
            string search = _searchTextBox.Text.Trim();
            var shown = _catalogue.Where(f => (_categories == null || _categories.Contains(f.Category)) && f.AppliesTo(_selectedTsType)
                && (search.Length == 0 || f.Mnemonic.IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0
                    || f.Description.IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0));
            _availableListBox.BeginUpdate();
            _availableListBox.Items.Clear();
            _availableListBox.Items.AddRange(shown.Cast<object>().ToArray());
            _availableListBox.EndUpdate();
        }

        /// <summary>Adds the selected available fields not already chosen, up to <see cref="MaxFields"/>.</summary>
        private void AddSelected()
        {
            bool changed = false, refused = false;
            foreach (CatalogueField field in _availableListBox.SelectedItems.Cast<CatalogueField>().ToList())
            {
                if (_chosen.Any(f => string.Equals(f.Mnemonic, field.Mnemonic, StringComparison.Ordinal)))
                    continue;
                if (_chosen.Count >= MaxFields)
                {
                    refused = true;
                    break;
                }
                _chosen.Add(new MnemonicOnlyField(field.Mnemonic));
                _chosenListBox.Items.Add(field.Mnemonic);
                changed = true;
            }
            if (refused)
                _messageLabel.Text = $"At most {MaxFields} fields can be chosen.";
            else if (changed)
                _messageLabel.Text = _baseMessage;
            if (changed)
                OnStateUpdate();
        }

        /// <summary>Removes the selected chosen fields.</summary>
        private void RemoveSelected()
        {
            var indices = _chosenListBox.SelectedIndices.Cast<int>().OrderByDescending(i => i).ToList();
            foreach (int index in indices)
            {
                _chosen.RemoveAt(index);
                _chosenListBox.Items.RemoveAt(index);
            }
            if (indices.Count > 0)
                OnChoiceChanged();
        }

        /// <summary>Removes all chosen fields.</summary>
        private void RemoveAll()
        {
            if (_chosen.Count == 0)
                return;
            _chosen.Clear();
            _chosenListBox.Items.Clear();
            OnChoiceChanged();
        }

        /// <summary>Clears a limit message and raises <see cref="StateUpdate"/> after a successful change.</summary>
        private void OnChoiceChanged()
        {
            _messageLabel.Text = _baseMessage;
            OnStateUpdate();
        }

        private void OnStateUpdate() => StateUpdate?.Invoke(this, EventArgs.Empty);

        /// <summary>One line of the catalogue: MNEMONIC|Description|Category|TsTypes.</summary>
        private sealed class CatalogueField
        {
            public string Mnemonic, Description, Category;
            public string[] TsTypes;

            /// <summary>Parses a catalogue line; null for comments, blank or malformed lines.</summary>
            public static CatalogueField Parse(string line)
            {
                if (string.IsNullOrWhiteSpace(line) || line.TrimStart().StartsWith("#", StringComparison.Ordinal))
                    return null;
                string[] parts = line.Split('|').Select(p => p.Trim()).ToArray();
                if (parts[0].Length == 0)
                    return null;
                return new CatalogueField
                {
                    Mnemonic = parts[0],
                    Description = parts.Length > 1 ? parts[1] : string.Empty,
                    Category = parts.Length > 2 ? parts[2] : string.Empty,
                    TsTypes = parts.Length > 3 ? parts[3].Split(',').Select(t => t.Trim()).Where(t => t.Length > 0).ToArray() : new string[0],
                };
            }

            /// <summary>Whether the field applies to the trading-system type (empty TsTypes: all types).</summary>
            public bool AppliesTo(string tsType) =>
                string.IsNullOrEmpty(tsType) || string.Equals(tsType, "NoTSType", StringComparison.OrdinalIgnoreCase)
                || TsTypes.Length == 0 || TsTypes.Contains(tsType, StringComparer.OrdinalIgnoreCase);

            public override string ToString() => $"{Mnemonic} - {Description}";
        }
    }
}
