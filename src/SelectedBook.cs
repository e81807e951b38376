/*
 * Shows a fixed caption above a name label, whose text callers replace with the chosen entity or
 * clear to an empty string.
 */
using System.Windows.Forms;

using Talrotro.Util;
using Talrotro.OfficeTools.Controls;
namespace Talrotro.OfficeTools.TSAPIWizard
{
    public partial class SelectedBook : UserControl
    {
        public SelectedBook()
        {
            InitializeComponent();
        }
        public void ReplaceSelectedBookLabel(string selectedBook)
        {
            _selectedBookNameLbl.Text = selectedBook;
        }
        public void ClearSelectedBookLabel()
        {
            _selectedBookNameLbl.Text = "";
        }
    }
}
