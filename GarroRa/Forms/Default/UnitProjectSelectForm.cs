/*
 * A dialog that hosts a web view, which loads the given URL when the form is first shown and lets
 * the user pick a unit project in the page. Page script calls SelectUnitProject on the host
 * object. That method turns the page's data into a UnitProjectModel and hands it to a lambda built
 * in the constructor. The lambda passes the selection to the caller's callback, then sets
 * DialogResult to OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using SyroRex.WebViews;
using SyroRex.Bus;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using GarroRa.Commands2.Commons;
using SyroRex.WinForm.Dialogs;
using SyroRex.Utils;

namespace GarroRa.Forms.Default
{
    public class UnitProjectSelectForm : DialogBase
    {
        public class UnitProjectModel
        {
            public long Id { get; set; }
            public string Name { get; set; }
            public bool AllowEdit { get; set; }
            public bool AllowDesign { get; set; }
        }

        protected override bool HandleEnterKey => false;

        private string _url;
        private Action<UnitProjectModel> _selectCallback;
        private IWebView _webView;
        private IContainer components = null;

        public UnitProjectSelectForm(
            IWebViewFactory webViewFactory, ICommandSender commandSender,
            string url, Action<UnitProjectModel> selectCallback)
        {
            _url = url;
            _selectCallback = selectCallback;
            // The web view is created before InitializeComponent, but its control is added to
            // Controls only after the script bridge is attached.
            _webView = webViewFactory.CreateWebView();

            InitializeComponent();

            var scriptExecuter = new WebLoginFormWebBrowserScriptExecuter(
                commandSender, this, selectResult =>
                {
                    // The caller's callback runs before DialogResult is set, so it gets the
                    // selection while the form is still open.
                    _selectCallback(selectResult);
                    DialogResult = DialogResult.OK;
                });
            scriptExecuter.SetWebView(_webView);

            // Registering the executer as host object is what lets page script reach
            // SelectUnitProject.
            _webView.SetHostObject(scriptExecuter);

            Controls.Add(_webView.Control);
        }

        private void UnitProjectSelectForm_Shown(object sender, EventArgs e)
        {
            // Navigation waits for the Shown event, so the page starts loading only once the form
            // has appeared.
            _webView.Navigate(_url);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(534, 561);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UnitProjectSelectForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "选择单位工程";
            this.Shown += new EventHandler(this.UnitProjectSelectForm_Shown);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// ComVisible exposes this class's public methods to the web view's script bridge.
        /// </summary>
        [ComVisible(true)]
        public class WebLoginFormWebBrowserScriptExecuter : WebBrowserScriptExecuter
        {
            private ICommandSender _commandSender;
            private Action<UnitProjectModel> _callback;
            private Form _form;

            public WebLoginFormWebBrowserScriptExecuter(
                ICommandSender commandSender, Form form, Action<UnitProjectModel> callback) : base(form)
            {
                _commandSender = commandSender;
                _callback = callback;
                _form = form;
            }

            public void SelectUnitProject(string data, bool isRefresh = false)
            {
                var selectResult = Utils.ServerJsDataUtils.DeserializeObject<UnitProjectModel>(data);
                _callback(selectResult);

                // The settings command is sent only after the callback, so the selection is
                // already handled; isRefresh is false unless script passes it.
                if (isRefresh)
                {
                    _commandSender.Send(new ShowProjectSettingFormCommand());
                }
            }

            public void ChangeAuthority(bool infoReadOnly, bool infoEditableLimit)
            {
            }
        }
    }
}
