/*
 * Shows a modal dialog for choosing how an amount is set: a multiple with a minimum, a fixed
 * amount, a between value, an expression with a minimum, or tally. The constructor fills the
 * controls from an existing AmountSetting, or from defaults when none is given. The Shown and
 * CheckedChanged events call UpdateState so that only the checked rule's inputs are enabled. The
 * OK button and the Enter key both call Submit, which parses the inputs, builds a new
 * AmountSetting, publishes it and closes the dialog with OK. Callers read AmountSetting only after
 * that OK result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyroRex.WinForm.Dialogs;
using BraroRia.GongLus;

namespace WelvoZo.Forms.CellSetting
{
    /// <summary>
    /// Every rule's inputs exist together on the form. The checked radio button alone decides which
    /// inputs Submit reads, so disabled boxes may still hold stale text that is ignored.
    /// </summary>
    public class GongLuPageCheckNumberEditDialog : DialogBase
    {
        /// <summary>
        /// Each rule's radio button is added straight to the form, so all five share one container
        /// and checking one unchecks the others.
        /// </summary>
        private System.Windows.Forms.RadioButton MultipleCheckRadioButton;
        private System.Windows.Forms.RadioButton NumberCheckRadioButton;
        /// <summary>
        /// Parsed as the Amount of the fixed-amount rule.
        /// </summary>
        private System.Windows.Forms.TextBox NumberTextBox;
        /// <summary>
        /// Parsed as the Multiple of the multiple rule, and paired with MinNumberTextBox as its
        /// minimum.
        /// </summary>
        private System.Windows.Forms.TextBox MultipleTextBox;
        private System.Windows.Forms.Label MultipleCheckLabel;
        private System.Windows.Forms.Label MinCheckNumberLabel;
        private System.Windows.Forms.TextBox MinNumberTextBox;
        private System.Windows.Forms.Label CheckNumberLabel;
        private System.Windows.Forms.Button button1;
        /// <summary>
        /// This button has no CheckedChanged handler. Choosing it still refreshes the state through
        /// the handler of the button it unchecks.
        /// </summary>
        private System.Windows.Forms.RadioButton TallyRadioButton;
        private System.Windows.Forms.Label CheckNumber2Label;
        /// <summary>
        /// Also written to Amount, the same field the fixed-amount rule uses. Only the Type tells
        /// the two rules apart.
        /// </summary>
        private System.Windows.Forms.TextBox BetweenNumberTextBox;
        private System.Windows.Forms.RadioButton BetweenCheckRadioButton;
        private System.Windows.Forms.RadioButton ExpressionRadioButton;
        private System.Windows.Forms.TextBox ExpressionTextBox;
        /// <summary>
        /// Minimum for the expression rule, stored in the same MinAmount field the multiple rule
        /// uses.
        /// </summary>
        private System.Windows.Forms.TextBox MinNumber2TextBox;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Stays null here because InitializeComponent adds no components, so Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Everything is disabled first, then only the checked rule's inputs are enabled. Tally
        /// enables nothing. A checked-state change fires for both the old and the new button, so
        /// this may run twice. That is harmless because each run rebuilds the state from scratch.
        /// </summary>
        private void UpdateState()
        {
            this.MultipleTextBox.Enabled = false;
            this.MinNumberTextBox.Enabled = false;
            this.NumberTextBox.Enabled = false;
            this.BetweenNumberTextBox.Enabled = false;
            this.MultipleCheckLabel.Enabled = false;
            this.MinCheckNumberLabel.Enabled = false;
            this.CheckNumberLabel.Enabled = false;
            this.CheckNumber2Label.Enabled = false;
            this.ExpressionTextBox.Enabled = false;
            this.MinNumber2TextBox.Enabled = false;
            if (this.MultipleCheckRadioButton.Checked)
            {
                this.MultipleTextBox.Enabled = true;
                this.MinNumberTextBox.Enabled = true;
                this.MultipleCheckLabel.Enabled = true;
                this.MinCheckNumberLabel.Enabled = true;
                this.MultipleTextBox.Focus();
            }
            else if (this.NumberCheckRadioButton.Checked)
            {
                this.NumberTextBox.Enabled = true;
                this.CheckNumberLabel.Enabled = true;
                this.NumberTextBox.Focus();
            }
            else if (this.BetweenCheckRadioButton.Checked)
            {
                this.BetweenNumberTextBox.Enabled = true;
                this.CheckNumber2Label.Enabled = true;
                this.BetweenNumberTextBox.Focus();
            }
            else if (ExpressionRadioButton.Checked)
            {
                this.ExpressionTextBox.Enabled = true;
                this.MinNumber2TextBox.Enabled = true;
                this.ExpressionTextBox.Focus();
            }
        }

        /// <summary>
        /// Validation stops at the first bad field: a message is shown, that box gets focus, and
        /// the method returns before DialogResult is set, so the dialog stays open and
        /// AmountSetting keeps its previous value.
        /// </summary>
        private void Submit()
        {
            // A fresh object is built on every attempt. Fields the chosen branch does not set keep
            // whatever a new AmountSetting holds, so nothing from the setting passed to the
            // constructor carries over.
            var amountSetting = new AmountSetting();
            if (this.TallyRadioButton.Checked)
            {
                // Tally needs no input, so this branch cannot fail validation.
                amountSetting.Type = AmountSettingType.Tally;
            }
            else if (this.MultipleCheckRadioButton.Checked)
            {
                amountSetting.Type = AmountSettingType.Multiple;
                double multiple;
                // Any value that parses is accepted, including zero and negatives. Parsing uses
                // the current culture, matching the ToString calls in the constructor.
                if (double.TryParse(this.MultipleTextBox.Text, out multiple))
                {
                    amountSetting.Multiple = multiple;
                }
                else
                {
                    MessageBoxDialog.Show(this, "请填写正确的数值", "提示", MessageBoxButtons.OK);
                    this.MultipleTextBox.Focus();
                    return;
                }
                double minAmount;
                // Checked only after the multiple has parsed. With "2" and "abc", Multiple is set
                // to 2 on the local object, but the return below drops it.
                if (double.TryParse(this.MinNumberTextBox.Text, out minAmount))
                {
                    amountSetting.MinAmount = minAmount;
                }
                else
                {
                    MessageBoxDialog.Show(this, "请填写正确的数值", "提示", MessageBoxButtons.OK);
                    this.MinNumberTextBox.Focus();
                    return;
                }

            }
            else if (this.NumberCheckRadioButton.Checked)
            {
                // Trace: text "30" parses to 30.0 and yields Type Amount with Amount 30.
                amountSetting.Type = AmountSettingType.Amount;
                double amount;
                if (double.TryParse(this.NumberTextBox.Text, out amount))
                {
                    amountSetting.Amount = amount;
                }
                else
                {
                    MessageBoxDialog.Show(this, "请填写正确的数值", "提示", MessageBoxButtons.OK);
                    this.NumberTextBox.Focus();
                    return;
                }
            }
            else if (this.BetweenCheckRadioButton.Checked)
            {
                amountSetting.Type = AmountSettingType.Between;
                double amount;
                if (double.TryParse(this.BetweenNumberTextBox.Text, out amount))
                {
                    amountSetting.Amount = amount;
                }
                else
                {
                    MessageBoxDialog.Show(this, "请填写正确的数值", "提示", MessageBoxButtons.OK);
                    this.BetweenNumberTextBox.Focus();
                    return;
                }
            }
            else if (ExpressionRadioButton.Checked)
            {
                // Only null or empty text is rejected. Whitespace and the expression's syntax are
                // not checked here.
                if (string.IsNullOrEmpty(this.ExpressionTextBox.Text))
                {
                    MessageBoxDialog.Show(this, "计算表达式不能为空", "提示", MessageBoxButtons.OK);
                    this.ExpressionTextBox.Focus();
                    return;
                }
                double num;
                if (!double.TryParse(this.MinNumber2TextBox.Text, out num))
                {
                    MessageBoxDialog.Show(this, "请填写正确的数值", "提示", MessageBoxButtons.OK);
                    this.MinNumber2TextBox.Focus();
                    return;
                }
                // Unlike the other branches, the type is set only after both inputs pass.
                amountSetting.Type = AmountSettingType.Expression;
                amountSetting.MinAmount = num;
                amountSetting.Expression = this.ExpressionTextBox.Text;
            }
            else
            {
                // Reached when no rule is checked. TallyRadioButton is hidden, so Tally is only
                // reachable when the constructor checked it from an existing setting.
                throw new InvalidOperationException();
            }
            // AmountSetting is assigned only here, after every check for the chosen type has
            // passed.
            this.AmountSetting = amountSetting;
            // Setting DialogResult on a form shown modally closes it and returns OK to the caller
            // of ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Runs on Shown rather than in the constructor because Focus has no effect before the form
        /// is visible.
        /// </summary>
        private void GongLuPageCheckNumberEditDialog_Shown(object sender, EventArgs e)
        {
            UpdateState();
        }

        /// <summary>
        /// Fires on both check and uncheck, which is why UpdateState rebuilds the enabled state
        /// from the checked flags rather than from the sender.
        /// </summary>
        private void MultipleCheckRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateState();
        }

        private void NumberCheckRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateState();
        }

        private void FullCheckRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateState();
        }

        private void BetweenCheckRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateState();
        }

        private void ExpressionRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateState();
        }

        /// <summary>
        /// The button is the only mouse path to Submit. It has no DialogResult of its own, so the
        /// dialog closes only through Submit.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Submit();
        }

        /// <summary>
        /// Null until a successful Submit. Read it only when the dialog returns OK.
        /// </summary>
        public AmountSetting AmountSetting { get; private set; }

        /// <summary>
        /// Setting Checked here raises CheckedChanged and runs UpdateState before the form is
        /// visible. The enabled state is right, but the Focus calls in it do nothing until Shown
        /// runs it again.
        /// </summary>
        public GongLuPageCheckNumberEditDialog(AmountSetting amountSetting)
        {
            this.InitializeComponent();
            if (amountSetting != null)
            {
                // For each type, the nullable fields that type uses must hold values. Calling
                // .Value on an empty one throws InvalidOperationException.
                switch (amountSetting.Type)
                {
                    case AmountSettingType.Multiple:
                        this.MultipleCheckRadioButton.Checked = true;
                        // ToString uses the current culture, so the text round-trips through the
                        // TryParse calls in Submit. For example, 2.5 becomes "2.5" and parses back
                        // to 2.5.
                        this.MultipleTextBox.Text = amountSetting.Multiple.Value.ToString();
                        this.MinNumberTextBox.Text = amountSetting.MinAmount.Value.ToString();
                        break;
                    case AmountSettingType.Amount:
                        this.NumberCheckRadioButton.Checked = true;
                        this.NumberTextBox.Text = amountSetting.Amount.Value.ToString();
                        break;
                    case AmountSettingType.Tally:
                        this.TallyRadioButton.Checked = true;
                        break;
                    case AmountSettingType.Between:
                        this.BetweenCheckRadioButton.Checked = true;
                        this.BetweenNumberTextBox.Text = amountSetting.Amount.Value.ToString();
                        break;
                    case AmountSettingType.Expression:
                        this.ExpressionRadioButton.Checked = true;
                        // Expression is a string, not a nullable value, so it is copied without
                        // .Value. A null expression leaves the box empty, and Submit then rejects
                        // it.
                        this.ExpressionTextBox.Text = amountSetting.Expression;
                        this.MinNumber2TextBox.Text = amountSetting.MinAmount.Value.ToString();
                        break;
                    default:
                        // An unknown type falls back to the null-setting defaults.
                        this.MultipleCheckRadioButton.Checked = true;
                        this.MinNumberTextBox.Text = "1";
                        break;
                }
            }
            else
            {
                // The default rule is a multiple with a minimum of 1. The multiple box stays
                // empty, so Submit rejects the form until the user fills it in.
                this.MultipleCheckRadioButton.Checked = true;
                this.MinNumberTextBox.Text = "1";
            }
        }

        /// <summary>
        /// The Enter key goes through the same validation as the OK button.
        /// </summary>
        protected override void EnterHandler()
        {
            // Submit may return without closing, so Enter on invalid input leaves the dialog open
            // with focus on the bad field.
            this.Submit();
        }

        /// <summary>
        /// Releases the components container, if one exists, before the base form disposes its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the CheckedChanged, Click and Shown handlers.
        /// TallyRadioButton gets no handler and is hidden. TabIndex follows the rows, so
        /// MultipleTextBox and then MinNumberTextBox come right after the first radio button.
        /// </summary>
        private void InitializeComponent()
        {
            this.MultipleCheckRadioButton = new System.Windows.Forms.RadioButton();
            this.NumberCheckRadioButton = new System.Windows.Forms.RadioButton();
            this.NumberTextBox = new System.Windows.Forms.TextBox();
            this.MultipleTextBox = new System.Windows.Forms.TextBox();
            this.MultipleCheckLabel = new System.Windows.Forms.Label();
            this.MinCheckNumberLabel = new System.Windows.Forms.Label();
            this.MinNumberTextBox = new System.Windows.Forms.TextBox();
            this.CheckNumberLabel = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.TallyRadioButton = new System.Windows.Forms.RadioButton();
            this.CheckNumber2Label = new System.Windows.Forms.Label();
            this.BetweenNumberTextBox = new System.Windows.Forms.TextBox();
            this.BetweenCheckRadioButton = new System.Windows.Forms.RadioButton();
            this.ExpressionRadioButton = new System.Windows.Forms.RadioButton();
            this.ExpressionTextBox = new System.Windows.Forms.TextBox();
            this.MinNumber2TextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // MultipleCheckRadioButton
            // 
            this.MultipleCheckRadioButton.AutoSize = true;
            this.MultipleCheckRadioButton.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.MultipleCheckRadioButton.Location = new System.Drawing.Point(29, 23);
            this.MultipleCheckRadioButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MultipleCheckRadioButton.Name = "MultipleCheckRadioButton";
            this.MultipleCheckRadioButton.Size = new System.Drawing.Size(92, 19);
            this.MultipleCheckRadioButton.TabIndex = 0;
            this.MultipleCheckRadioButton.TabStop = true;
            this.MultipleCheckRadioButton.Text = "指定倍数";
            this.MultipleCheckRadioButton.UseVisualStyleBackColor = true;
            this.MultipleCheckRadioButton.CheckedChanged += new System.EventHandler(this.MultipleCheckRadioButton_CheckedChanged);
            // 
            // NumberCheckRadioButton
            // 
            this.NumberCheckRadioButton.AutoSize = true;
            this.NumberCheckRadioButton.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.NumberCheckRadioButton.Location = new System.Drawing.Point(29, 64);
            this.NumberCheckRadioButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.NumberCheckRadioButton.Name = "NumberCheckRadioButton";
            this.NumberCheckRadioButton.Size = new System.Drawing.Size(92, 19);
            this.NumberCheckRadioButton.TabIndex = 4;
            this.NumberCheckRadioButton.TabStop = true;
            this.NumberCheckRadioButton.Text = "固定数量";
            this.NumberCheckRadioButton.UseVisualStyleBackColor = true;
            this.NumberCheckRadioButton.CheckedChanged += new System.EventHandler(this.NumberCheckRadioButton_CheckedChanged);
            // 
            // NumberTextBox
            // 
            this.NumberTextBox.Location = new System.Drawing.Point(173, 64);
            this.NumberTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.NumberTextBox.Name = "NumberTextBox";
            this.NumberTextBox.Size = new System.Drawing.Size(52, 25);
            this.NumberTextBox.TabIndex = 5;
            // 
            // MultipleTextBox
            // 
            this.MultipleTextBox.Location = new System.Drawing.Point(175, 20);
            this.MultipleTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MultipleTextBox.Name = "MultipleTextBox";
            this.MultipleTextBox.Size = new System.Drawing.Size(51, 25);
            this.MultipleTextBox.TabIndex = 2;
            // 
            // MultipleCheckLabel
            // 
            this.MultipleCheckLabel.AutoSize = true;
            this.MultipleCheckLabel.Location = new System.Drawing.Point(131, 25);
            this.MultipleCheckLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.MultipleCheckLabel.Name = "MultipleCheckLabel";
            this.MultipleCheckLabel.Size = new System.Drawing.Size(37, 15);
            this.MultipleCheckLabel.TabIndex = 5;
            this.MultipleCheckLabel.Text = "倍数";
            // 
            // MinCheckNumberLabel
            // 
            this.MinCheckNumberLabel.AutoSize = true;
            this.MinCheckNumberLabel.Location = new System.Drawing.Point(235, 24);
            this.MinCheckNumberLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.MinCheckNumberLabel.Name = "MinCheckNumberLabel";
            this.MinCheckNumberLabel.Size = new System.Drawing.Size(52, 15);
            this.MinCheckNumberLabel.TabIndex = 6;
            this.MinCheckNumberLabel.Text = "不小于";
            // 
            // MinNumberTextBox
            // 
            this.MinNumberTextBox.Location = new System.Drawing.Point(296, 20);
            this.MinNumberTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MinNumberTextBox.Name = "MinNumberTextBox";
            this.MinNumberTextBox.Size = new System.Drawing.Size(52, 25);
            this.MinNumberTextBox.TabIndex = 3;
            // 
            // CheckNumberLabel
            // 
            this.CheckNumberLabel.AutoSize = true;
            this.CheckNumberLabel.Location = new System.Drawing.Point(131, 68);
            this.CheckNumberLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.CheckNumberLabel.Name = "CheckNumberLabel";
            this.CheckNumberLabel.Size = new System.Drawing.Size(37, 15);
            this.CheckNumberLabel.TabIndex = 8;
            this.CheckNumberLabel.Text = "数量";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(211, 199);
            this.button1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 29);
            this.button1.TabIndex = 9;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // TallyRadioButton
            // 
            this.TallyRadioButton.AutoSize = true;
            this.TallyRadioButton.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.TallyRadioButton.Location = new System.Drawing.Point(29, 201);
            this.TallyRadioButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.TallyRadioButton.Name = "TallyRadioButton";
            this.TallyRadioButton.Size = new System.Drawing.Size(92, 19);
            this.TallyRadioButton.TabIndex = 10;
            this.TallyRadioButton.TabStop = true;
            this.TallyRadioButton.Text = "计数抽样";
            this.TallyRadioButton.UseVisualStyleBackColor = true;
            this.TallyRadioButton.Visible = false;
            // 
            // CheckNumber2Label
            // 
            this.CheckNumber2Label.AutoSize = true;
            this.CheckNumber2Label.Location = new System.Drawing.Point(131, 111);
            this.CheckNumber2Label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.CheckNumber2Label.Name = "CheckNumber2Label";
            this.CheckNumber2Label.Size = new System.Drawing.Size(37, 15);
            this.CheckNumber2Label.TabIndex = 13;
            this.CheckNumber2Label.Text = "数量";
            // 
            // BetweenNumberTextBox
            // 
            this.BetweenNumberTextBox.Location = new System.Drawing.Point(173, 108);
            this.BetweenNumberTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.BetweenNumberTextBox.Name = "BetweenNumberTextBox";
            this.BetweenNumberTextBox.Size = new System.Drawing.Size(52, 25);
            this.BetweenNumberTextBox.TabIndex = 12;
            // 
            // BetweenCheckRadioButton
            // 
            this.BetweenCheckRadioButton.AutoSize = true;
            this.BetweenCheckRadioButton.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BetweenCheckRadioButton.Location = new System.Drawing.Point(29, 108);
            this.BetweenCheckRadioButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.BetweenCheckRadioButton.Name = "BetweenCheckRadioButton";
            this.BetweenCheckRadioButton.Size = new System.Drawing.Size(92, 19);
            this.BetweenCheckRadioButton.TabIndex = 11;
            this.BetweenCheckRadioButton.TabStop = true;
            this.BetweenCheckRadioButton.Text = "两井之间";
            this.BetweenCheckRadioButton.UseVisualStyleBackColor = true;
            this.BetweenCheckRadioButton.CheckedChanged += new System.EventHandler(this.BetweenCheckRadioButton_CheckedChanged);
            // 
            // ExpressionRadioButton
            // 
            this.ExpressionRadioButton.AutoSize = true;
            this.ExpressionRadioButton.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ExpressionRadioButton.Location = new System.Drawing.Point(29, 149);
            this.ExpressionRadioButton.Margin = new System.Windows.Forms.Padding(4);
            this.ExpressionRadioButton.Name = "ExpressionRadioButton";
            this.ExpressionRadioButton.Size = new System.Drawing.Size(108, 19);
            this.ExpressionRadioButton.TabIndex = 14;
            this.ExpressionRadioButton.TabStop = true;
            this.ExpressionRadioButton.Text = "计算表达式";
            this.ExpressionRadioButton.UseVisualStyleBackColor = true;
            this.ExpressionRadioButton.CheckedChanged += new System.EventHandler(this.ExpressionRadioButton_CheckedChanged);
            // 
            // ExpressionTextBox
            // 
            this.ExpressionTextBox.Location = new System.Drawing.Point(145, 144);
            this.ExpressionTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.ExpressionTextBox.Name = "ExpressionTextBox";
            this.ExpressionTextBox.Size = new System.Drawing.Size(203, 25);
            this.ExpressionTextBox.TabIndex = 15;
            // 
            // MinNumber2TextBox
            // 
            this.MinNumber2TextBox.Location = new System.Drawing.Point(429, 143);
            this.MinNumber2TextBox.Margin = new System.Windows.Forms.Padding(4);
            this.MinNumber2TextBox.Name = "MinNumber2TextBox";
            this.MinNumber2TextBox.Size = new System.Drawing.Size(52, 25);
            this.MinNumber2TextBox.TabIndex = 16;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(370, 147);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 15);
            this.label1.TabIndex = 17;
            this.label1.Text = "不小于";
            // 
            // GongLuPageCheckNumberEditDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(548, 247);
            this.Controls.Add(this.MinNumber2TextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ExpressionTextBox);
            this.Controls.Add(this.ExpressionRadioButton);
            this.Controls.Add(this.CheckNumber2Label);
            this.Controls.Add(this.BetweenNumberTextBox);
            this.Controls.Add(this.BetweenCheckRadioButton);
            this.Controls.Add(this.TallyRadioButton);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.CheckNumberLabel);
            this.Controls.Add(this.MinNumberTextBox);
            this.Controls.Add(this.MinCheckNumberLabel);
            this.Controls.Add(this.MultipleCheckLabel);
            this.Controls.Add(this.MultipleTextBox);
            this.Controls.Add(this.NumberTextBox);
            this.Controls.Add(this.NumberCheckRadioButton);
            this.Controls.Add(this.MultipleCheckRadioButton);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GongLuPageCheckNumberEditDialog";
            this.ShowIcon = false;
            this.Text = "数量设置";
            this.Shown += new System.EventHandler(this.GongLuPageCheckNumberEditDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
