/*
 * Drives the trading-system wizard by keeping all of its data in the task's State dictionary, with
 * most properties acting as typed wrappers over State keys. The book picker, field picker and
 * display options models are created together, on first need, by DelayedModelInitialize. Most
 * getters and the model accessors call it first, but the setters of model-backed properties do
 * not, so a getter or model accessor has to run before any of those setters. The layout model is
 * built separately, on its own first access, and its multi-account flags are recomputed on every
 * read. The class also serves as ITableInfoCollector, storing rehydration values under their own
 * State keys.
 */
using System;
using System.Linq;
using Microsoft.ApplicationBlocks.UIProcess;

using Talrotro.OfficeTools.DataModel;
using Talrotro.OfficeTools.DataWizard;
using Talrotro.OfficeTools.TSAPIWizard;
using Microsoft.Office.Interop.Excel;

using Talrotro.OfficeTools.TSAPIWizard.Rehydrator;
using Talrotro.Util;

namespace Talrotro.OfficeTools.TSAPIWizard
{
    /// <summary>
    /// The controller part of the MVC pattern for the API for various trading systems wizard.
    /// </summary>
    public class TSAPIWizardUipController : RangeController, Talrotro.OfficeTools.TSAPIWizard.Rehydrator.ITableInfoCollector
    {
        /// <summary>
        /// Within this class the logger is used only for warnings about unsupported book types.
        /// </summary>
        static readonly NLog.Logger LOGGER = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Handler for model changes.
        /// </summary>
        public delegate void ModelChangedHandler();

        /// <summary>
        /// An event that occurs when the controller model is changed.
        /// </summary>
        public event ModelChangedHandler modelChangedHandler = new ModelChangedHandler(() => { });

        /// <summary>
        /// An event that occurs when the layout model is changed.
        /// </summary>
        public event ModelChangedHandler modelLayoutChanged;

        /// <summary>
        /// Sets up the wizard controller.
        /// </summary>
        /// <param name="navigator">Wizard navigator.</param>
        public TSAPIWizardUipController(Navigator navigator) : base(navigator, UipToolWizardLauncher.ImportExcelSelectedRangeContent)
        {
            // Ties this controller to the task id; the view properties below are stored under the
            // same id.
            UipToolWizardLauncher.RegisterWithTask(State.TaskId, this);
            Navigator.ViewManager.StoreProperty(State.TaskId, "ButtonsBackgroundImage", Properties.Resources.TSAPI_background_bottom);
            Navigator.ViewManager.StoreProperty(State.TaskId, "HwndOwner", UipToolWizardLauncher.GetHwndOwner(State.TaskId));
            // Closing the container calls ContainerClosed, which turns any unfinished wizard into
            // a cancelled one.
            Navigator.ViewManager.StoreProperty(State.TaskId, "ContainerClosedListener", new EventHandler(ContainerClosed));


            // Set here so that ContainerClosed and WizardState, which cast this entry without
            // checks, always find a value.
            State["WizardState"] = WizardStates.Unknown;
        }

        /// <summary>
        /// Creates message renderer.
        /// </summary>
        /// <returns>A new message renderer.</returns>
        public TSAPIWizardRenderer CreateTSAPIWizardRenderer()
        {
            // Must run before the two casts below, which read the picker models straight from
            // State rather than through their accessors.
            DelayedModelInitialize();
            BookPickerModel bookPickerModel = (BookPickerModel)State["BookPickerModel"];
            FieldPickerModel fieldPickerModel = (FieldPickerModel)State["FieldPickerModel"];
            return new TSAPIWizardRenderer(LayoutOptionsModel, DisplayOptionsModel, SelectedTsType, SelectedFirm, SelectedBookType, bookPickerModel.Books, fieldPickerModel.Fields);
        }

        /// <summary>
        /// Navigates to a wizard page.
        /// </summary>
        /// <param name="value">Name of the page to navigate to.</param>
        public void SetNavigationNext(string value)
        {
            // The page name is handed to the navigator unchanged.
            Navigator.Navigate(value);
        }

        #region Task level controller methods


        /// <summary>
        /// A property representing the Excel cell address to start with data in the report.
        /// </summary>
        public ExcelAddress StartAddress
        {
            // Read when the layout model is first created, so it has to be set before the first
            // LayoutOptionsModel access to take effect there.
            get { return (ExcelAddress)State["StartAddress"]; }
            set { State["StartAddress"] = value; }
        }

