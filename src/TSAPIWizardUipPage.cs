using System;
using System.Windows.Forms;

using Talrotro.OfficeTools.TSAPIWizard;
using Talrotro.OfficeTools.Wizard;


namespace Talrotro.OfficeTools.TSAPIWizard
{
    /// <summary>
    /// Wizard view for API for various trading systems wizard.
    /// </summary>
    public class TSAPIWizardUipPage : UipPage
    {
        /// <summary>
        /// Contructs the view.
        /// </summary>
        public TSAPIWizardUipPage() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates UipControl controller for a particular view.
        /// </summary>
        /// <param name="view">Named view to create a control controller for.</param>
        /// <returns>The control controller for the view.</returns>
        protected override IUipControl CreateUipContoller(string view)
        {
            // Each name here must match a view name in the navigation config; any other name
            // throws.
            switch (view)
            {
                case "TSAPITradingSystemSelector":
                    return new UipTradingSystemSelectorControl();
                case "TSAPIFirmSelector":
                    return new UipFirmSelectorControl();
                case "TSAPIBookPicker":
                    return new UipBookPickerControl();
                case "TSAPIFieldPicker":
                    return new UipFieldPickerControl();
                case "TSAPIDisplayOptions":
                    return new UipDisplayOptionsControl();
                case "TSAPILayoutOptions":
                    return new UipLayoutOptionsControl();
                default:
                    throw new System.NotImplementedException("Unknown TSAPI wizard view specified " + view);
            }
        }


        #region Private methods - View model rendering and components

