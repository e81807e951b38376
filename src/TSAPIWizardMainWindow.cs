using Microsoft.ApplicationBlocks.UIProcess;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Talrotro.OfficeTools.TSAPIWizard.Properties;

namespace Talrotro.OfficeTools.TSAPIWizard
{
    /// <summary>
    /// This is the Main Window for your hosted custom control.
    /// </summary>
    public partial class TSAPIWizardMainWindow : UserControl
    {
        /// <summary>
        /// The TSAPI Wizard instance (the wizard launcher).
        /// </summary>
        public static TSAPIWizardLauncher tsapiWizard;
        /// <summary>
        /// The required RootElementFactory Method that must be implemented in the UI config used to
        /// host your control.  This is what Excel will ultimately be calling.
        /// </summary>
        /// <param Name="cookie">Unknown object</param>
        /// <returns>A UI element</returns>
        public static UIElement CreateRootElement(object cookie)
        {
            // Every call creates a new window and replaces the static tsapiWizard with its
            // launcher.
            return new TSAPIWizardMainWindow(cookie);
        }
        /// <summary>
        /// Hosts the TSAPI Wizard views.
        /// </summary>
        /// <param Name="smartClientCookie">Description for smartClientCookie</param>
        public TSAPIWizardMainWindow(object smartClientCookie)
        {
            //Initialize your XAML UI first:
            InitializeComponent();

            // Instantiate the wizard and provide Excel's smart client cookie
            tsapiWizard = new TSAPIWizardLauncher(smartClientCookie);

            //Set the WizardUI.
            var navigator = (Navigator)tsapiWizard.Navigator;
            // The Windows Forms view for the navigator's current task is hosted inside this WPF
            // control. It has to run after InitializeComponent, because that call creates
            // windowsFormsHost.
            windowsFormsHost.Child = navigator.ViewManager.GetContainer(navigator.CurrentState.TaskId);
            // The button background image is stored against the same current task id that supplied
            // the container.
            navigator.ViewManager.StoreProperty(navigator.CurrentState.TaskId, "ButtonsBackgroundImage", TSAPIWizard.Properties.Resources.TSAPI_background_bottom);
            this.Visibility = Visibility.Visible;
        }
    }
}
