/*
 * Shows a modal message box built as a form. The static Show methods create it, pick a start
 * position and return the DialogResult from ShowDialog. The private constructor widens the form
 * for long text up to a cap, wraps the label to the new width and grows the form's height to fit.
 * It then replaces the designer's buttons with a centered row for the requested MessageBoxButtons
 * set. Each button's click sets the matching DialogResult and closes the form, which ends
 * ShowDialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SyroRex.WinForm.Dialogs
{
    public class MessageBoxDialog : Form
    {
        /// <summary>
        /// 显示消息对话框
        /// </summary>
        /// <param name="text">文本</param>
        /// <param name="capation">标题</param>
        /// <param name="buttons">按钮</param>
        /// <param name="icon">图标</param>
        /// <returns></returns>
        public static DialogResult Show(string text, string capation = "提示", MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None)
        {
            // Has no owner, so the box is centered on the screen. Closing it from the title bar
            // makes ShowDialog return Cancel.
            var dlg = new MessageBoxDialog(text, capation, buttons, icon);
            dlg.StartPosition = FormStartPosition.CenterScreen;
            return dlg.ShowDialog();
        }

        /// <summary>
        /// 显示消息对话框
        /// </summary>
        /// <param name="owner">所有者控件</param>
        /// <param name="text">文本</param>
        /// <param name="capation">标题</param>
        /// <param name="buttons">按钮</param>
        /// <param name="icon">图标</param>
        /// <returns></returns>
        public static DialogResult Show(IWin32Window owner, string text, string capation = "提示", MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None)
        {
            var dlg = new MessageBoxDialog(text, capation, buttons, icon);
            // A null owner falls back to the ownerless, screen-centered display. Otherwise the box
            // is centered on its owner and stays on top of it while open.
            if (owner != null)
            {
                dlg.StartPosition = FormStartPosition.CenterParent;
                return dlg.ShowDialog(owner);
            }
            else
            {
                dlg.StartPosition = FormStartPosition.CenterScreen;
                return dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Must be constructed before it is shown, since all sizing reads control sizes just after
        /// InitializeComponent and the label's new text.
        /// </summary>
        private MessageBoxDialog(string text, string capation, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            this.InitializeComponent();
            this.Text = capation;
            this.MessageLabel.Text = text;

            // machWidth is the panel's inner width, and per is how many times wider than that the
            // auto-sized label is. A value above 1 means the text overflows one line.
            int machWidth = TopPanel.Width - TopPanel.Padding.Left - TopPanel.Padding.Right;
            double per = MessageLabel.Width * 1.0 / machWidth;
            int lineCount = MessageLabel.Height;
            if (per > 1)
            {
                // The new form width is the label's full width plus the panel's and the form's
                // horizontal padding, capped at 700. For example, the designer's 905-wide label
                // with 10 px of padding on each side asks for at least 925 and is cut to 700.
                int port = MessageLabel.Width + TopPanel.Padding.Left + TopPanel.Padding.Right + this.Padding.Left + this.Padding.Right;
                if (port > 700)
                {
                    port = 700;
                }
                this.Width = port;
                // The Fill-docked TopPanel has followed the new form width. AutoSize is turned off
                // first, as an auto-sized label keeps its own size, so the label takes the panel's
                // inner width, the text wraps inside it, and it takes the wrapped text's height.
                MessageLabel.AutoSize = false;
                MessageLabel.Width = TopPanel.Width - TopPanel.Padding.Left - TopPanel.Padding.Right;
                MessageLabel.Height = MessageLabel.GetPreferredSize(new Size(MessageLabel.Width, 0)).Height;
            }
            // The form grows by what the label reaches below the panel's inner area, so every
            // line of the text shows.
            this.Height += Math.Max(0, MessageLabel.Bottom - (TopPanel.Height - TopPanel.Padding.Bottom));

            // Removes the designer's placeholder buttons, so only the set built below appears.
            // The buttons below take their size: Mono scales the form to its font at the end of
            // InitializeComponent, before they exist, and draws no caption that overflows a button.
            this.BottomPanel.Controls.Clear();

            // Each case centers its row horizontally with 10 px gaps and centers it vertically in
            // the bottom panel. With the designer sizes of 284 by 50 and 75 by 23 buttons, a lone
            // OK button lands at (104, 13). For OKCancel the buttons land at x 62 and 147.
            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    Button okButton = new Button { Size = button5.Size };
                    okButton.Text = "确定";
                    BottomPanel.Controls.Add(okButton);
                    okButton.Location = new Point((BottomPanel.Width - okButton.Width) / 2, (BottomPanel.Height - okButton.Height)/2);
                    // Setting DialogResult before Close makes ShowDialog return this value.
                    okButton.Click += (object sender, EventArgs e) =>
                    {
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    };
                    break;
                
                case MessageBoxButtons.OKCancel:
                    Button okButton1 = new Button { Size = button5.Size };
                    okButton1.Text = "确定";
                    Button cancelButton = new Button { Size = button5.Size };
                    cancelButton.Text = "取消";
                    BottomPanel.Controls.Add(okButton1);
                    BottomPanel.Controls.Add(cancelButton);
                    okButton1.Location = new Point((BottomPanel.Width - okButton1.Width - cancelButton.Width - 10) / 2, (BottomPanel.Height - okButton1.Height) / 2);
                    cancelButton.Location = new Point(okButton1.Location.X + okButton1.Width + 10, (BottomPanel.Height - cancelButton.Height) / 2);
                    okButton1.Click += (object sender, EventArgs e) =>
                    {
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    };
                    cancelButton.Click += (object sender, EventArgs e) =>
                    {
                        this.DialogResult = DialogResult.Cancel;
                        this.Close();
                    };
                    break;
                // Three buttons need two 10 px gaps, hence the 20 subtracted when centering.
                case MessageBoxButtons.YesNoCancel:
                    Button yesButton3 = new Button { Size = button5.Size };
                    yesButton3.Text = "是";
                    Button noButton3 = new Button { Size = button5.Size };
                    noButton3.Text = "否";
                    Button cancelButton3 = new Button { Size = button5.Size };
                    cancelButton3.Text = "取消";
                    BottomPanel.Controls.Add(yesButton3);
                    BottomPanel.Controls.Add(noButton3);
                    BottomPanel.Controls.Add(cancelButton3);
                    yesButton3.Location = new Point((BottomPanel.Width - yesButton3.Width - noButton3.Width - cancelButton3.Width - 20) / 2, (BottomPanel.Height - yesButton3.Height) / 2);
                    noButton3.Location = new Point(yesButton3.Location.X + yesButton3.Width + 10, (BottomPanel.Height - noButton3.Height) / 2);
                    cancelButton3.Location = new Point(noButton3.Location.X + noButton3.Width + 10, (BottomPanel.Height - cancelButton3.Height) / 2);
                    yesButton3.Click += (object sender, EventArgs e) =>
                    {
                        this.DialogResult = DialogResult.Yes;
                        this.Close();
                    };
                    noButton3.Click += (object sender, EventArgs e) =>
                    {
                        this.DialogResult = DialogResult.No;
                        this.Close();
                    };
                    cancelButton3.Click += (object sender, EventArgs e) =>
                    {
                        this.DialogResult = DialogResult.Cancel;
                        this.Close();
                    };
                    break;
                case MessageBoxButtons.YesNo:
                    Button yesButton2 = new Button { Size = button5.Size };
                    yesButton2.Text = "是";
                    Button noButton2 = new Button { Size = button5.Size };
                    noButton2.Text = "否";
                    BottomPanel.Controls.Add(yesButton2);
                    BottomPanel.Controls.Add(noButton2);
                    yesButton2.Location = new Point((BottomPanel.Width - yesButton2.Width - noButton2.Width - 10) / 2, (BottomPanel.Height - yesButton2.Height) / 2);
                    noButton2.Location = new Point(yesButton2.Location.X + yesButton2.Width + 10, (BottomPanel.Height - noButton2.Height) / 2);
                    yesButton2.Click += (object sender, EventArgs e) =>
                    {
                        this.DialogResult = DialogResult.Yes;
                        this.Close();
                    };
                    noButton2.Click += (object sender, EventArgs e) =>
                    {
                        this.DialogResult = DialogResult.No;
                        this.Close();
                    };
                    break;
                // Like the two-button cases above, the row's width is both buttons plus one 10 px
                // gap, halved to find the left edge.
                case MessageBoxButtons.RetryCancel:
                    Button retryButton4 = new Button { Size = button5.Size };
                    retryButton4.Text = "重试";
                    Button cancelButton4 = new Button { Size = button5.Size };
                    cancelButton4.Text = "取消";
                    BottomPanel.Controls.Add(retryButton4);
                    BottomPanel.Controls.Add(cancelButton4);
                    retryButton4.Location = new Point((BottomPanel.Width - retryButton4.Width - cancelButton4.Width - 10) / 2, (BottomPanel.Height - retryButton4.Height) / 2);
                    cancelButton4.Location = new Point(retryButton4.Location.X + retryButton4.Width + 10, (BottomPanel.Height - cancelButton4.Height) / 2);
                    retryButton4.Click += (object sender, EventArgs e) =>
                    {
                        this.DialogResult = DialogResult.Retry;
                        this.Close();
                    };
                    cancelButton4.Click += (object sender, EventArgs e) =>
                    {
                        this.DialogResult = DialogResult.Cancel;
                        this.Close();
                    };
                    break;
                // The three-button layout again, with Abort, Retry and Ignore in that order from
                // left to right.
                case MessageBoxButtons.AbortRetryIgnore:
                    Button abortButton5 = new Button { Size = button5.Size };
                    abortButton5.Text = "中止";
                    Button retryButton5 = new Button { Size = button5.Size };
                    retryButton5.Text = "重试";
                    Button ignoreButton5 = new Button { Size = button5.Size };
                    ignoreButton5.Text = "忽略";
                    BottomPanel.Controls.Add(abortButton5);
                    BottomPanel.Controls.Add(retryButton5);
                    BottomPanel.Controls.Add(ignoreButton5);
                    abortButton5.Location = new Point((BottomPanel.Width - abortButton5.Width - retryButton5.Width - ignoreButton5.Width - 20) / 2, (BottomPanel.Height - abortButton5.Height) / 2);
                    retryButton5.Location = new Point(abortButton5.Location.X + abortButton5.Width + 10, (BottomPanel.Height - retryButton5.Height) / 2);
                    ignoreButton5.Location = new Point(retryButton5.Location.X + retryButton5.Width + 10, (BottomPanel.Height - ignoreButton5.Height) / 2);
                    abortButton5.Click += (object sender, EventArgs e) =>
                    {
                        this.DialogResult = DialogResult.Abort;
                        this.Close();
                    };
                    retryButton5.Click += (object sender, EventArgs e) =>
                    {
                        this.DialogResult = DialogResult.Retry;
                        this.Close();
                    };
                    ignoreButton5.Click += (object sender, EventArgs e) =>
                    {
                        this.DialogResult = DialogResult.Ignore;
                        this.Close();
                    };
                    break;
                // Any MessageBoxButtons value not handled above, including a cast integer, throws
                // before the box is shown.
                default:
                    throw new ArgumentOutOfRangeException("buttons");
            }
        }
        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        private Panel BottomPanel;
        private Panel TopPanel;
        private Button button6;
        /// <summary>
        /// Kept only as a size template: it is removed from the panel in the constructor, but its
        /// size is still read for every new button.
        /// </summary>
        private Button button5;
        private Label MessageLabel;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.BottomPanel = new System.Windows.Forms.Panel();
            this.button6 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.TopPanel = new System.Windows.Forms.Panel();
            this.MessageLabel = new System.Windows.Forms.Label();
            this.BottomPanel.SuspendLayout();
            this.TopPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // BottomPanel
            // 
            this.BottomPanel.Controls.Add(this.button6);
            this.BottomPanel.Controls.Add(this.button5);
            this.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BottomPanel.Location = new System.Drawing.Point(0, 69);
            this.BottomPanel.Name = "BottomPanel";
            this.BottomPanel.Size = new System.Drawing.Size(284, 50);
            this.BottomPanel.TabIndex = 0;
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(164, 13);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(75, 23);
            this.button6.TabIndex = 4;
            this.button6.Text = "取消";
            this.button6.UseVisualStyleBackColor = true;
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(72, 13);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(75, 23);
            this.button5.TabIndex = 3;
            this.button5.Text = "确定";
            this.button5.UseVisualStyleBackColor = true;
            // 
            // TopPanel
            // 
            this.TopPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.TopPanel.Controls.Add(this.MessageLabel);
            this.TopPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TopPanel.Location = new System.Drawing.Point(0, 0);
            this.TopPanel.Name = "TopPanel";
            this.TopPanel.Padding = new System.Windows.Forms.Padding(10);
            this.TopPanel.Size = new System.Drawing.Size(284, 69);
            this.TopPanel.TabIndex = 4;
            // 
            // MessageLabel
            // 
            this.MessageLabel.AutoSize = true;
            this.MessageLabel.Location = new System.Drawing.Point(10, 10);
            this.MessageLabel.Name = "MessageLabel";
            this.MessageLabel.Size = new System.Drawing.Size(905, 12);
            this.MessageLabel.TabIndex = 0;
            this.MessageLabel.Text = "确定要打开窗口 确定要打开窗口 确定要打开窗口 确定要打开窗口 确定要打开窗口 确定要打开窗口 确定要打开窗口 确定要打开窗口 确定要打开窗口 确定要打开窗口 ";
            // 
            // MessageBoxDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 119);
            this.Controls.Add(this.TopPanel);
            this.Controls.Add(this.BottomPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 158);
            this.Name = "MessageBoxDialog";
            this.ShowIcon = false;
            this.Text = "MessageBoxDialog";
            this.BottomPanel.ResumeLayout(false);
            this.TopPanel.ResumeLayout(false);
            this.TopPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