        /// <summary>
        /// Sets the XL starting cell address for the report generation.
        /// </summary>
        public void SetOriginCell(ExcelAddress address)
        {
            // Goes through the OriginAddress setter, so layout listeners are notified only when
            // the address changes.
            this.OriginAddress = address;
        }

        /// <summary>
        /// Sets the current Excel range selected for the report generation.
        /// </summary>
        public void SetCurrentRegion(ExcelAddress currentRegion)
        {
            // Unlike the origin, the region is stored without notifying anyone.
            this.CurrentRegion = currentRegion;
        }

        /// <summary>
        /// The selected firm for the report generation.
        /// </summary>
        public string SelectedFirm
        {
            get
            {
                // The getter creates the models if needed. The setter below does not, so it relies
                // on an earlier getter or model access.
                DelayedModelInitialize();
                return ((BookPickerModel)State["BookPickerModel"]).SelectedFirm;
            }

            set
            {
                ((BookPickerModel)State["BookPickerModel"]).SelectedFirm = value;
            }
        }

        /// <summary>
        /// The selected trading system for report generation.
        /// </summary>
        public string SelectedTsType
        {
            get
            {
                DelayedModelInitialize();
                return ((BookPickerModel)State["BookPickerModel"]).SelectedTsType;
            }
            set
            {
                ((BookPickerModel)State["BookPickerModel"]).SelectedTsType = value;
            }
        }

        /// <summary>
        /// The selected book type.
        /// </summary>
        public string SelectedBookType
        {
            get
            {
                DelayedModelInitialize();
                var model = ((BookPickerModel)State["BookPickerModel"]);
                // An entity type that no case matches is logged and returned as an empty string.
                string bookType = "";
                switch (model.SelectedBookType)
                {
                    case talrotro.dataservices.tsapi.EntityType.Department:
                        {
                            bookType = "Department";
                            break;
                        }
                    case talrotro.dataservices.tsapi.EntityType.Group:
                        {
                            bookType = "Group";
                            break;
                        }
                    case talrotro.dataservices.tsapi.EntityType.FirmwideMacro:
                        {
                            bookType = "FirmwideMacro";
                            break;
                        }
                    case talrotro.dataservices.tsapi.EntityType.UserDefinedMacro:
                        {
                            bookType = "UserDefinedMacro";
                            break;
                        }
                    case talrotro.dataservices.tsapi.EntityType.Trader:
                        {
                            bookType = "Trader";
                            break;
                        }
                    case talrotro.dataservices.tsapi.EntityType.Account:
                        {
                            bookType = "Account";
                            break;
                        }
                    case talrotro.dataservices.tsapi.EntityType.PrimeBroker:
                        {
                            bookType = "PrimeBroker";
                            break;
                        }
                    case talrotro.dataservices.tsapi.EntityType.Strategy:
                        {
                            bookType = "Strategy";
                            break;
                        }
                    default:
                        {
                            LOGGER.Warn("Not Supported BookType Entered: " + model.SelectedBookType);
                            break;
                        }

                }

                return bookType;
            }
            set
            {
                BookPickerModel model = ((BookPickerModel)State["BookPickerModel"]);

                // The names match the getter's strings exactly and the comparison is
                // case-sensitive, so "department" falls to the default.
                switch (value)
                {
                    case "Department":
                        {
                            model.SelectedBookType = talrotro.dataservices.tsapi.EntityType.Department;
                            break;
                        }
                    case "Group":
                        {
                            model.SelectedBookType = talrotro.dataservices.tsapi.EntityType.Group;
                            break;
                        }
                    case "FirmwideMacro":
                        {
                            model.SelectedBookType = talrotro.dataservices.tsapi.EntityType.FirmwideMacro;
                            break;
                        }
                    case "UserDefinedMacro":
                        {
                            model.SelectedBookType = talrotro.dataservices.tsapi.EntityType.UserDefinedMacro;
                            break;
                        }
                    case "Trader":
                        {
                            model.SelectedBookType = talrotro.dataservices.tsapi.EntityType.Trader;
                            break;
                        }
                    case "Account":
                        {
                            model.SelectedBookType = talrotro.dataservices.tsapi.EntityType.Account;
                            break;
                        }
                    case "PrimeBroker":
                        {
                            model.SelectedBookType = talrotro.dataservices.tsapi.EntityType.PrimeBroker;
                            break;
                        }
                    case "Strategy":
                        {
                            model.SelectedBookType = talrotro.dataservices.tsapi.EntityType.Strategy;
                            break;
                        }
                    default:
                        {
                            LOGGER.Warn("Not Supported BookType Entered: " + value);
                            // Unknown names fall back to Trader after a warning; setting "Foo" and
                            // then reading the getter yields "Trader", not "Foo".
                            model.SelectedBookType = talrotro.dataservices.tsapi.EntityType.Trader;
                            break;
                        }

                }
                    
            }
        }

