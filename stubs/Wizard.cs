// Stand-in for the wizard frame (Talrotro.OfficeTools.Wizard): UipPage shows the current page's control
// under a caption, with Back, Next, Finish and Cancel, and does what the task's stored properties ask.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Talrotro.OfficeTools.DataWizard;

namespace Talrotro.OfficeTools.Wizard
{
    /// <summary>One page of a wizard.</summary>
    public interface IUipControl
    {
        string Caption { get; }

        UserControl CreateControl();

        void Activate(ControllerBase controller);

        void Deactivate();
    }

    /// <summary>The wizard's container: one control per view, made once, and the button bar.</summary>
    public abstract class UipPage : UserControl, IContainerView
    {
        private readonly Dictionary<string, (IUipControl page, Control control)> views = new Dictionary<string, (IUipControl, Control)>();
        private readonly Label caption = new Label { Name = "_captionLabel", Dock = DockStyle.Top, Height = 24, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold), TextAlign = ContentAlignment.MiddleLeft };
        private readonly Panel content = new Panel { Name = "_contentPanel", Dock = DockStyle.Fill };
        private readonly Panel buttonBar = new Panel { Name = "_buttonBar", Dock = DockStyle.Bottom, Height = 40, BackgroundImageLayout = ImageLayout.Stretch };
        private readonly Button back = new Button { Name = "_backButton", Text = "< &Back" };
        private readonly Button next = new Button { Name = "_nextButton", Text = "&Next >" };
        private readonly Button finish = new Button { Name = "_finishButton", Text = "&Finish" };
        private readonly Button cancel = new Button { Name = "_cancelButton", Text = "Cancel" };
        private IUipControl current;
        private ControllerBase controller;
        private string displayName;
        private bool lastPage, nextEnabled, closed;
        private EventHandler containerClosedListener;
        private Form form;

        protected UipPage()
        {
            var x = 4;
            foreach (var button in new[] { back, next, finish, cancel })
            {
                button.SetBounds(x, 8, 80, 24);
                x += 86;
                buttonBar.Controls.Add(button);
            }
            Controls.Add(content);
            Controls.Add(caption);
            Controls.Add(buttonBar);
            back.Click += (sender, e) => controller.Navigator.Navigate("back");
            next.Click += (sender, e) => controller.Navigator.Navigate("next");
            finish.Click += (sender, e) => Finish();
            cancel.Click += (sender, e) => CloseContainer();
            Size = new Size(680, 520);
        }

        /// <summary>Creates the page object of a named view.</summary>
        protected abstract IUipControl CreateUipContoller(string view);

        /// <summary>{0} the wizard's name, {1} the page number, {2} the page count, {3} the page's caption.</summary>
        protected virtual string WizardCaptionFormatString
        {
            get { return "{0} - Page {1} of {2} : {3}"; }
        }

        /// <summary>The owner window of the task, as the host gave it.</summary>
        protected IntPtr HwndOwner { get; private set; }

        public void ShowView(string view, int pageNumber, int pageCount, ControllerBase controller)
        {
            this.controller = controller;
            current?.Deactivate();
            if (!views.TryGetValue(view, out var shown))
            {
                var created = CreateUipContoller(view);
                shown = (created, created.CreateControl());
                shown.control.Dock = DockStyle.Fill;
                content.Controls.Add(shown.control);
                views.Add(view, shown);
            }
            foreach (var pair in views)
                pair.Value.control.Visible = pair.Key == view;
            var page = shown.page;
            current = page;
            lastPage = pageNumber == pageCount;
            back.Enabled = controller.Navigator.CanNavigate("back");
            caption.Text = string.Format(WizardCaptionFormatString, displayName, pageNumber, pageCount, page.Caption);
            page.Activate(controller);
            UpdateButtons();
        }

        public void PropertyStored(string name, object value)
        {
            switch (name)
            {
                case "NextEnabled":
                    nextEnabled = (bool)value;
                    UpdateButtons();
                    break;
                case "ButtonsBackgroundImage":
                    buttonBar.BackgroundImage = (Image)value;
                    break;
                case "HwndOwner":
                    HwndOwner = (IntPtr)value;
                    break;
                case "ContainerClosedListener":
                    containerClosedListener = (EventHandler)value;
                    break;
                case "CloseContainer":
                    CloseContainer();
                    break;
                case "WizardDisplayName":
                    displayName = (string)value;
                    break;
            }
        }

        private void UpdateButtons()
        {
            next.Enabled = nextEnabled && !lastPage;
            finish.Enabled = nextEnabled && lastPage;
        }

        private void Finish()
        {
            controller.State["WizardState"] = WizardStates.Finished;
            UIPManager.InvokeEventHandlers(controller.State);
        }

        /// <summary>Closes the window that holds the container; it tells the listener once.</summary>
        private void CloseContainer()
        {
            var window = FindForm();
            if (window != null)
                window.Close();
            else
                ContainerClosed(this, EventArgs.Empty);
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (form != null)
                form.FormClosed -= ContainerClosed;
            form = FindForm();
            if (form != null)
                form.FormClosed += ContainerClosed;
        }

        private void ContainerClosed(object sender, EventArgs e)
        {
            if (closed)
                return;
            closed = true;
            containerClosedListener?.Invoke(this, e);
        }
    }
}
