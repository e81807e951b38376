using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Talrotro.OfficeTools.DataWizard;
using Talrotro.OfficeTools.TSAPIWizard.Properties;
using Microsoft.ApplicationBlocks.UIProcess;
using Talrotro.OfficeTools.DataModel;
using NLog;
using Talrotro.OfficeTools.TSAPIWizard.Rehydrator;
using Talrotro.OfficeTools.TSAPIWizard.Rehydrator.BTSM;
using Microsoft.Office.Interop.Excel;
using Talrotro.Util;
using Talrotro.Util.Excel;
using Talrotro.Util.ServiceAdapters;
using Talrotro.OfficeTools.TSFieldsSearchTool;


namespace Talrotro.OfficeTools.TSAPIWizard
{
    public class TSAPIWizardLauncher : UipToolWizardLauncher
    {
        private static readonly Logger LOGGER = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Formula prefix used to find an existing BTSM formula near the selected cell and to pick
        /// the parser for it.
        /// </summary>
        private const string BTSM_FORMULA = "=BTSM";

        private const int NUM_MAX_FIELDS = 25;
        /// <summary>
        /// publicly exposed Constructor.
        /// </summary>
        /// <param Name="smartClientCookie">Description for </param>
        public TSAPIWizardLauncher(Object smartClientCookie)
            : base(smartClientCookie)
        {
            // Initializing the View, InitialAddress and ActionParamaters for the Controller
            initializeLaunchAction();
        }

        private void initializeLaunchAction()
        {
            string currentAddress = string.Empty;
            string currentRegion = string.Empty;
            string excelVersion = string.Empty;
            // This must match the record separator that the base wizard block expects in the
            // action parameters.
            const string actionParameterSeparator = "3"; // ASCII End of Text code.
            string urlPath = string.Empty;

            IDictionary<string, string> activationParameters = ActivationParameters;

            if (activationParameters != null)
            {
                activationParameters.TryGetValue(UserInterfaceHostMessages.ReservedKeyExcelAddress, out currentAddress);
                // The current region is read while renting the running Excel instance. It stays
                // empty when no activation parameters arrive.
                RunningTableUtil.RentExcelInstance(RotCookie, delegate (Application app)
                {
                    currentRegion = ExcelUtilVba.GetCurrentRegion(app, currentAddress);
                });
                activationParameters.TryGetValue(UserInterfaceHostMessages.ReservedKeyOfficeApplicationVersion, out excelVersion);
                activationParameters.TryGetValue(UserInterfaceHostMessages.ReservedKeyURLPath, out urlPath);
            }
            
            // The order is positional: InitializeWizardModel reads index 0 as the origin address,
            // index 5 as the Excel version and index 6 as the URL path.
            string[] actionParameters = {              
                  currentAddress,                               // OriginAddress i.e. default cell where function is applied to if empty
                  string.Empty,                                 // Data Block i.e. data labels and positions
                  "TSAPIWizard",                                // Display name for controller
                  currentRegion,                                // Current Excel region
                  actionParameterSeparator,                     // ascii code for End of Text (defined as RecordSeparator in base class - WizardProcessingBlock)
                  excelVersion,                                 // Office Application Version
                  urlPath                                       // URL - JSON file path
            };
            ActivateAction(actionParameters);
        }
        /// <summary>
        /// Create the model for the Wizard.
        /// </summary>
        /// <param Name="controllerBase">Wizard Controller instance </param>
        protected override void InitializeWizardModel(ControllerBase controllerBase)
        {
            //populate the registry values for the Default Technical Services API Server Health Check
            TSAPIRegistryHelper.ReloadRegistryValues();
            
            var controller = (TSAPIWizardUipController)controllerBase;

            // The start address is always the cell that was selected at launch. The origin address
            // may be replaced by one from the rehydrated formula.
            controller.StartAddress = new ExcelAddress(GetParameter(0));

            //we need the ACTUAL origin address, but we don't know it yet, so just assume GetParameter(0) is it for now
            var originAddress = GetParameter(0);

            var urlPath = GetParameter(6);

            var rehydrated = false;

            var excelVersion = "11.0"; // Defaulted to Version 11.0 for backward compatiblity
            // If no version parameter is present, or it is empty, the code falls back to 11.0 so
            // the max-range calculator still gets a value.
            try
            {
                var versionParameter = GetParameter(5);
                if (!string.IsNullOrEmpty(versionParameter))
                    excelVersion = versionParameter;
            }
            catch (IndexOutOfRangeException)
            {
            }
            
            controller.ExcelVersion = excelVersion;
            controller.MaxFields = NUM_MAX_FIELDS;
            try
            {    
               
                    // Prefill from an existing formula runs only when one of the two registry
                    // flags is on.
                    if (TSAPIRegistryHelper.IsTSAPI7Enabled || ApiRegistrySettings.IsEnabledForTsapiV6Rehydration)
                    
                    {
                        var delayedCollector = new TableInfoCollectorDelayed(controller);
                        rehydrated = Rehydrate(delayedCollector, originAddress);
                        
                        // Collected values reach the controller only after a successful parse, so
                        // a failed parse leaves the wizard empty.
                        if (rehydrated)
                            delayedCollector.Commit();
                    }
                
            }
            catch (COMException e)
            {
                // Only this COM error is absorbed. Any other COM failure propagates.
                if (e.ErrorCode != TYPE_E_INVDATAREAD)
                    throw;
            }
            catch (RehydrationException)
            {
            }
            catch (InvalidOperationException)
            {
            }

            // After rehydration the controller's origin comes from the parsed region, and the
            // string is updated to match. Otherwise the launch cell becomes the origin.
            if (rehydrated)
                originAddress = controller.OriginAddress.ToString();
            else
                controller.OriginAddress = new ExcelAddress(originAddress);

            controller.OriginalOriginAddress = originAddress; //this is the truest address representation
            controller.XLMaxRangeCalculator = new ExcelMaxRangeCalculator(excelVersion);
        }