        /// <summary>
        /// Add a book to the report.
        /// </summary>
        /// <param name="book">Book to add.</param>
        public void AddBook(string book)
        {
            ((BookPickerModel)State["BookPickerModel"]).Books.Add(book);
        }

        /// <summary>
        /// Adds a field to the report.
        /// </summary>
        /// <param name="field">Field to add.</param>
        public void AddField(Talrotro.Util.Api.DataTypes.IField field)
        {
            ((FieldPickerModel)State["FieldPickerModel"]).Fields.Add(field);
        }

        #region DisplayOptions

        /// <summary>
        /// The value type by which positions are shown in the report.
        /// </summary>
        public talrotro.dataservices.tsapi.ReportValueType ShowPositionBy
        {
            // Each display option reads and writes the DisplayOptionsModel held in State. The
            // getters initialize the models first; the setters assume they already exist.
            get
            {
                DelayedModelInitialize();
                return ((DisplayOptionsModel)State["DisplayOptionsModel"]).ShowPositionBy;
            }

            set
            {
                ((DisplayOptionsModel)State["DisplayOptionsModel"]).ShowPositionBy = value;
            }
        }

        /// <summary>
        /// Display values in thousands or not.
        /// </summary>
        public bool DisplayInThousands
        {
            get
            {
                DelayedModelInitialize();
                return ((DisplayOptionsModel)State["DisplayOptionsModel"]).DisplayInThousands;
            }
            set
            {
                ((DisplayOptionsModel)State["DisplayOptionsModel"]).DisplayInThousands = value;
            }
        }

        /// <summary>
        /// Show Second risk in output.
        /// </summary>
        public bool SecondRisk
        {
            get
            {
                DelayedModelInitialize();
                return ((DisplayOptionsModel)State["DisplayOptionsModel"]).SecondRisk;
            }
            set
            {
                ((DisplayOptionsModel)State["DisplayOptionsModel"]).SecondRisk = value;
            }
        }

        /// <summary>
        /// Include Cash in output.
        /// </summary>
        public bool IncludeCashPosition
        {
            get
            {
                DelayedModelInitialize();
                return ((DisplayOptionsModel)State["DisplayOptionsModel"]).IncludeCashPosition;
            }
            set
            {
              ((DisplayOptionsModel)State["DisplayOptionsModel"]).IncludeCashPosition = value;
            }
        }

        /// <summary>
        /// Filter the output for behaviors observed.
        /// </summary>
        public talrotro.dataservices.tsapi.SecurityFilter SecurityFilterValue
        {
            get
            {
                DelayedModelInitialize();
                return ((DisplayOptionsModel)State["DisplayOptionsModel"]).SecurityFilterValue;
            }
            set
            {
                ((DisplayOptionsModel)State["DisplayOptionsModel"]).SecurityFilterValue = value;
            }
        }

        /// <summary>
        /// Security Name Format Type.
        /// </summary>
        public talrotro.dataservices.tsapi.SecurityNameFormat SecurityNameFormatValue
        {
            get
            {
                DelayedModelInitialize();
                return ((DisplayOptionsModel)State["DisplayOptionsModel"]).SecurityNameFormatValue;
            }
            set
            {
                ((DisplayOptionsModel)State["DisplayOptionsModel"]).SecurityNameFormatValue = value;
            }
        }

        /// <summary>
        /// The currency.
        /// </summary>
        public Talrotro.Util.Api.DataTypes.Currency Currency
        {
            get
            {
                DelayedModelInitialize();
                return ((DisplayOptionsModel)State["DisplayOptionsModel"]).Currency;
            }
            set
            {
                ((DisplayOptionsModel)State["DisplayOptionsModel"]).Currency = value;
            }
        }


