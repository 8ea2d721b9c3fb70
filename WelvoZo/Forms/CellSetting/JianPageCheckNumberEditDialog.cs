/*
 * Lets the user pick how a check page's sample size is set: a multiple with a lower bound, a fixed
 * count, a second fixed count, full checking or tally sampling. The constructor preselects one
 * mode from its arguments and fills every text box it has a value for. Each mode change runs
 * UpdateState, which enables only that mode's inputs. Submit, run by the confirm button or
 * EnterHandler, clears all results, stores the chosen mode's parsed values and sets DialogResult
 * to OK, after which callers read the result properties.
 */
using System;
using System.Windows.Forms;

namespace WelvoZo.Forms.CellSetting
{
    /// <summary>
    /// 检验页抽检数量编辑界面
    /// </summary>
    public partial class JianPageCheckNumberEditDialog : SyroRex.WinForm.Dialogs.DialogBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public JianPageCheckNumberEditDialog(bool isFull, bool isTally, double? multiple = null, double? minNumber = null, double? number = null,double? number2=null)
        {
            // Must run first: it creates the controls and attaches the CheckedChanged handlers, so
            // the Checked assignments below already run UpdateState.
            InitializeComponent();
            // Mode precedence is isFull, then isTally, then number, then number2, else multiple;
            // e.g. isFull=false, isTally=false, number=null, number2=5 selects
            // Number2CheckRadioButton.
            if (isFull)
            {
                FullCheckRadioButton.Checked = true;
            }
            else if (isTally)
            {
                TallyRadioButton.Checked = true;
            }
            else if (number != null)
            {
                NumberCheckRadioButton.Checked = true;
            }
            else if (number2 != null)
            {
                Number2CheckRadioButton.Checked = true;
            }
            else
            {
                MultipleCheckRadioButton.Checked = true;
            }
            // Boxes are filled for every non-null value, not only the selected mode, so switching
            // modes still shows the earlier values.
            if (number != null)
            {
                NumberTextBox.Text = number.Value.ToString();
            }
            if (number2 != null)
            {
                Number2TextBox.Text = number2.Value.ToString();
            }
            if (multiple != null)
            {
                MultipleTextBox.Text = multiple.Value.ToString();
            }
            if (minNumber != null)
            {
                MinNumberTextBox.Text = minNumber.Value.ToString();
            }
            else
            {
                // With no minimum supplied, the multiple mode starts with a lower bound of 1.
                MinNumberTextBox.Text = "1";
            }
        }
        /// <summary>
        /// Result fields, written only by Submit and exposed through the read-only properties
        /// below.
        /// </summary>
        bool _isFull;
        bool _isTally;
        double? _multiple;
        double? _minNumber;
        double? _number;

