/*
 * Shows a fixed-size dialog that hosts a web page for choosing a project and passes the chosen
 * project back through a callback. The constructor stores the services and callback. When the
 * dialog is first shown, it asks the command sender for the page address and creates a web view.
 * It then exposes a script-callable host object to that view and navigates to the page. When page
 * script calls SelectProject with serialized data, the nested class turns it into a ProjectModel
 * and hands it to the callback.
 */
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WebViews;
using GarroRa.Commands.PageUrls;
using GarroRa.Commands2;
using GarroRa.Models;
using GarroRa.Utils;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GarroRa.Forms.MbManager
{
    /// <summary>
    /// Dialog that hosts a web page for choosing a table library project.
    /// </summary>
    public class TableProjectSelectorForm : Form
    {
        private ICommandSender _commandSender;
        private ILogFactory _logFactory;
        private IWebView _webView;
        private IWebViewFactory _webViewFactory;
        /// <summary>
        /// The form never calls this callback itself; it only forwards it to the host object.
        /// </summary>
        private Action<ProjectModel> _selectProjectAction;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private IContainer components = null;

        public TableProjectSelectorForm(IWebViewFactory webViewFactory,ICommandSender commandSender, ILogFactory logFactory,Action<ProjectModel> selectProjectAction)
        {
            _commandSender = commandSender;
            _logFactory = logFactory;
            _selectProjectAction = selectProjectAction;
            _webViewFactory = webViewFactory;

            // The fields are assigned first because InitializeComponent subscribes the Shown
            // handler, which reads them.
            InitializeComponent();
        }

        private void ImportFromProject4EnterpriseForm_Shown(object sender, EventArgs e)
        {
            // The tick count gives each opening a distinct URL, e.g. base URL plus "?t=" and the
            // current ticks.
            var pageUrl = _commandSender.SendAndGetResult(new GetTableProjectSelectorPageCommand(),
                t => t.ReturnUrl) + "?t=" + DateTime.Now.Ticks;
            // The web view is created on Shown rather than in the constructor, so the page URL is
            // fetched only when the dialog appears.
            _webView = _webViewFactory.CreateWebView();
            // The host object is bound before Navigate so it is already in place while the page
            // loads and runs script.
            _webView.BindHostObject(new WebBrowserScriptExecuter4Enterprise(this, _selectProjectAction));
            Controls.Add(_webView.Control);
            _webView.Navigate(pageUrl);
        }

        /// <summary>
        /// Only the designer container is disposed here; base.Dispose runs whether or not disposing
        /// is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The three designer grid columns are built here but not added to any control; the one
        /// active step is the Shown subscription.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            this.SuspendLayout();
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Name";
            this.dataGridViewTextBoxColumn1.HeaderText = "名称";
            this.dataGridViewTextBoxColumn1.MinimumWidth = 6;
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = DataGridViewTriState.False;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.DataPropertyName = "Name";
            this.dataGridViewTextBoxColumn2.HeaderText = "名称";
            this.dataGridViewTextBoxColumn2.MinimumWidth = 6;
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Resizable = DataGridViewTriState.False;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn3.DataPropertyName = "Name";
            this.dataGridViewTextBoxColumn3.HeaderText = "名称";
            this.dataGridViewTextBoxColumn3.MinimumWidth = 6;
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Resizable = DataGridViewTriState.False;
            // 
            // TableProjectSelectorForm
            // 
            this.AutoScaleDimensions = new SizeF(8F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(882, 553);
            this.Margin = new Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TableProjectSelectorForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "选择表格库";
            this.Shown += new EventHandler(this.ImportFromProject4EnterpriseForm_Shown);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Nothing here sets DialogResult, so closing the dialog after a selection is left to the
        /// callback.
        /// </summary>
        [ComVisible(true)]
        public class WebBrowserScriptExecuter4Enterprise : WebBrowserScriptExecuter
        {
            private Action<ProjectModel> _callback;

            internal WebBrowserScriptExecuter4Enterprise(Form form,Action<ProjectModel> callback) : base(form)
            {
                _callback = callback;
            }

            /// <summary>
            /// Called from page script with the serialized project.
            /// </summary>
            public void SelectProject(string data)
            {
                // ServerJsDataUtils turns the page's string into the model that is handed to the
                // callback unchanged.
                var selectResult = Utils.ServerJsDataUtils.DeserializeObject<ProjectModel>(data);
                _callback(selectResult);
            }
        }
    }
}