        /// <summary>
        /// Permits wizard subclass to format information about pages 
        /// </summary>
        protected override string WizardCaptionFormatString
        {
            get { return Properties.Resources.TSAPIWizardWizardCaptionFormatString; }
        }

        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.BackColor = System.Drawing.Color.Transparent;
        }
        #endregion
    }

    /// <summary>
    /// Book Picker Ui controller.
    /// </summary>
    class UipBookPickerControl : IUipControl
    {
        private TSAPIWizardUipController _controller;
        private BookPicker _bookPickerControl;
        private BookPickerModel _bookPickerModel;

        /// <summary>
        /// Book picker caption.
        /// </summary>
        public string Caption
        {
            get { return Properties.Resources.BookPickerCaption; }
        }

        /// <summary>
        /// Creates user control.
        /// </summary>
        /// <returns>User control.</returns>
        public UserControl CreateControl()
        {
            _bookPickerControl = new BookPicker();
            return _bookPickerControl;
        }

        /// <summary>
        /// When the control is activated.
        /// </summary>
        /// <param name="controller">The controller.</param>
        public void Activate(Microsoft.ApplicationBlocks.UIProcess.ControllerBase controller)
        {
            // Only this controller type is supported; any other controller makes the cast throw.
            _controller = (TSAPIWizardUipController)controller;

            // Initialize the controls.
            _bookPickerControl.InitializeController(_controller);

            // Model could be updated without calling Activate.
            if (_bookPickerModel == null)
            {
                _bookPickerModel = _controller.BookPickerModel;
                _bookPickerControl.SetModel(_controller.BookPickerModel);
            }

            // Deactivate removes this handler; both must pair up, or the list will call
            // UpdateNavigation twice after each re-activation.
            _bookPickerModel.Books.Changed += OnSelectedBookListChanged;

            // Call WizardActivated at end.
            _bookPickerControl.WizardActivated();

            UpdateNavigation();
        }

        private void OnSelectedBookListChanged(object sender, EventArgs e)
        {
            UpdateNavigation();
        }

        /// <summary>
        /// When the control is deactivated.
        /// </summary>
        public void Deactivate()
        {
            _bookPickerModel.Books.Changed -= OnSelectedBookListChanged;
        }

        private void UpdateNavigation()
        {
            Guid taskId = _controller.State.TaskId;
            // Next stays disabled until at least one book has been chosen.
            _controller.Navigator.ViewManager.StoreProperty(taskId, "NextEnabled", !_bookPickerModel.Empty);
        }

    }

    /// <summary>
    /// Display Options Ui controller.
    /// </summary>
    class UipDisplayOptionsControl : IUipControl
    {
        private TSAPIWizardUipController _controller;
        private DisplayOptions _displayOptionsControl;
        private DisplayOptionsModel _displayOptionsModel;

        /// <summary>
        /// Display Options caption.
        /// </summary>
        public string Caption
        {
            get { return Properties.Resources.DisplayOptionsCaption; }
        }

        /// <summary>
        /// Creates user control.
        /// </summary>
        /// <returns>User control.</returns>
        public UserControl CreateControl()
        {
            _displayOptionsControl = new DisplayOptions();
            return _displayOptionsControl;
        }

        /// <summary>
        /// When the control is activated.
        /// </summary>
        /// <param name="controller">The controller.</param>
        public void Activate(Microsoft.ApplicationBlocks.UIProcess.ControllerBase controller)
        {
            _controller = (TSAPIWizardUipController)controller;

            // Initialize the controls.
            _displayOptionsControl.InitializeController(_controller);

            // Model could be updated without calling Activate.
            if (_displayOptionsModel == null)
            {
                _displayOptionsModel = _controller.DisplayOptionsModel;
                _displayOptionsControl.SetModel(_controller.DisplayOptionsModel, _controller.SelectedTsType);
            }

            // Call WizardActivated at end.
            _displayOptionsControl.WizardActivated();

            UpdateNavigation();
        }

        /// <summary>
        /// When the control is deactivated.
        /// </summary>
        public void Deactivate()
        {
        }

        private void UpdateNavigation()
        {
            Guid taskId = _controller.State.TaskId;
            // Display options always have valid defaults, so Next is always enabled here.
            _controller.Navigator.ViewManager.StoreProperty(taskId, "NextEnabled", true);
        }
    }
    /// <summary>
    /// Field Picker Ui controller.
    /// </summary>
    class UipFieldPickerControl : IUipControl
    {
        private TSAPIWizardUipController _controller;
        private FieldPicker _fieldPickerControl;
        private FieldPickerModel _fieldPickerModel;

        /// <summary>
        /// Field picker caption.
        /// </summary>
        public string Caption
        {
            get { return Properties.Resources.FieldPickerCaption; }
        }

        /// <summary>
        /// Creates user control.
        /// </summary>
        /// <returns>User control.</returns>
        public UserControl CreateControl()
        {
            _fieldPickerControl = new FieldPicker();
            return _fieldPickerControl;
        }

        /// <summary>
        /// When the control is activated.
        /// </summary>
        /// <param name="controller">The controller.</param>
        public void Activate(Microsoft.ApplicationBlocks.UIProcess.ControllerBase controller)
        {
            _controller = (TSAPIWizardUipController)controller;

            if (_fieldPickerModel == null)
            {
                _fieldPickerModel = _controller.FieldPickerModel;
                // The field picker needs the trading system, Excel version and MaxFields, so those
                // must be set in State before this page first opens; MaxFields is cast from State
                // and throws if it is missing.
                _fieldPickerControl.SetModel(_controller.FieldPickerModel, _controller.SelectedTsType, _controller.ExcelVersion, _controller.MaxFields);
            }

            _fieldPickerModel.Fields.Changed += OnSelectedFieldListChanged;

            // Call WizardActivated at end.
            _fieldPickerControl.WizardActivated();

            // Runs after WizardActivated so the UI reset sees the activated state.
            _fieldPickerControl.ResetUI();

            UpdateNavigation();
        }

        private void OnSelectedFieldListChanged(object sender, EventArgs e)
        {
            UpdateNavigation();
        }

        /// <summary>
        /// When the control is deactivated.
        /// </summary>
        public void Deactivate()
        {
            _fieldPickerModel.Fields.Changed -= OnSelectedFieldListChanged;
        }

        private void UpdateNavigation()
        {
            Guid taskId = _controller.State.TaskId;
            // Next stays enabled only while at least one field is selected.
            _controller.Navigator.ViewManager.StoreProperty(taskId, "NextEnabled", !_fieldPickerModel.Empty);
        }
    }

    /// <summary>
    /// Firm selection Ui controller.
    /// </summary>
    class UipFirmSelectorControl : IUipControl
    {
        private TSAPIWizardUipController controller;
        private FirmSelector control;

        /// <summary>
        /// Firm selector caption.
        /// </summary>
        public string Caption
        {
            get { return Properties.Resources.FirmSelectorCaption; }
        }

        /// <summary>
        /// Creates user control.
        /// </summary>
        /// <returns>User control.</returns>
        public UserControl CreateControl()
        {
            control = new FirmSelector();
            return control;
        }

        /// <summary>
        /// When the control is activated.
        /// </summary>
        /// <param name="controller">The controller.</param>
        public void Activate(Microsoft.ApplicationBlocks.UIProcess.ControllerBase controller)
        {
            this.controller = (TSAPIWizardUipController)controller;
            UpdateNavigation();
        }

        /// <summary>
        /// When the control is deactivated.
        /// </summary>
        public void Deactivate()
        {
        }

        private void UpdateNavigation()
        {
            Guid taskId = this.controller.State.TaskId;
            this.controller.Navigator.ViewManager.StoreProperty(taskId, "NextEnabled", true);
        }
    }

    /// <summary>
    /// Layout selection Ui controller.
    /// </summary>
    class UipLayoutOptionsControl : IUipControl
    {
        private TSAPIWizardUipController controller;
        private LayoutOptions control;
        private LayoutOptions.RendererHandler rendererHandler;

        /// <summary>
        /// Layout options caption.
        /// </summary>
        public string Caption
        {
            get { return Properties.Resources.LayoutOptionsCaption; }
        }

        /// <summary>
        /// Creates user control.
        /// </summary>
        /// <returns>User control.</returns>
        public UserControl CreateControl()
        {
            control = new LayoutOptions();
            return control;
        }

        /// <summary>
        /// When the control is activated.
        /// </summary>
        /// <param name="controller">The controller.</param>
        public void Activate(Microsoft.ApplicationBlocks.UIProcess.ControllerBase controller)
        {
            this.controller = (TSAPIWizardUipController)controller;
            control.InitializeController(this.controller, "TSAPILayoutOptions");
            // A new renderer is built on each activation so it uses the current books, fields and
            // options; the handler is kept so Deactivate can detach exactly this one.
            rendererHandler = new LayoutOptions.RendererHandler(this.controller.CreateTSAPIWizardRenderer().Render);
            control.RendererEvent += rendererHandler;
            control.SetModel(this.controller.LayoutOptionsModel);
        }

        /// <summary>
        /// When the control is deactivated.
        /// </summary>
        public void Deactivate()
        {
            control.RendererEvent -= rendererHandler;
        }
    }

    /// <summary>
    /// TradingSystem Page Ui controller.
    /// </summary>
    class UipTradingSystemSelectorControl : IUipControl
    {
        private TSAPIWizardUipController controller;
        private TradingSystemSelectorPage control;

        /// <summary>
        /// Trading system selector caption.
        /// </summary>
        public string Caption
        {
            get { return Properties.Resources.TradingSystemSelectorCaption; }
        }

        /// <summary>
        /// Creates user control.
        /// </summary>
        /// <returns>User control.</returns>
        public UserControl CreateControl()
        {
            control = new TradingSystemSelectorPage();
            return control;
        }

        /// <summary>
        /// When the control is activated.
        /// </summary>
        /// <param name="controller">The controller.</param>
        public void Activate(Microsoft.ApplicationBlocks.UIProcess.ControllerBase controller)
        {
            this.controller = (TSAPIWizardUipController)controller;
            UpdateNavigation();
        }

        /// <summary>
        /// When the control is deactivated.
        /// </summary>
        public void Deactivate()
        {
        }


        private void UpdateNavigation()
        {
            Guid taskId = this.controller.State.TaskId;
            this.controller.Navigator.ViewManager.StoreProperty(taskId, "NextEnabled", true);
        }
    }
}
