// Stand-in for the maker's controls: Talrotro.OfficeTools.Controls.SectionPanel and WizardControls'
// RangePicker, IRangePickerSelector and WizardErrorProvider. Written from the wizard's designer files and calls.
using System;
using System.Drawing;
using System.Windows.Forms;
using Talrotro.Util;

namespace Talrotro.OfficeTools.Controls
{
    /// <summary>A panel that shows its Section title above a rule.</summary>
    public class SectionPanel : Panel
    {
        private string section = "";

        public string Section
        {
            get { return section; }
            set { section = value ?? ""; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var size = TextRenderer.MeasureText(section, Font);
            TextRenderer.DrawText(e.Graphics, section, new Font(Font, FontStyle.Bold), new Point(0, 0), ForeColor);
            e.Graphics.DrawLine(SystemPens.ControlDark, size.Width + 6, size.Height / 2, Width - 1, size.Height / 2);
        }
    }
}

namespace WizardControls
{
    /// <summary>Gives a range picker the range selected in the workbook.</summary>
    public interface IRangePickerSelector
    {
        string GetSelectedRange();
    }

    /// <summary>The error provider of the wizard's pages.</summary>
    public class WizardErrorProvider : ErrorProvider
    {
    }

    /// <summary>
    /// A box for a cell address, with a button that takes the workbook's selected range. Every change
    /// of the text raises ValueChanged; text that isn't an address is marked by the error provider.
    /// </summary>
    public class RangePicker : UserControl
    {
        public delegate void ValueChangedHandler(object sender, EventArgs e);

        public event ValueChangedHandler ValueChanged;

        private readonly TextBox textBox = new TextBox { Name = "_rangeTextBox" };
        private readonly Button selectButton = new Button { Name = "_selectRangeButton", Text = "...", Width = 28, Dock = DockStyle.Right };
        private IRangePickerSelector selector;
        private ErrorProvider errorProvider;
        private bool initializing;

        public RangePicker()
        {
            Height = textBox.Height;
            textBox.Dock = DockStyle.Fill;
            Controls.Add(textBox);
            Controls.Add(selectButton);
            textBox.TextChanged += TextChangedHandler;
            selectButton.Click += (sender, e) => { var range = selector?.GetSelectedRange(); if (range != null) Range = range; };
        }

        /// <summary>The text of the address.</summary>
        public string Range
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        /// <summary>Whether the picker follows the workbook's selection.</summary>
        public bool Listen { get; set; }

        // Set by the designer: the picker can also stand as a grid cell's editing control.
        public DataGridView EditingControlDataGridView { get; set; }

        public object EditingControlFormattedValue { get { return Range; } set { Range = Convert.ToString(value); } }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged { get; set; }

        /// <summary>Joins the picker to the workbook's selection and to the page's error provider.</summary>
        public void Init(IRangePickerSelector selector, Control parent, Control panel, ErrorProvider errorProvider)
        {
            this.selector = selector;
            this.errorProvider = errorProvider;
        }

        /// <summary>Shows an address without raising ValueChanged.</summary>
        public void Init(string range)
        {
            initializing = true;
            Range = range;
            initializing = false;
        }

        private void TextChangedHandler(object sender, EventArgs e)
        {
            errorProvider?.SetError(this, ExcelAddress.TryParse(Range, out _) ? "" : "Not a valid cell address: " + Range);
            EditingControlValueChanged = true;
            if (!initializing)
                ValueChanged?.Invoke(this, e);
        }
    }
}
