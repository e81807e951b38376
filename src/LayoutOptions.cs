using System;
using System.Data;
using System.Windows.Forms;

using Talrotro.Util;
using Talrotro.Util.Report;
using Talrotro.OfficeTools.Controls;
using Talrotro.OfficeTools.DataWizard;

namespace Talrotro.OfficeTools.TSAPIWizard
{
    public partial class LayoutOptions : UserControl
    {
        public delegate void RendererHandler(IReportRenderer renderer);
        /**
         * Event fired when a new renderer is available for previewing
         */
        public event RendererHandler RendererEvent;

        private LayoutOptionsModel _model;
        /// <summary>
        /// Kept in fields so SetModel detaches the same handlers it attached.
        /// </summary>
        private readonly LayoutOptionsModel.ChangedHandler modelChangedHandler;
        private readonly WizardControls.RangePicker.ValueChangedHandler rangePickerValueChangeHandler;

        /**
         *<summary>Constructor.</summary>
         */
        public LayoutOptions()
        {
            InitializeComponent();
            modelChangedHandler = new LayoutOptionsModel.ChangedHandler(ModelChanged);
            rangePickerValueChangeHandler = new WizardControls.RangePicker.ValueChangedHandler(_originRangePicker_ValueChanged);
        }

        /**
         * <summary>Method to set the Business Model and associate it to the view.</summary>
         * <param name="model">the model to make current</param>
         */
        public void SetModel(LayoutOptionsModel model)
        {
            // Detaching from the previous model first keeps exactly one subscription of each
            // handler. Otherwise an old model would still refresh this preview and the range
            // picker would raise duplicate updates.
            if (_model != null)
            {
                _model.ModelChanged -= modelChangedHandler;
                _originRangePicker.ValueChanged -= rangePickerValueChangeHandler;
            }
            _model = model;
            _model.ModelChanged += modelChangedHandler;
            _originRangePicker.ValueChanged += rangePickerValueChangeHandler;

            //populate fields
            this.GetBusinessModel();
            //send new renderer, created in GetBusinessModel
            GeneratePreview();
        }

        /**
         *<summary>Initializes the Range Controller for the parent view and update them according to
         * the model</summary>
         */
        public void InitializeController(RangeController controller, string viewName)
        {
            WizardControls.IRangePickerSelector selector =
                new DataWizardRangeSelector(controller, viewName);

            _originRangePicker.Init(selector, this, _originGroupPanel, errorProvider);
        }

        /**
         *<summary>Updates the model with the values from the UI</summary>
         */
        void _originRangePicker_ValueChanged(object sender, EventArgs e)
        {
            // Text that cannot be parsed as an address leaves ExistingAddress at its last valid
            // value. Only ArgumentException and FormatException are swallowed here.
            try
            {
                ExcelAddress address = new ExcelAddress(_originRangePicker.Range, false);
                _model.ExistingAddress = address;
            }
            catch (ArgumentException)
            {
                //do not update model if exception was thrown
            }
            catch (System.FormatException)
            {
                //do not update model if exception was thrown
            }
        }

        /**
         * <summary>Delegate method for model's ModelChanged event</summary>
         */
        private void ModelChanged()
        {
            //re-generate preview
            GeneratePreview();
        }

        /**
         * <summary>Generates the preview</summary>
         */
        private void GeneratePreview()
        {
            // With no RendererEvent subscriber nothing is rebuilt, and the grid keeps its previous
            // contents.
            if (RendererEvent != null)
            {
                // Redraw stays off while the grid is rebound and its headers and cell attributes
                // change. It is turned back on before Update repaints.
                WindowMessage.RedrawMode(_dataGridView.Handle, false);
                DataTable dataTable = new DataTable();

                //origin is used by preview grid (controls where fixed headers are relative to), and
                // by the renderer (controls where the data table is placed)
                ExcelAddress origin = new ExcelAddress(_model.ExistingAddress.Book,
                    _model.ExistingAddress.Sheet, "A", "1", string.Empty, string.Empty);
                Offset offset;
                // On a new worksheet the table starts at A1 with no offset, but book and sheet
                // still come from ExistingAddress. Otherwise the grid is anchored at the chosen
                // cell, and the offset is measured between A1 and that cell.
                if (_model.UseNewWorksheet)
                {
                    _dataGridView.Origin = origin;
                    offset = new Offset(0, 0);
                }
                else
                {
                    _dataGridView.Origin = _model.ExistingAddress;
                    offset = origin.GetOffsetFrom(_model.ExistingAddress);
                }

                ReportRendererDataTable baseRenderer = new ReportRendererDataTable(dataTable, null);
                IReportRenderer renderer = new ReportRendererOffset(offset, baseRenderer);
                // Listeners receive the renderer before dataTable is bound to the grid.
                if (RendererEvent != null) RendererEvent(renderer);

                _dataGridView.DataSource = null;
                _dataGridView.DataSource = dataTable;
                baseRenderer.MinSize(20, 20);

                //update column and row headers with renderer and force redraw
                _dataGridView.SetHeaders();
                //update cell attributes including merging
                _dataGridView.SetCellAttributes();
                //Turn redraw back on
                WindowMessage.RedrawMode(_dataGridView.Handle, true);
                _dataGridView.Update();
            }
        }

        /**
         * <summary>Squirt the values in the Business Model down to the UI</summary>
         */
        private void GetBusinessModel()
        {
            // Setting Checked raises CheckedChanged, and so runs UpdateModel, only when the state
            // actually changes.
            _originRangePicker.Init(_model.ExistingAddress.ToString());
            if (_model.UseNewWorksheet)
            {
                _newWorksheetRadioBtn.Checked = true;
            }
            else
            {
                _existingWorksheetRadioBtn.Checked = true;
            }
        }

        private void _newWorksheetRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            UpdateModel();
        }

        private void _existingWorksheetRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            UpdateModel();
        }

        private void UpdateModel()
        {
            // Both radio handlers end here, so a switch runs this twice. Each run reads the
            // current buttons, so the result is the same. If neither button is checked,
            // UseNewWorksheet is left unchanged.
            _originRangePicker.Enabled = _existingWorksheetRadioBtn.Checked;
            if (_newWorksheetRadioBtn.Checked)
            {
                _model.UseNewWorksheet = true;
            }
            else if (_existingWorksheetRadioBtn.Checked)
            {
                _model.UseNewWorksheet = false;
            }

            //Use new worksheet always for multi-accounts
            if (_model.IsMultiAccount)
            {
                // Only the button is disabled; its Checked state and UseNewWorksheet stay as they
                // are.
                _existingWorksheetRadioBtn.Enabled = false;
            }
            else
            {
                _existingWorksheetRadioBtn.Enabled = true;
            }
        }
    }
}
