/*
 * Shows a one-line text prompt with a title, a label, an editable value and an optional
 * description, confirmed with the submit button or Enter. Each constructor goes through Init and
 * then stores at most one callback. Submit is shared by the button click and EnterHandler, and it
 * runs whichever callback is set to decide whether the dialog closes with OK. When shown, the
 * dialog lays its controls out again around the label's real width and sizes itself to fit.
 * Callers read the entered text from Content.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SyroRex.Delegates;
using SyroRex.Exceptions;

namespace SyroRex.WinForm.Dialogs
{
    public partial class EditTextDialog : DialogBase
    {
        /// <summary>
        /// Checked first in Submit: a true return closes with OK, and false keeps the dialog open
        /// with focus back in the text box.
        /// </summary>
        private XFunc<bool, string> _validateFunc = null;
        /// <summary>
        /// Checked second: the dialog closes with OK unless the action throws a BizException.
        /// </summary>
        private Action<string> _validateAction = null;
        /// <summary>
        /// Checked last: it receives the dialog itself and the text, and Submit never sets
        /// DialogResult for it, so it decides whether the form closes.
        /// </summary>
        private XAction<System.Windows.Forms.Form, string> _doAction = null;
        /// <summary>
        /// The new modifier hides Form.CancelButton, so the designer's assignment fills this field
        /// rather than the form's cancel-button property. A click still closes the form with Cancel
        /// through the button's own DialogResult.
        /// </summary>
        private new System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.Button SubmitButton;
        private System.Windows.Forms.Label Label;
        private System.Windows.Forms.TextBox TextBox;
        private System.Windows.Forms.Label DescriptionLabel;

        /// <summary>
        /// InitializeComponent must come first, since every control field is null until it runs.
        /// </summary>
        private void Init(string title, string label, string value, string description = null)
        {
            InitializeComponent();
            this.Text = title;
            this.Label.Text = label;
            this.TextBox.Text = value;
            // A null or empty description hides the label, and the Shown handler then moves the
            // buttons up into its place.
            if (!string.IsNullOrEmpty(description))
            {
                this.DescriptionLabel.Text = description;
            }
            else
            {
                this.DescriptionLabel.Visible = false;
            }
        }

        public EditTextDialog(string title, string label)
        {
            Init(title, label, null, null);
        }

        public EditTextDialog(string title, string label, string value)
        {
            Init(title, label, value, null);
        }

        public EditTextDialog(string title, string label, string value, string description)
        {
            Init(title, label, value, description);
        }

        public EditTextDialog(string title, string label, string value, XFunc<bool, string> validateFunc)
        {
            Init(title, label, value, null);
            this._validateFunc = validateFunc;
        }

        public EditTextDialog(string title, string label, string value, Action<string> validateAction)
        {
            Init(title, label, value, null);
            this._validateAction = validateAction;
        }

        public EditTextDialog(string title, string label, string value, string description, Action<string> validateAction)
        {
            Init(title, label, value, description);
            this._validateAction = validateAction;
        }

        public EditTextDialog(XAction<System.Windows.Forms.Form, string> doAction, string title, string label, string value = null, string description = null)
        {
            Init(title, label, value, description);
            this._doAction = doAction;
        }
        
        /// <summary>
        /// The callbacks are tested in a fixed order, but each constructor sets at most one of
        /// them, so only one branch applies. With none set, the dialog simply closes with OK.
        /// </summary>
        private void Submit()
        {
            if (_validateFunc != null)
            {
                bool success = true;
                success = this._validateFunc(Content);
                if (success)
                {
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    this.TextBox.Focus();
                }
            }
            else if (_validateAction != null)
            {
                try
                {
                    this._validateAction(Content);
                }
                catch (BizException exc)
                {
                    MessageBoxDialog.Show(this, exc.Message, "提示");
                    this.TextBox.Focus();
                    return;
                }
                this.DialogResult = DialogResult.OK;
                
            }
            else if (this._doAction != null)
            {
                // On a BizException the message is shown and the dialog stays open. On success
                // nothing here closes it.
                try
                {
                    this._doAction(this, this.Content);
                }
                catch (BizException exc)
                {
                    MessageBoxDialog.Show(this, exc.Message, "提示");
                }
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// 文本内容
        /// </summary>
        public string Content
        {
            get
            {
                return TextBox.Text;
            }
            set
            {
                TextBox.Text = value;
            }
        }

        /// <summary>
        /// Recomputes the layout from the controls' actual sizes, because the label text set in
        /// Init changes the auto-sized label's width. With the designer label at x 10 and width 29,
        /// the text box moves to x 44. Without a description, the buttons sit at y 11 + 21 + 10 =
        /// 42, and Cancel sits 75 + 10 to the right of Submit.
        /// </summary>
        private void EditTextDialog_Shown(object sender, EventArgs e)
        {
            TextBox.Location = new Point(Label.Location.X + Label.Width + 5, TextBox.Location.Y);
            if (DescriptionLabel.Visible)
            {
                DescriptionLabel.Location = new Point(TextBox.Location.X, TextBox.Location.Y + TextBox.Height + 10);
                SubmitButton.Location = new Point(DescriptionLabel.Location.X, DescriptionLabel.Location.Y + DescriptionLabel.Height + 10);
            }
            else
            {
                SubmitButton.Location = new Point(TextBox.Location.X, TextBox.Location.Y + TextBox.Height + 10);
            }
            CancelButton.Location = new Point(SubmitButton.Location.X + SubmitButton.Width + 10, SubmitButton.Location.Y);

            // Sizes the form to the text box's right edge plus its margins and 20 px. With default
            // margins of 3 that gives 44 + 200 + 6 + 20 = 270, and the height becomes 42 + 23 + 6
            // + 40 = 111.
            this.Width = TextBox.Location.X + TextBox.Width + TextBox.Margin.Left + TextBox.Margin.Right + 20;
            this.Height = SubmitButton.Location.Y + SubmitButton.Height + SubmitButton.Margin.Top + SubmitButton.Margin.Bottom + 40;

            TextBox.Focus();
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            Submit();
        }

        /// <summary>
        /// Overrides the base dialog's Enter handling so that Enter behaves exactly like the submit
        /// button.
        /// </summary>
        protected override void EnterHandler()
        {
            Submit();
        }
    }
}
