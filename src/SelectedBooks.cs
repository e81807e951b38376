/*
 * Keeps a list view of chosen entries and tells the owner through RemoveSelectedBook, passing each
 * item's Name, whenever entries are removed by a button or by a clearing call. Owners add items
 * through the Populate overloads and can query membership and count.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Talrotro.Util;
using Talrotro.OfficeTools.Controls;

namespace Talrotro.OfficeTools.TSAPIWizard
{
    public partial class SelectedBooks : UserControl
    {
        public SelectedBooks()
        {
            InitializeComponent();
        }

        public delegate void RemoveSelectedBookHandler(string book);
        public event RemoveSelectedBookHandler RemoveSelectedBook;

        private void SelectedBooks_Load(object sender, EventArgs e)
        {

        }

        public bool ContainsBook(string selectedBook)
        {
            // ContainsKey matches an item's Name, not its displayed Text; the string overload of
            // PopulateSelectedBooksListView sets only Text.
            return _selectedBooksView.Items.ContainsKey(selectedBook);
        }

        public void PopulateSelectedBooksListView(ListViewItem[] selectedBooks)
        {
            for (int i = 0; i < selectedBooks.Length; i++)
            {
                _selectedBooksView.Items.Add(selectedBooks[i]);
            }
        }

        public void PopulateSelectedBooksListView(ListViewItem selectedBooks)
        {
            _selectedBooksView.Items.Add(selectedBooks);
        }

        public void PopulateSelectedBooksListView(string selectedBook)
        {
            _selectedBooksView.Items.Add(selectedBook);
        }

        public int Count()
        {
            return _selectedBooksView.Items.Count;
        }

        public void ClearSelectedBooksListView(bool clearModel)
        {
            // RemoveSelectedBook is raised without a null check here and in both button handlers,
            // so a handler must be attached before these paths run; with clearModel false the view
            // is emptied without any notice.
            if (clearModel)
            {
                foreach (ListViewItem item in _selectedBooksView.Items)
                {
                    RemoveSelectedBook(item.Name);
                }
            }
            _selectedBooksView.Items.Clear();
        }

        private void _removeBookBtn_Click(object sender, EventArgs e)
        {
            // The Name of each selected item is reported before the item leaves the view.
            foreach (ListViewItem item in _selectedBooksView.SelectedItems)
            {
                RemoveSelectedBook(item.Name);
                _selectedBooksView.Items.Remove(item);
            }
        }

        private void _removeAllBooksBtn_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in _selectedBooksView.Items)
            {
                RemoveSelectedBook(item.Name);
            }
            _selectedBooksView.Items.Clear();
        }

        public void ReplaceSelectedBookLbl(string label)
        {
            _selectedBookLbl.Text = label;
        }
    }
}