        #endregion

        #region LayoutOptions

        /// <summary>
        /// The first book's address in the layout.
        /// </summary>
        public string FirstBookAddress
        {
            get
            {
                DelayedModelInitialize();
                // Layout option getters and setters read the LayoutOptionsModel entry in State
                // directly, not through the LayoutOptionsModel accessor. They therefore skip the
                // multi-account recomputation, and they find no model until that accessor has run
                // once.
                return ((LayoutOptionsModel)State["LayoutOptionsModel"]).FirstBookAddress;
            }
            set
            {
                ((LayoutOptionsModel)State["LayoutOptionsModel"]).FirstBookAddress = value;
            }
        }

        /// <summary>
        /// Whether the layout is written to a new worksheet.
        /// </summary>
        public bool NewWorksheet
        {
            get
            {
                DelayedModelInitialize();
                return ((LayoutOptionsModel)State["LayoutOptionsModel"]).UseNewWorksheet;
            }
            set
            {
                ((LayoutOptionsModel)State["LayoutOptionsModel"]).UseNewWorksheet = value;
            }
        }

        /// <summary>
        /// The existing address in the layout.
        /// </summary>
        public ExcelAddress ExistingAddress
        {
            get
            {
                DelayedModelInitialize();
                return ((LayoutOptionsModel)State["LayoutOptionsModel"]).ExistingAddress;
            }
            set
            {
                ((LayoutOptionsModel)State["LayoutOptionsModel"]).ExistingAddress = value;
            }
        }

        /// <summary>
        /// The origin address of the report. This corresponds to where the first cell of the report is at.
        /// </summary>
        public ExcelAddress OriginAddress
        {
            get { return (ExcelAddress)State["OriginAddress"]; }
            set
            {
                // Stores the value and raises modelLayoutChanged when the entry is empty or
                // differs from the new value. If both are null the null is still stored and the
                // event still fires.
                if (State["OriginAddress"] == null || ((ExcelAddress)State["OriginAddress"]) != value)
                {
                    State["OriginAddress"] = value;
                    modelLayoutChanged?.Invoke();
                }
            }
        }

        /// <summary>
        /// The current Excel region of the report.
        /// </summary>
        public ExcelAddress CurrentRegion
        {
            get { return (ExcelAddress)State["CurrentRegion"]; }
            set
            {
                // The region is stored without the change check or the notification that
                // OriginAddress performs.
                State["CurrentRegion"] = value;
            }
        }
        #endregion
        /// <summary>
        /// Enters the wizard task.
        /// </summary>
        /// <param name="taskArguments">Preset wizard parameters.</param>
        public override void EnterTask(TaskArgumentsHolder taskArguments)
        {
            // Adds nothing to the base task entry.
            base.EnterTask(taskArguments);
        }

        /// <summary>
        /// Handler for Excel task pane tab deactivation.
        /// </summary>
        public void ContainerClosed(object sender, System.EventArgs e)
        {
            // A completed wizard keeps its state and anything else becomes Cancelled. The state is
            // written before the handlers run, so they see the final value.
            if ((WizardStates)State["WizardState"] != WizardStates.Completed)
                State["WizardState"] = WizardStates.Cancelled;
            UIPManager.InvokeEventHandlers(State);
        }

        /// <summary>
        /// Completes the wizard task.
        /// </summary>
        public override void CompleteTask()
        {
            // The base completion runs first; the CloseContainer entry, which holds the navigator,
            // is stored under the task id afterwards.
            base.CompleteTask();
            Navigator.ViewManager.StoreProperty(this.State.TaskId, "CloseContainer", Navigator);
        }

        /// <summary>
        /// Returns the state of the wizard.
        /// </summary>
        public WizardStates WizardState
        {
            // The constructor always sets this entry, so the cast has a value from the start.
            get { return (WizardStates)State["WizardState"]; }
        }

