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
        public void ReplaceSelectedBookLabel(string selectedBooks)
        {
            _selectedBooklbl1.Text = selectedBooks;
        }
        public void ClearSelectedBookLabel()
        {
            // Clears to empty text rather than restoring the designer's "<Select Entity>"
            // placeholder.
            _selectedBooklbl1.Text = "";
        }
    }
}