        double? _number2;
        /// <summary>
        /// Disables every input and label, then re-enables only the group of the checked radio
        /// button; full and tally modes leave all inputs disabled. TallyRadioButton has no handler
        /// of its own, but selecting it unchecks another radio whose handler runs this.
        /// </summary>
        void UpdateState()
        {
            MultipleTextBox.Enabled = false;
            MinNumberTextBox.Enabled = false;
            NumberTextBox.Enabled = false;
            Number2TextBox.Enabled =false;
            MultipleCheckLabel.Enabled = false;
            MinCheckNumberLabel.Enabled = false;
            CheckNumberLabel.Enabled = false;
            CheckNumber2Label.Enabled = false;
            if (MultipleCheckRadioButton.Checked)
            {
                MultipleTextBox.Enabled = true;
                MinNumberTextBox.Enabled = true;
                MultipleCheckLabel.Enabled = true;
                MinCheckNumberLabel.Enabled = true;
                // Focus only succeeds once the form is visible, which is why Shown runs this
                // again.
                MultipleTextBox.Focus();
            }
            else if (NumberCheckRadioButton.Checked)
            {
                NumberTextBox.Enabled = true;
                CheckNumberLabel.Enabled = true;
                NumberTextBox.Focus();
            }
            else if (Number2CheckRadioButton.Checked)
            {
                Number2TextBox.Enabled =true;
                CheckNumber2Label.Enabled = true;
                Number2TextBox.Focus();
            }
        }
        void Submit()
        {
            // Cleared first so only the chosen mode's values are non-null afterwards; a failed
            // parse returns with these already cleared.
            _isFull = false;
            _isTally = false;
            _multiple = null;
            _minNumber = null;
            _number = null;
            _number2 = null;
            if (FullCheckRadioButton.Checked)
            {
                _isFull = true;
            }
            else if (TallyRadioButton.Checked)
            {
                _isTally = true;
            }
            else if (MultipleCheckRadioButton.Checked)
            {
                double d;
                // double.TryParse follows the current culture; an empty box or text like "abc"
                // fails, shows a message and leaves the dialog open without setting DialogResult.
                if (double.TryParse(MultipleTextBox.Text, out d))
                {
                    _multiple = d;
                }
                else
                {
                    SyroRex.WinForm.Dialogs.MessageBoxDialog.Show(this, "请填写正确的数值", "提示");
                    MultipleTextBox.Focus();
                    return;
                }
                // If the multiple parsed but this fails, _multiple stays set while _minNumber is
                // null until a later successful Submit.
                if (double.TryParse(MinNumberTextBox.Text, out d))
                {
                    _minNumber = d;
                }
                else
                {
                    SyroRex.WinForm.Dialogs.MessageBoxDialog.Show(this, "请填写正确的数值", "提示");
                    MinNumberTextBox.Focus();
                    return;
                }
            }
            else if (NumberCheckRadioButton.Checked)
            {
                double d;
                if (double.TryParse(NumberTextBox.Text, out d))
                {
                    _number = d;
                }
                else
                {
                    SyroRex.WinForm.Dialogs.MessageBoxDialog.Show(this, "请填写正确的数值", "提示");
                    NumberTextBox.Focus();
                    return;
                }

            }
            else if (Number2CheckRadioButton.Checked)
            {
                double d;
                if (double.TryParse(Number2TextBox.Text, out d))
                {
                    _number2 = d;
                }
                else
                {
                    SyroRex.WinForm.Dialogs.MessageBoxDialog.Show(this, "请填写正确的数值", "提示");
                    Number2TextBox.Focus();
                    return;
                }

            }
            else
            {
                // Reached only when none of the five radio buttons is checked.
                throw new InvalidOperationException();
            }
            // Set only after every required value parsed; for a modal dialog this closes it with
            // OK.
            this.DialogResult = DialogResult.OK;
        }

        
        private void JianPageCheckNumberEditDialog_Shown(object sender, EventArgs e)
        {
            UpdateState();
        }

        private void MultipleCheckRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateState();
        }

        private void NumberCheckRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateState();
        }

        private void Number2CheckRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateState();
        }

        private void FullCheckRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateState();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Submit();
        }
        /// <summary>
        /// Uses the same Submit as the confirm button, so both paths apply identical validation.
        /// </summary>
        protected override void EnterHandler()
        {
            Submit();
        }
        /// <summary>
        /// 是否全部检查
        /// </summary>
        public bool IsCheckFull { get { return _isFull; } }
        /// <summary>
        /// 是否计数检查
        /// </summary>
        public bool IsTally { get { return _isTally; } }
        /// <summary>
        /// 检查倍数
        /// </summary>
        public double? CheckMultiple { get { return _multiple; } }
        /// <summary>
        /// 最小检查数量
        /// </summary>
        public double? MinCheckNumber { get { return _minNumber; } }
        /// <summary>
        /// 检查数量
        /// </summary>
        public double? CheckNumber { get { return _number; } }

        public double? CheckNumber2 { get { return _number2; } }
    }
}
