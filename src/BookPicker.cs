/*
 * A user control that combines a book selector with two views of the chosen books: a multi-book
 * list and a single-book label. The selector's events are wired in the constructor to handlers
 * that change the BookPickerModel given through SetModel and show one view while hiding the other.
 * Call SetModel before any selector event arrives, because most handlers use the model without a
 * null check. WizardActivated rebuilds the views from the controller's own BookPickerModel, so
 * InitializeController must also have been called first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Talrotro.OfficeTools.DataModel;
using Talrotro.Util.Api.DataTypes;
using System.Drawing;
using EntityType = talrotro.dataservices.tsapi.EntityType;

namespace Talrotro.OfficeTools.TSAPIWizard
{
    public class BookPicker : UserControl
    {
        /// <summary>
        /// Set only by InitializeController. GetBusinessModel reads it without a null check, while
        /// TsTypeAdded checks it first.
        /// </summary>
        private TSAPIWizardUipController Controller;
        private System.ComponentModel.IContainer components;
        private BookSelector _bookSelector;
        private SelectedBooks _selectedBooks;
        private SelectedBook _selectedBook;

        public void InitializeController(TSAPIWizardUipController controller)
        {
            this.Controller = controller;
        }

        /// <summary>
        /// Both book views start hidden; choosing a book type or adding books shows one of them.
        /// </summary>
        public BookPicker()
        {
            InitializeComponent();
            _bookSelector.Dock = DockStyle.Fill;
            _bookSelector.AddSelectedFirm += AddSelectedFirm;
            _bookSelector.AddSelectedTsType += AddSelectedTsType;
            _bookSelector.AddSelectedBooks += AddSelectedBooksFromBookSelector;
            _bookSelector.ReplaceSelectedBook += ReplaceSelectedBookFromBookSelector;
            _bookSelector.ReplaceSelectedBookLbl += ReplaceSelectedBookLbl;
            _bookSelector.ClearBooks += ClearBooks;
            _bookSelector.AddSelectedBookType += AddSelectedBookTypeFromBookSelector;
            _bookSelector.TsTypeAdded += TsTypeAdded;

            _selectedBooks.RemoveSelectedBook += RemoveSelectedBookFromBookSelector;
            Controls.Add(_bookSelector);
            _selectedBook.Hide();
            _selectedBooks.Hide();
        }

        /// <summary>
        /// Applies the reported type only when the controller and model are both set and the
        /// pricing number equals the model's selected firm; otherwise it is dropped. The model
        /// raises SelectedTsTypeUpdated on the assignment.
        /// </summary>
        private void TsTypeAdded( string pricingNum, string tsType )
        {
            if(Controller != null && _model != null)
            {
                if (_model.SelectedFirm == pricingNum)
                    _model.SelectedTsType = tsType;
            }
        }

        public void WizardActivated()
        {
            GetBusinessModel();
        }


        /// <summary>
        /// Does nothing unless the controller has a selected firm. It copies the firm and book type
        /// into the selector, then redraws the chosen books from Controller.BookPickerModel rather
        /// than from _model.
        /// </summary>
        private void GetBusinessModel()
        {
            if (Controller.SelectedFirm != null)
            {

                _bookSelector.SelectedFirmLabel = Controller.SelectedFirm;
                if (Controller.SelectedBookType != null)
                {
                    _bookSelector.SelectedBookTypeComboBox = Controller.SelectedBookType;
                }
                if (Controller.BookPickerModel != null && Controller.BookPickerModel.Books != null)
                {
                    var books = Controller.BookPickerModel.Books;
                    _selectedBooks.ClearSelectedBooksListView(false);
                    // Only combo index 1 fills the multi-book list, one item per book, keyed by
                    // its name. Every other index shows the single-book label.
                    if (_bookSelector.SelectedBookTypeComboBoxIndex == 1)
                    {
                        ListViewItem newItem = null;
                        for (int i = 0; i < books.Books.Length; i++)
                        {
                            newItem = new ListViewItem(books.Books[i]);
                            if (newItem != null)
                            {
                                newItem.Name = books.Books[i];
                                _selectedBooks.PopulateSelectedBooksListView(newItem);
                                _selectedBook.Hide();
                                _selectedBooks.Show();
                            }
                        }
                    }
                    else
                    {
                        // With no books the label keeps its old text, but the single-book view is
                        // still shown.
                        if (books.Count() != 0)
                            _selectedBook.ReplaceSelectedBookLabel(books.Books[0]);
                        _selectedBooks.Hide();
                        _selectedBook.Show();
                    }
                }
            }
        }

        private void SelectedBooks_Load( object sender, EventArgs e )
        {

        }

        /**************************************************************************************************
         * Model operations
         *************************************************************************************************/

        private BookPickerModel _model;
        /// <summary>
        /// Must run before the selector raises events; AddSelectedFirm, AddSelectedTsType and the
        /// book handlers dereference _model directly.
        /// </summary>
        public void SetModel( BookPickerModel model )
        {
            _model = model;
        }

        void AddSelectedFirm(string selectedFirm)
        {
            _model.SelectedFirm = selectedFirm;
        }
        void AddSelectedTsType(string tsType)
        {
            _model.SelectedTsType = tsType;
        }

        /// <summary>
        /// Switching to a different entity type always clears the chosen books, because books of
        /// one type do not apply to another. Choosing the same single-book type again keeps its book;
        /// choosing Trader/Account or Trader again empties the chosen books.
        /// </summary>
        void AddSelectedBookTypeFromBookSelector(String selectedBookType)
        {
            // When the type changes, the multi-book list is reset and the model's books are
            // emptied before the new type is stored. When the same type is chosen again, the type
            // is stored again and the model is cleared only if it already has no books.
            switch (selectedBookType)
            {
                // "Trader/Account" and "Trader" both map to EntityType.TRADER, so switching
                // between these two labels counts as choosing the same type. They re-show the
                // multi-book list, while the other types re-show the single-book label.
                case "Trader/Account":
                    if (_model.SelectedBookType != EntityType.TRADER)
                    {
                        ResetSelectedBooks(true);
                        _model.SelectedBookType = EntityType.TRADER;
                    }
                    else
                    {
                        _model.SelectedBookType = EntityType.TRADER;
                        // For example, choosing Trader again with three books gives
                        // ResetSelectedBooks(false). The list view is emptied, but this method
                        // does not clear the model's books itself.
                        if (_model.Books.Books.Length == 0)
                            ResetSelectedBooks(true);
                        else
                            ResetSelectedBooks(false);
                    }
                    break;
                case "Department":
                    if (_model.SelectedBookType != EntityType.DEPARTMENT)
                    {
                        ResetSelectedBooks(true);
                        _model.SelectedBookType = EntityType.DEPARTMENT;
                    }
                    else
                    {
                        _model.SelectedBookType = EntityType.DEPARTMENT;
                        if (_model.Books.Books.Length == 0)
                            ResetSelectedBook(true);
                        else
                            ResetSelectedBook(false);
                    }
                    break;
                case "FirmwideMacro":
                    if (_model.SelectedBookType != EntityType.FIRMWIDE_MACRO)
                    {
                        ResetSelectedBooks(true);
                        _model.SelectedBookType = EntityType.FIRMWIDE_MACRO;
                    }
                    else
                    {
                        _model.SelectedBookType = EntityType.FIRMWIDE_MACRO;
                        if (_model.Books.Books.Length == 0)
                            ResetSelectedBook(true);
                        else
                            ResetSelectedBook(false);
                    }
                    break;
                case "UserDefinedMacro":
                    if (_model.SelectedBookType != EntityType.USER_DEFINED_MACRO)
                    {
                        ResetSelectedBooks(true);
                        _model.SelectedBookType = EntityType.USER_DEFINED_MACRO;
                    }
                    else
                    {
                        _model.SelectedBookType = EntityType.USER_DEFINED_MACRO;
                        if (_model.Books.Books.Length == 0)
                            ResetSelectedBook(true);
                        else
                            ResetSelectedBook(false);
                    }
                    
                    break;
                case "Group":
                    if (_model.SelectedBookType != EntityType.GROUP)
                    {
                        ResetSelectedBooks(true);
                        _model.SelectedBookType = EntityType.GROUP;
                    }
                    else
                    {
                        _model.SelectedBookType = EntityType.GROUP;
                        if (_model.Books.Books.Length == 0)
                            ResetSelectedBook(true);
                        else
                            ResetSelectedBook(false);
                    }
                    break;
                case "Account":
                    if (_model.SelectedBookType != EntityType.ACCOUNT)
                    {
                        ResetSelectedBooks(true);
                        _model.SelectedBookType = EntityType.ACCOUNT;
                    }
                    else
                    {
                        _model.SelectedBookType = EntityType.ACCOUNT;
                        if (_model.Books.Books.Length == 0)
                            ResetSelectedBook(true);
                        else
                            ResetSelectedBook(false);
                    }
                    break;
                case "PrimeBroker":
                    if (_model.SelectedBookType != EntityType.PRIME_BROKER)
                    {
                        ResetSelectedBooks(true);
                        _model.SelectedBookType = EntityType.PRIME_BROKER;
                    }
                    else
                    {
                        _model.SelectedBookType = EntityType.PRIME_BROKER;
                        if (_model.Books.Books.Length == 0)
                            ResetSelectedBook(true);
                        else
                            ResetSelectedBook(false);
                    }
                    break;
                case "Strategy":
                    if (_model.SelectedBookType != EntityType.STRATEGY)
                    {
                        ResetSelectedBooks(true);
                        _model.SelectedBookType = EntityType.STRATEGY;
                    }
                    else
                    {
                        _model.SelectedBookType = EntityType.STRATEGY;
                        if (_model.Books.Books.Length == 0)
                            ResetSelectedBook(true);
                        else
                            ResetSelectedBook(false);
                    }
                    break;
                case "Trader":
                    if (_model.SelectedBookType != EntityType.TRADER)
                    {
                        ResetSelectedBooks(true);
                        _model.SelectedBookType = EntityType.TRADER;
                    }
                    else
                    {
                        _model.SelectedBookType = EntityType.TRADER;
                        if (_model.Books.Books.Length == 0)
                            ResetSelectedBooks(true);
                        else
                            ResetSelectedBooks(false);
                    }
                    break;
                // The placeholder entry reassigns the current type and leaves the books and both
                // views untouched.
                case "<Select Entity Type>":
                        _model.SelectedBookType = _model.SelectedBookType;
                    break;
                // An unrecognised string hides both views, blanks the label, empties the list view
                // and clears the model's books.
                default:
                    ResetBooks();
                    break;
            }
        }

        /// <summary>
        /// Shows the multi-book list and empties it each time; emptying the list removes each of
        /// its books from the model too, so the list view and the model stay in step.
        /// </summary>
        void ResetSelectedBooks(bool clearModel)
        {
            _selectedBooks.Show();
            _selectedBook.Hide();
            _selectedBooks.ClearSelectedBooksListView(true);
            if (clearModel)
            {
                // Clearing the BookList raises its Changed event.
                _model.Books.Clear();
            }
        }

        /// <summary>
        /// With clearModel false, both the label text and the model's books are kept; only
        /// visibility changes.
        /// </summary>
        void ResetSelectedBook(bool clearModel)
        {
            _selectedBooks.Hide();
            _selectedBook.Show();
            if (clearModel)
            {
                _selectedBook.ClearSelectedBookLabel();
                _model.Books.Clear();
            }
        }

        void ResetBooks()
        {
            _selectedBooks.Hide();
            _selectedBook.Hide();
            _selectedBook.ClearSelectedBookLabel();
            _selectedBooks.ClearSelectedBooksListView(true);
            _model.Books.Clear();
        }

        /// <summary>
        /// Cap on how many books the multi-book selection may hold.
        /// </summary>
        private readonly int MaxBookAllowed = 10;

        /// <summary>
        /// Names already in the model are skipped, which also skips repeats within one batch. Each
        /// new name is added while the count is under 10, and selection is disabled once the count
        /// reaches 10. For example, with 9 books, adding [X,Y] adds X to reach 10 and disables
        /// selection; Y is then refused.
        /// </summary>
        void AddSelectedBooksFromBookSelector(String[] selectedBooks)
        {
            ListViewItem newItem = null;
            for (int j = 0; j < selectedBooks.Length; j++)
            {
                if (!_model.Books.Contains(selectedBooks[j]))
                {
                    if (_model.Books.Count() < MaxBookAllowed)
                    {
                        newItem = new ListViewItem(selectedBooks[j]);
                        if (newItem != null)
                        {
                            newItem.Name = selectedBooks[j];
                            _model.Books.Add(newItem.Name);
                            _selectedBooks.PopulateSelectedBooksListView(newItem);
                        }
                        _selectedBook.Hide();
                        _selectedBooks.Show();
                    }
                    // This check sits inside the not-already-present branch, so a batch made only
                    // of names already held never reaches it.
                    if (_model.Books.Count() == MaxBookAllowed)
                    {
                        _bookSelector.BookSelectionEnabled(false);
                    }
                }
            }
        }

        /// <summary>
        /// Clearing before adding leaves the model with exactly one book, and raises Changed twice.
        /// </summary>
        void ReplaceSelectedBookFromBookSelector(String selectedBook)
        {
            _model.Books.Clear();
            _selectedBook.ReplaceSelectedBookLabel(selectedBook);
            _model.Books.Add(selectedBook);
            _selectedBooks.Hide();
            _selectedBook.Show();
        }

        void ReplaceSelectedBookLbl(String label)
        {
            _selectedBooks.ReplaceSelectedBookLbl(label);
        }

        /// <summary>
        /// Only swaps visibility; the model and the list contents are left as they are.
        /// </summary>
        void ClearBooks()
        {
            _selectedBooks.Show();
            _selectedBook.Hide();
        }

        /// <summary>
        /// Wired to _selectedBooks' RemoveSelectedBook event. Removing a book takes the count below
        /// the cap, so selection is re-enabled; unknown names change nothing.
        /// </summary>
        void RemoveSelectedBookFromBookSelector(String selectedBook)
        {
            if (_model.Books.Contains(selectedBook))
            {
                _model.Books.Remove(selectedBook);
                _bookSelector.BookSelectionEnabled(true);
            }
        }

        private void _bookSelector_Load( object sender, EventArgs e )
        {

        }

        private void _bookSelector_Load()
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the three child controls at fixed positions. The constructor then docks the
        /// selector and hides both book views.
        /// </summary>
        private void InitializeComponent()
        {
            this._selectedBook = new SelectedBook();
            this._selectedBooks = new SelectedBooks();
            this._bookSelector = new BookSelector();
            this.SuspendLayout();
            // 
            // _selectedBook
            // 
            this._selectedBook.Location = new System.Drawing.Point(394, 87);
            this._selectedBook.Name = "_selectedBook";
            this._selectedBook.Size = new System.Drawing.Size(278, 73);
            this._selectedBook.TabIndex = 2;
            // 
            // _selectedBooks
            // 
            this._selectedBooks.Location = new System.Drawing.Point(389, 3);
            this._selectedBooks.Name = "_selectedBooks";
            this._selectedBooks.Size = new System.Drawing.Size(276, 419);
            this._selectedBooks.TabIndex = 3;
            this._selectedBooks.Load += new System.EventHandler(this.SelectedBooks_Load);
            // 
            // _bookSelector
            // 
            this._bookSelector.Cursor = System.Windows.Forms.Cursors.Default;
            this._bookSelector.Location = new System.Drawing.Point(36, 10);
            this._bookSelector.Name = "_bookSelector";
            this._bookSelector.Size = new System.Drawing.Size(347, 419);
            this._bookSelector.TabIndex = 1;
            this._bookSelector.Load += new System.EventHandler(this._bookSelector_Load);
            // 
            // BookPicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._selectedBook);
            this.Controls.Add(this._selectedBooks);
            this.Controls.Add(this._bookSelector);
            this.Name = "BookPicker";
            this.Size = new System.Drawing.Size(672, 432);
            this.ResumeLayout(false);
        }
    }
}
