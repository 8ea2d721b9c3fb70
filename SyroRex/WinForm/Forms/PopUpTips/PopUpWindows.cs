/*
 * Hosts a web page in a pop-up window built from a web view that the supplied factory creates. The
 * constructor takes its settings, such as size, border, placement and icon, and can attach a
 * script executer to both the form and the web view. Navigation waits until the Shown event: the
 * web view is docked to fill the form, the stored URL is loaded, and then the optional show
 * callback runs. The optional closing callback runs on FormClosing, and pressing Esc closes the
 * window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Properties;
using SyroRex.Utils;
using SyroRex.WebViews;

namespace SyroRex.WinForm.Forms.PopUpTips
{
    public class PopUpWindows : Form
    {
        /// <summary>
        /// Runs from PopUpWindows_FormClosing with this form as the argument; null means no
        /// callback.
        /// </summary>
        private readonly Action<Form> _closingAction;
        /// <summary>
        /// Runs in PopUpWindows_Shown after Navigate has been called on the stored URL.
        /// </summary>
        private readonly Action<PopUpWindows> _showAction;


        private WebViews.IWebView _webView;
        /// <summary>
        /// Kept so that Shown can load it and ReloadPage can load it again later.
        /// </summary>
        private string _url;
        private IContainer components = null;

        public enum Position
        {
            TopLeft,
            TopRight,
            BottomLeft,
            BottomRight,
            Center
        }

        /// <summary>
        /// Width and height take effect only when both are given; otherwise the designer client
        /// size of 828x549 stays. When sizePercenty is true they are percentages of the primary
        /// monitor's maximized window size. A null or false resizeable gives a fixed single border.
        /// A null position, or Center, centers the window on screen.
        /// </summary>
        public PopUpWindows(IWebViewFactory webViewFactory,
            WebBrowserScriptExecuter webBrowserScriptExecuter, 
            string url, 
            string title = null,
            int? width = null, 
            int? height = null, 
            bool? resizeable = null,
            Position? position = null, 
            bool isHideScrollbar = false,
            bool sizePercenty = false,
            Action<PopUpWindows> showAction = null, 
            Action<Form> closingAction = null,
            XFunc<Icon> getIconFunc = null
            )
        {
            _showAction = showAction;
            _closingAction = closingAction;

            // Runs before the web view is added, so the designer settings, including the
            // FormClosing and Shown handlers, are in place first.
            InitializeComponent();

            _webView = webViewFactory.CreateWebView();
            if (isHideScrollbar)
            {
                _webView.ScrollBarsEnabled = false;
            }
            // When an executer is given, it is bound to this form and to the new web view and then
            // registered as the page's host object. Without one, the page gets no host object.
            if (webBrowserScriptExecuter != null)
            {
                webBrowserScriptExecuter.SetBelongForm(this);
                webBrowserScriptExecuter.SetWebView(_webView);
                _webView.SetHostObject(webBrowserScriptExecuter);
            }

            // The control is added undocked; PopUpWindows_Shown docks it to fill the form.
            this.Controls.Add(_webView.Control);

            _url = url;

            // This replaces the designer title even when title is null.
            Text = title;
            if (width.HasValue && height.HasValue)
            {
                int width0, height0;
                if (sizePercenty)
                {
                    // Integer percentages of the maximized window size, truncated. For example, 50
                    // and 60 on a 1936x1056 size give 968x633.
                    Size size = SystemInformation.PrimaryMonitorMaximizedWindowSize;
                    width0 = size.Width * width.Value / 100;
                    height0 = size.Height * height.Value / 100;
                }
                else
                {
                    width0 = width.Value;
                    height0 = height.Value;
                }
                Size = new Size(width0, height0);
            }
            // Centers the current size in the primary working area. For example, a 1920x1040 area
            // and an 836x583 window give (542, 228).
            Location = new Point((Screen.PrimaryScreen.WorkingArea.Width - Size.Width) / 2, (Screen.PrimaryScreen.WorkingArea.Height - Size.Height) / 2);
            // Both null and false lock the border, so only an explicit true leaves the form
            // resizable.
            if (!resizeable.HasValue || !resizeable.Value)
            {
                FormBorderStyle = FormBorderStyle.FixedSingle;
            }

            if (position.HasValue)
            {
                if (position.Value == Position.Center)
                {
                    StartPosition = FormStartPosition.CenterScreen;
                }
                else
                {
                    // Manual start position makes WinForms use Location as set here. Each corner
                    // keeps a 2-pixel gap from the working-area edge. For example, TopRight on a
                    // 1920-wide area with an 836-wide form gives x = 1920 - 836 - 2 = 1082.
                    StartPosition = FormStartPosition.Manual;
                    int screenWidth = Screen.PrimaryScreen.WorkingArea.Width;
                    int screenHeight = Screen.PrimaryScreen.WorkingArea.Height;
                    int padding = 2;
                    switch (position.Value)
                    {
                        case Position.TopLeft:
                            Location = new Point(padding, padding);
                            break;
                        case Position.TopRight:
                            Location = new Point(screenWidth - Width - padding, padding);
                            break;
                        case Position.BottomLeft:
                            Location = new Point(padding, screenHeight - Height - padding);
                            break;
                        case Position.BottomRight:
                            Location = new Point(screenWidth - Width - padding, screenHeight - Height - padding);
                            break;
                    }
                }
            }
            else
            {
                StartPosition = FormStartPosition.CenterScreen;
            }

            //图标设置
            if (getIconFunc != null)
            {
                // The designer sets ShowIcon to false, so the title-bar icon appears only when
                // this function returns a non-null icon.
                var icon = getIconFunc();
                if (icon != null)
                {
                    Icon = icon;
                    ShowIcon = true;
                }
            }
        }

        /// <summary>
        /// Loads the stored URL again. AddQueryParam is called with key _t and the current tick
        /// count, so each reload passes a different value than the one before.
        /// </summary>
        public void ReloadPage()
        {
            var url = _url.AddQueryParam("_t", DateTime.Now.Ticks);
            _webView.Navigate(url);
        }

        /// <summary>
        /// Esc is caught here, before any child control such as the web view can handle it.
        /// Returning true marks the key as handled. All other keys go on to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)//如果是键盘Esc那么关闭本窗口
            {
                Close();
                return true;
            }
            else
                return base.ProcessCmdKey(ref msg, keyData);
        }


        /// <summary>
        /// Docking and navigating happen only once the form is on screen, so the page loads into a
        /// control that already has its final size. The show callback runs after Navigate has been
        /// called.
        /// </summary>
        private void PopUpWindows_Shown(object sender, EventArgs e)
        {
            _webView.Control.Dock = DockStyle.Fill;

            _webView.Navigate(_url);
            _showAction?.Invoke(this);
        }

        private void PopUpWindows_FormClosing(object sender, FormClosingEventArgs e)
        {
            _closingAction?.Invoke(this);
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PopUpWindows));
            SuspendLayout();
            // 
            // PopUpWindows
            // 
            AutoScaleDimensions = new SizeF(8f, 15f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(828, 549);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PopUpWindows";
            ShowIcon = false;
            Text = "窗口名称";
            FormClosing += new FormClosingEventHandler(PopUpWindows_FormClosing);
            Shown += new EventHandler(PopUpWindows_Shown);
            ResumeLayout(false);
        }
    }
}
