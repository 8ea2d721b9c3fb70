/*
 * Shows a modal dialog offering caller-defined buttons, each tied to a result code and optionally
 * a shortcut key. The constructor makes one button per item, sizes the form to the wider of the
 * text and the button row, and centers both. Clicking a button or pressing an item's key stores
 * that item's code and sets DialogResult to OK, which ends the modal show. ShowMessageDialog then
 * returns the stored code, or null if none was chosen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SyroRex.Extensions;
using SyroRex.Delegates;
using SyroRex.Utils;

namespace SyroRex.WinForm.Dialogs
{
    public partial class MessageDialog : Form
    {
        /// <summary>
        /// Space added on each side of every button, so adjacent buttons end up 10 px apart.
        /// </summary>
        const int BUTTON_MARGIN = 5;
        /// <summary>
        /// Space added on each side of the wider of the label and the button row when computing the
        /// form width.
        /// </summary>
        const int FORM_SPACING = 15;

        /// <summary>
        /// A null or empty item list throws ArgumentException or one of its subclasses. The list is
        /// copied so that later key lookups do not depend on the caller's collection.
        /// </summary>
        public MessageDialog(string text, IEnumerable<ButtonItem> buttonItems, string caption = "提示")
        {
            InitializeComponent();
            if (buttonItems == null)
            {
                throw new ArgumentNullException("buttonItems");
            }
            _buttonItems = new List<ButtonItem>(buttonItems);
            if (_buttonItems.Count == 0)
            {
                throw new ArgumentException("buttonItems is empty");
            }
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Text = caption;
            this.TextLabel.Text = text;
            List<Button> renderButtons = new List<Button>();
            foreach (ButtonItem buttonItem in buttonItems)
            {
                Button button = new Button();
                button.AutoSize = true;
                button.Text = buttonItem.Text;
                button.Tag = buttonItem.Code;
                button.Size = new System.Drawing.Size(80, 28);
                // The code travels in the button's Tag. Setting DialogResult ends ShowDialog
                // without an explicit Close.
                button.Click += (object sender, EventArgs e) =>
                {
                    _result = ((Button)sender).Tag as string;
                    this.DialogResult = DialogResult.OK;
                };
                ButtonPanel.Controls.Add(button);
                renderButtons.Add(button);
            }
            if (renderButtons.Count == 0)
            {
                throw new ArgumentNullException("buttonItems");
            }

            int messageLablabelWidth = this.TextLabel.Width;
            // For example, with two 80-wide buttons each takes 80 + 5 + 5 = 90, so the row is 180.
            // Against a 49-wide label the form is max(49, 180) + 30 = 210 wide.
            int renderButtonsWidth = CollectionUtils.Sum(renderButtons, (Button button) => button.Width + BUTTON_MARGIN + BUTTON_MARGIN);
            int formWidth = Math.Max(messageLablabelWidth, renderButtonsWidth) + FORM_SPACING + FORM_SPACING;
            this.Width = formWidth;


            // Continuing the example, the label moves to x (210 - 49) / 2 = 80 and the row starts
            // at left = (210 - 180) / 2 = 15. The buttons then land at x 20 and 110.
            TextLabel.Location = new Point((formWidth - messageLablabelWidth) / 2, this.TextLabel.Location.Y);
            int left = (formWidth - renderButtonsWidth) / 2;
            int top = 13;
            int offset = 0;
            foreach (Button button in renderButtons)
            {
                button.Location = new System.Drawing.Point(left + offset + BUTTON_MARGIN, top);
                offset += button.Width + BUTTON_MARGIN + BUTTON_MARGIN;
            }
        }

        private List<ButtonItem> _buttonItems;

        /// <summary>
        /// Every item whose key matches the pressed keys stores its code, so with duplicate keys
        /// the last matching item in the list wins. The key is still passed on to the base handling
        /// afterwards.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            foreach (ButtonItem item in _buttonItems)
            {
                if (item.Key.HasValue && item.Key.Value == keyData)
                {
                    _result = item.Code;
                    this.DialogResult = DialogResult.OK;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }


        /// <summary>
        /// Stays null until a button or a shortcut key sets it, so closing the dialog any other way
        /// yields null.
        /// </summary>
        private string _result;

        public string ShowMessageDialog(IWin32Window owner)
        {
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowDialog(owner);
            return _result;
        }

        public string ShowMessageDialog()
        {
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowDialog();
            return _result;
        }

        public class ButtonItem
        {
            public string Code { get; set; }
            public string Text { get; set; }
            public Keys? Key { get; set; }
        }

        /// <summary>
        /// Builds, shows and disposes the dialog inside owner.Invoke. It returns the chosen code,
        /// or null.
        /// </summary>
        public static string ShowMessageAndGetResultCode(Control owner, string text, IEnumerable<ButtonItem> buttonItems)
        {
            return owner.Invoke(() =>
            {

                using (var dlg = new MessageDialog(text: text, buttonItems: buttonItems))
                {
                    dlg.StartPosition = FormStartPosition.CenterScreen;
                    return dlg.ShowMessageDialog(owner);
                }
            });
        }

        /// <summary>
        /// Does the same as the overload above, for buttons passed inline as params.
        /// </summary>
        public static string ShowMessageAndGetResultCode(Control owner, string text, params ButtonItem[] buttonItems)
        {
            return owner.Invoke(() =>
            {

                using (var dlg = new MessageDialog(text: text, buttonItems: buttonItems))
                {
                    dlg.StartPosition = FormStartPosition.CenterScreen;
                    return dlg.ShowMessageDialog(owner);
                }
            });
        }
    }
}