        /// <summary>
        /// Layout model.
        /// </summary>
        public LayoutOptionsModel LayoutOptionsModel
        {
            get
            {
                DelayedModelInitialize();
                // On the first access the model is built from StartAddress as it is at that
                // moment. Later accesses reuse the stored model, and it is written back to State
                // each time.
                var model = (LayoutOptionsModel)State["LayoutOptionsModel"];
                if (model == null)
                {
                    model = new LayoutOptionsModel(StartAddress);

                }
                State["LayoutOptionsModel"] = model;
                var books = ((BookPickerModel)State["BookPickerModel"]).Books;
                // Recomputed on every read. Two or more books force multi-account mode and a new
                // worksheet. Dropping back to one book clears only IsMultiAccount and leaves
                // UseNewWorksheet true, so a forced new worksheet stays selected.
                if (books.Count() > 1)
                {
                    model.IsMultiAccount = true;
                    model.UseNewWorksheet = true;
                }
                else
                {
                    model.IsMultiAccount = false;
                }

                return model;
            }
        }

        /// <summary>
        /// Field picker model.
        /// </summary>
        public FieldPickerModel FieldPickerModel
        {
            get
            {
                DelayedModelInitialize();
                return (FieldPickerModel)State["FieldPickerModel"];
            }
        }

        /// <summary>
        /// Book picker model.
        /// </summary>
        public BookPickerModel BookPickerModel
        {
            get
            {
                DelayedModelInitialize();
                return (BookPickerModel)State["BookPickerModel"];
            }
        }

        /// <summary>
        /// Display options model.
        /// </summary>
        public DisplayOptionsModel DisplayOptionsModel
        {
            get
            {
                DelayedModelInitialize();
                return (DisplayOptionsModel)State["DisplayOptionsModel"];
            }
        }

        /// <summary>
        /// Initializes model data where needed.
        /// </summary>
        private void DelayedModelInitialize()
        {
            // The lock and the marker key ensure the models are created, and the subscription
            // below is made, just once per State, even if first calls race. BooksList and
            // FieldList start empty. The layout model is not created here.
            lock (State)
            {
                if (!State.Contains("tsapiwizard.initialized"))
                {
                    State["FieldPickerModel"] = new FieldPickerModel();
                    State["BookPickerModel"] = new BookPickerModel();
                    State["DisplayOptionsModel"] = new DisplayOptionsModel();
                    State["BooksList"] = new BookList(new String[] { });
                    State["FieldList"] = new FieldList(new Talrotro.Util.Api.DataTypes.IField[] { });
                    State["tsapiwizard.initialized"] = true;

                    ((BookPickerModel)State["BookPickerModel"]).SelectedTsTypeUpdated += BookPickerModel_SelectedTsTypeUpdated;
                }
            }
        }

        /// <summary>
        /// Copies each trading-system change from the book picker into the display options model,
        /// so both models hold the same system.
        /// </summary>
        private void BookPickerModel_SelectedTsTypeUpdated(string tsType)
        {
            ((DisplayOptionsModel)State["DisplayOptionsModel"]).SelectedTsType = tsType;
        }

        #endregion

        #region ITableInfoCollector methods

        /// <summary>
        /// Stores original origin address prior to Re-hydration.
        /// </summary>
        public string OriginalOriginAddress
        {
            // The table-info members below are plain State entries and do not trigger model
            // initialization.
            get { return (string)State["OriginalOriginAddress"]; }
            set { State["OriginalOriginAddress"] = value; }
        }

        /// <summary>
        /// Excel MaxRange Calculator. 
        /// </summary>
        public ExcelMaxRangeCalculator XLMaxRangeCalculator
        {
            // Returns whatever was stored and null-checks nothing; callers get back what a caller
            // set.
            get { return (ExcelMaxRangeCalculator)State["XLMaxRangeCalculator"]; }
            set { State["XLMaxRangeCalculator"] = value; }
        }

        /// <summary>
        /// Excel Version
        /// </summary>
        public string ExcelVersion
        {
            // Passed, together with MaxFields, to the field picker model when its page is first
            // activated.
            get { return (string)State["ExcelVersion"]; }
            set { State["ExcelVersion"] = value; }
        }

        /// <summary>
        /// Max Fields allowed based upon rows colums allocated.
        /// </summary>
        public int MaxFields
        {
            // Has to be set before it is read, because the stored value is unboxed to int with no
            // fallback.
            get { return (int)State["MaxFields"]; }
            set { State["MaxFields"] = value; }
        }

        #endregion
    }
}
