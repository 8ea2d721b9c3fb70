using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using Xunit;

namespace NYCCPApp.Tests.SyroRexDialogs
{
    /// <summary>
    /// Needs a display: run under xvfb-run.
    /// </summary>
    public class DialogTests
    {
        /// <summary>
        /// Sends a key down the same path the message loop uses (ProcessCmdKey, IsInputKey,
        /// ProcessDialogKey up to the form).
        /// </summary>
        private static void PressKey(Control target, Keys key)
        {
            Message msg = Message.Create(target.Handle, 0x0100, (IntPtr)key, IntPtr.Zero);
            target.PreProcessMessage(ref msg);
        }

        /// <summary>
        /// Shows the dialog modally, runs act once it is on screen, and returns how it closed.
        /// A dialog still open after 5 s is aborted so a failing test cannot hang.
        /// </summary>
        private static DialogResult ShowAndAct(Form dialog, Action act)
        {
            dialog.Shown += (s, e) => dialog.BeginInvoke(act);
            var guard = new System.Windows.Forms.Timer { Interval = 5000 };
            guard.Tick += (s, e) => { guard.Stop(); dialog.DialogResult = DialogResult.Abort; };
            guard.Start();
            DialogResult result = dialog.ShowDialog();
            guard.Dispose();
            return result;
        }

        [Fact]
        public void EditTextDialog_EnterSubmitsOnlyValidText_EscCancels()
        {
            var checkedTexts = new List<string>();
            using (var dialog = new EditTextDialog("名称", "名称", "", text => { checkedTexts.Add(text); return text.Length > 0; }))
            {
                var textBox = dialog.Controls.OfType<TextBox>().Single();
                bool openAfterRejectedEnter = false;
                DialogResult result = ShowAndAct(dialog, () =>
                {
                    PressKey(textBox, Keys.Enter);
                    openAfterRejectedEnter = dialog.Visible && dialog.DialogResult == DialogResult.None;
                    textBox.Text = "工序A";
                    PressKey(textBox, Keys.Enter);
                });

                Assert.True(openAfterRejectedEnter);
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(new[] { "", "工序A" }, checkedTexts);
                Assert.Equal("工序A", dialog.Content);
            }

            using (var dialog = new EditTextDialog("名称", "名称", "x", text => { checkedTexts.Add(text); return true; }))
            {
                var textBox = dialog.Controls.OfType<TextBox>().Single();
                Assert.Equal(DialogResult.Cancel, ShowAndAct(dialog, () => PressKey(textBox, Keys.Escape)));
                Assert.Equal(2, checkedTexts.Count);
            }
        }

        [Theory]
        [InlineData("第{0}行")]
        [InlineData("第{0}行：确定要打开窗口 确定要打开窗口 确定要打开窗口 确定要打开窗口 确定要打开窗口 确定要打开窗口 确定要打开窗口 确定要打开窗口 确定要打开窗口 确定要打开窗口")]
        public void MessageBoxDialog_AMessageOfManyLines_ShowsEveryLineInsideItsPanel(string line)
        {
            string text = string.Join(Environment.NewLine, Enumerable.Range(1, 12).Select(i => string.Format(line, i)));
            var ctor = typeof(MessageBoxDialog).GetConstructors(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Single();
            using (var dialog = (MessageBoxDialog)ctor.Invoke(new object[] { text, "提示", MessageBoxButtons.OK, MessageBoxIcon.None }))
            {
                var label = dialog.Controls.Find("MessageLabel", true).Single();
                var panel = label.Parent;
                int labelRight = 0, labelBottom = 0, panelWidth = 0, panelInnerBottom = 0;
                ShowAndAct(dialog, () =>
                {
                    labelRight = label.Right;
                    labelBottom = label.Bottom;
                    panelWidth = panel.ClientSize.Width;
                    panelInnerBottom = panel.ClientSize.Height - panel.Padding.Bottom;
                    dialog.DialogResult = DialogResult.OK;
                });

                Assert.True(label.Height >= label.GetPreferredSize(new System.Drawing.Size(label.Width, 0)).Height);
                Assert.True(labelRight <= panelWidth, labelRight + " > " + panelWidth);
                Assert.True(labelBottom <= panelInnerBottom, labelBottom + " > " + panelInnerBottom);
            }
        }

        [Fact]
        public void LoadingTaskForm_Inline_InATabNotShownYet_TakesItsOverlayAwayWhenDone()
        {
            using (var main = new Form())
            {
                var tabs = new TabControl();
                var notShown = new TabPage();
                tabs.TabPages.Add(new TabPage());
                tabs.TabPages.Add(notShown);
                main.Controls.Add(tabs);
                main.Show();
                bool completed = false;

                LoadingTaskForm.StartInline(notShown, "加载", false, (progressReport, checkCancel, form) => { }, form => completed = true);
                var until = DateTime.Now.AddSeconds(10);
                while (!completed && DateTime.Now < until)
                {
                    Application.DoEvents();
                }

                Assert.True(completed);
                Assert.Empty(notShown.Controls);
            }
        }

        [Fact]
        public void ProgressTaskForm_RunsWorkOffTheUiThread_ThenCompletes_AndReportsErrors()
        {
            int uiThread = Thread.CurrentThread.ManagedThreadId;
            int workThread = uiThread;
            var calls = new List<string>();
            ProgressTaskForm.Start("处理", true, (progressReport, checkCancel, form) =>
            {
                workThread = Thread.CurrentThread.ManagedThreadId;
                progressReport(50, "一半");
                calls.Add("work");
            }, form => calls.Add("complete"), (ex, form) => calls.Add("error"));

            Exception caught = null;
            ProgressTaskForm.Start("处理", false, (progressReport, checkCancel, form) =>
            {
                throw new InvalidOperationException("坏了");
            }, form => calls.Add("complete"), (ex, form) => caught = ex);

            Assert.NotEqual(uiThread, workThread);
            Assert.Equal(new[] { "work", "complete" }, calls);
            Assert.Equal("坏了", caught?.Message);
        }
    }
}
