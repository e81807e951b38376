/*
 * Hosts one FieldSelectionControl that fills this control and passes field choices between it and
 * a FieldPickerModel. The constructor builds and activates the child, and SetModel stores the
 * model and passes the type, Excel version and field limit down to it. WizardActivated loads the
 * model's fields into the child, and each StateUpdate rebuilds the model's field list from the
 * child's selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Talrotro.Util.Api.DataTypes;
using Talrotro.OfficeTools.DataModel;
using Talrotro.OfficeTools.TSFieldsSearchTool;

namespace Talrotro.OfficeTools.TSAPIWizard
{
    public partial class FieldPicker : UserControl
    {
        private IField[] _fieldList = new IField[0];
        private FieldPickerModel _model;
        private FieldSelectionControl _fieldSelectionControl;
        /// <summary>
        /// Key list passed to the child on every load and reset; it holds only the entry Any, added
        /// in the constructor.
        /// </summary>
        private SortedList _yellowKeys;

        public FieldPicker()
        {
            InitializeComponent();
            _yellowKeys = new SortedList();
            _yellowKeys.Add("Any", "Any");
            InitializeAndActivateControl();
        }
        public void WizardActivated()
        {
            GetBusinessModel();
        }
        public void InitializeAndActivateControl()
        {
            this.CreatePageControl();
            _fieldSelectionControl.ViewActivated();
        }
        private void CreatePageControl()
        {
            // The null guard means repeated calls reuse the existing child, so the handler is
            // attached and the control is added only once.
            if (_fieldSelectionControl == null)
            {
                _fieldSelectionControl = new FieldSelectionControl();
                _fieldSelectionControl.StateUpdate += _fieldSelectionControl_StateUpdate;
                _fieldSelectionControl.Dock = DockStyle.Fill;
                this.Controls.Add(_fieldSelectionControl);
            }
        }
        public void _fieldSelectionControl_StateUpdate(object sender, EventArgs e)
        {
            // The model's list is rebuilt from scratch, and the Contains check drops duplicates;
            // for example, a selection of A, B, A leaves A, B.
            _model.ClearFieldList();
            foreach (IField field in _fieldSelectionControl.SelectedFields)
            {
                if (!_model.Fields.Contains(field))
                {
                    _model.Fields.Add(field);
                }
            }
        }
        private SortedList GetContentFilter()
        {
            SortedList contentFilter = new SortedList();
            string sKey = "RealTime";
            contentFilter.Add(sKey, sKey);
            sKey = "Static";
            contentFilter.Add(sKey, sKey);
            return contentFilter;
        }

        public void SetModel(FieldPickerModel model, string tsType, string excelVersion, int maxFields)
        {
            _model = model;
            _fieldSelectionControl.SelectedTsType = tsType;
            _fieldSelectionControl.ExcelVersion = excelVersion;
            _fieldSelectionControl.MaxFields = maxFields;
        }
        private void GetBusinessModel()
        {
            // The child also receives the RealTime/Static content filter and the Any key list. If
            // the model or its field list is null, the array held before is sent instead, which
            // starts out empty.
            _fieldSelectionControl.NumberOfFieldTypesShown = 1;
            if (_model != null)
            {
                FieldList fieldList = _model.Fields;
                if (fieldList != null)
                {
                    _fieldList = fieldList.Fields;
                }
            }
            _fieldSelectionControl.GetBusinessModel(GetContentFilter(), _yellowKeys, _fieldList);
        }
        public void ResetUI()
        {
            _fieldSelectionControl.ResetUI(GetContentFilter(), _yellowKeys);
        }
    }
}