        /// <summary>
        /// 0x80028018 is the HRESULT named TYPE_E_INVDATAREAD.
        /// </summary>
        private const int TYPE_E_INVDATAREAD = unchecked((int)0x80028018);

        /// <summary>
        /// Test to see if wizard is still running
        /// </summary>
        /// <param Name="controllerBase">Description for controllerBase</param>
        /// <returns>the current Declaration value</returns>
        protected override bool IsRunning(ControllerBase controllerBase)
        {
            //Implement your own logic if needed:
            var controller = (TSAPIWizardUipController)controllerBase;
            return controller.WizardState == WizardStates.Running;
        }
        /// <summary>
        /// Test to see if wizard has finished
        /// </summary>
        /// <param Name="controllerBase">Description for controllerBase</param>
        /// <returns>the current Declaration value</returns>
        protected override bool IsFinished(ControllerBase controllerBase)
        {
            //Implement your own logic if needed:
            var controller = (TSAPIWizardUipController)controllerBase;
            return controller.WizardState == WizardStates.Finished;
        }
        /// <summary>
        /// Get the wizards View Manager path
        /// </summary>
        /// <param Name="controllerBase">Description for</param>
        /// <returns>the current Declaration value</returns>
        protected override string GetWizardPath(ControllerBase controllerBase)
        {
            //return the WizardPath required for UipTool:
            return "TSAPIWizard";
        }
        /// <summary>
        /// Perform any actions after the wizard finishes
        /// </summary>
        /// <param Name="controllerBase">Description for</param>
        protected override void FinishWizard(ControllerBase controllerBase)
        {
            //Implement your own logic if needed:
            var controller = (TSAPIWizardUipController)controllerBase;
            //--do some finishing tasks        
            RenderFormulas(controller);
        }
        /// <summary>
        /// Render the cell with the Formula
        /// </summary>
        /// <param Name="controller">Description for</param>
        private void RenderFormulas(TSAPIWizardUipController controller)
        {
            RentExcelRenderer(controller.CreateTSAPIWizardRenderer().Render);
        }
        /// <summary>
        /// Rehydrate if there already exists a BTSM Formula in the cell..
        /// </summary>
        /// <param Name="collector">Description for</param>
        /// <param Name="currentCell">Description for</param>
        private bool Rehydrate(ITableInfoCollector collector, string currentCell)
        {
            var tableParser = new TableParser();

            Application application = null;
            ExcelCalculationMode original = null;
            try
            {
                //get rot and app and set it to rot only if it is there. otherwise it should not be there?
                try
                {
                    // Uses the Excel instance registered under this wizard's ROT cookie, and falls
                    // back to whichever Excel instance is active.
                    application = (Application)RunningTableUtil.GetObject(RotCookie);
                }
                catch (COMException)
                {
                    application = (Application)(Marshal.GetActiveObject("Excel.Application"));
                }

                if (application == null)
                {
                    return false;
                }

                // Calculation is set to manual while cells are inspected. The finally block
                // restores the saved mode on every exit path, including early returns and COM
                // errors.
                original = new ExcelCalculationMode(10);
                original.SaveDefaultMode(application);
                original.SetNewMode(application, XlCalculation.xlCalculationManual);

                //region extractor
                ExcelRegionExtractor excelRegionExtractor;
                string rehydrationRegion = new ExcelRehydrationRegion(application).GetRehydrationRegion(currentCell, BTSM_FORMULA);
                
                // A null or empty region means no BTSM formula was found, so the wizard opens
                // without prefill.
                if (rehydrationRegion != null && rehydrationRegion.Length > 0)
                {
                    excelRegionExtractor = new ExcelRegionExtractor(application, rehydrationRegion);
                }
                else
                {
                    return false;
                }
                var referenceResolver = new ReferenceResolverExcel(excelRegionExtractor.TopLeft);
                
                tableParser.AddFunctionTableParser(BTSM_FORMULA, new BTSMTableParser(referenceResolver));
                
                bool isSuccess = false;
                if (tableParser.TryParseTable(collector, excelRegionExtractor))
                {
                    tableParser.SetExcelSpecificInfo(collector, excelRegionExtractor, referenceResolver, currentCell);
                    isSuccess = true;
                }
                else
                {
                    isSuccess = false;
                }
                
                // Runs on success and on parse failure alike, after parsing and before calculation
                // mode is restored.
                new ExcelFormulaFinderVba(application).Execute(new ExcelAddress("A1"), string.Empty);

                return isSuccess;
            }
            catch (COMException e)
            {
                LOGGER.LogException(LogLevel.Error, "COM Exception occured during Rehydratation", e);
                return false;
            }
            finally
            {
                if (original != null)
                {
                    original.RestoreDefault(application);
                }
                // The COM reference is released even when application is null or an exception was
                // logged.
                ExcelUtil.Release(ref application);
            }
        }
    }
}
