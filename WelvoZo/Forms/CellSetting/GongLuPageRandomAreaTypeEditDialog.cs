/*
 * Modal dialog that maps four radio buttons to four values of the area type enum and back. The
 * constructor turns the incoming value into a checked button, and any unknown value falls back to
 * the first button. Submit, called from the OK button's click handler or the EnterHandler
 * override, does the reverse mapping and then sets DialogResult to OK. Both mappings must list the
 * same four value-button pairs, or a value would not survive a round trip through the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyroRex.WinForm.Dialogs;
using BraroRia.GongLus;

namespace WelvoZo.Forms.CellSetting {

	public class GongLuPageRandomAreaTypeEditDialog : DialogBase {

		/// <summary>
		/// Holds the default enum value until Submit runs; read it only after the dialog returns
		/// OK.
		/// </summary>
		public BaoGaoDangValueAreaType RandomAreaType { get; private set; }

		private RadioButton MeasuredDeviationValueRadioButton;

		private RadioButton MeasuredValueRadioButton;

		/// <summary>
		/// The OK button, whose Click event InitializeComponent wires to SubmitButton_Click.
		/// </summary>
		private Button button1;

		private RadioButton DesignMeasuredDeviationValueRadioButton;

		private RadioButton DeviationValueRadioButton;

		private IContainer components = null;

		public GongLuPageRandomAreaTypeEditDialog(BaoGaoDangValueAreaType randomAreaType) {
			// Must come before the checks below, which write to buttons that InitializeComponent
			// creates.
			this.InitializeComponent();
			if (randomAreaType == BaoGaoDangValueAreaType.MeasuredDeviationValue) {
				this.MeasuredDeviationValueRadioButton.Checked = true;
			} else if (randomAreaType == BaoGaoDangValueAreaType.MeasuredValue) {
				this.MeasuredValueRadioButton.Checked = true;
			} else if (randomAreaType == BaoGaoDangValueAreaType.DeviationValue) {
				this.DeviationValueRadioButton.Checked = true;
			} else if (randomAreaType == BaoGaoDangValueAreaType.DesignMeasuredDeviationValue) {
				this.DesignMeasuredDeviationValueRadioButton.Checked = true;
			} else {
				// Any other value falls back to the first option, so one button is always checked
				// when the dialog opens.
				this.MeasuredDeviationValueRadioButton.Checked = true;
			}
		}

		private void Submit() {
			BaoGaoDangValueAreaType randomAreaType;
			if (this.MeasuredDeviationValueRadioButton.Checked) {
				randomAreaType = BaoGaoDangValueAreaType.MeasuredDeviationValue;
			} else if (this.MeasuredValueRadioButton.Checked) {
				randomAreaType = BaoGaoDangValueAreaType.MeasuredValue;
			} else if (this.DeviationValueRadioButton.Checked) {
				randomAreaType = BaoGaoDangValueAreaType.DeviationValue;
			} else {
				// Throws if none of the four buttons is checked.
				if (!this.DesignMeasuredDeviationValueRadioButton.Checked) {
					throw new InvalidOperationException();
				}
				randomAreaType = BaoGaoDangValueAreaType.DesignMeasuredDeviationValue;
			}
			// Stored before DialogResult is set, because setting it closes a modal dialog and the
			// caller then reads this property.
			this.RandomAreaType = randomAreaType;
			base.DialogResult = DialogResult.OK;
		}

		private void SubmitButton_Click(object sender, EventArgs e) {
			this.Submit();
		}

		protected override void EnterHandler() {
			this.Submit();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && this.components != null) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The buttons are stacked 24 pixels apart (y = 14, 38, 62, 86) in the order
		/// MeasuredDeviation, Measured, Deviation, DesignMeasuredDeviation. All four have the form
		/// as their parent, so checking one unchecks the others.
		/// </summary>
		private void InitializeComponent() {
			this.MeasuredDeviationValueRadioButton = new RadioButton();
			this.MeasuredValueRadioButton = new RadioButton();
			this.button1 = new Button();
			this.DesignMeasuredDeviationValueRadioButton = new RadioButton();
			this.DeviationValueRadioButton = new RadioButton();
			base.SuspendLayout();
			this.MeasuredDeviationValueRadioButton.AutoSize = true;
			this.MeasuredDeviationValueRadioButton.Font = new Font("宋体", 9f, FontStyle.Bold, GraphicsUnit.Point, 134);
			this.MeasuredDeviationValueRadioButton.Location = new Point(22, 14);
			this.MeasuredDeviationValueRadioButton.Name = "MeasuredDeviationValueRadioButton";
			this.MeasuredDeviationValueRadioButton.Size = new Size(101, 16);
			this.MeasuredDeviationValueRadioButton.TabIndex = 0;
			this.MeasuredDeviationValueRadioButton.TabStop = true;
			this.MeasuredDeviationValueRadioButton.Text = "实测值偏差值";
			this.MeasuredDeviationValueRadioButton.UseVisualStyleBackColor = true;
			this.MeasuredValueRadioButton.AutoSize = true;
			this.MeasuredValueRadioButton.Font = new Font("宋体", 9f, FontStyle.Bold, GraphicsUnit.Point, 134);
			this.MeasuredValueRadioButton.Location = new Point(22, 38);
			this.MeasuredValueRadioButton.Name = "MeasuredValueRadioButton";
			this.MeasuredValueRadioButton.Size = new Size(62, 16);
			this.MeasuredValueRadioButton.TabIndex = 4;
			this.MeasuredValueRadioButton.TabStop = true;
			this.MeasuredValueRadioButton.Text = "实测值";
			this.MeasuredValueRadioButton.UseVisualStyleBackColor = true;
			this.button1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.button1.Location = new Point(56, 123);
			this.button1.Name = "button1";
			this.button1.Size = new Size(75, 23);
			this.button1.TabIndex = 9;
			this.button1.Text = "确定";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new EventHandler(this.SubmitButton_Click);
			this.DesignMeasuredDeviationValueRadioButton.AutoSize = true;
			this.DesignMeasuredDeviationValueRadioButton.Font = new Font("宋体", 9f, FontStyle.Bold, GraphicsUnit.Point, 134);
			this.DesignMeasuredDeviationValueRadioButton.Location = new Point(22, 86);
			this.DesignMeasuredDeviationValueRadioButton.Name = "DesignMeasuredDeviationValueRadioButton";
			this.DesignMeasuredDeviationValueRadioButton.Size = new Size(140, 16);
			this.DesignMeasuredDeviationValueRadioButton.TabIndex = 10;
			this.DesignMeasuredDeviationValueRadioButton.TabStop = true;
			this.DesignMeasuredDeviationValueRadioButton.Text = "设计值实测值偏差值";
			this.DesignMeasuredDeviationValueRadioButton.UseVisualStyleBackColor = true;
			this.DeviationValueRadioButton.AutoSize = true;
			this.DeviationValueRadioButton.Font = new Font("宋体", 9f, FontStyle.Bold, GraphicsUnit.Point, 134);
			this.DeviationValueRadioButton.Location = new Point(22, 62);
			this.DeviationValueRadioButton.Name = "DeviationValueRadioButton";
			this.DeviationValueRadioButton.Size = new Size(62, 16);
			this.DeviationValueRadioButton.TabIndex = 11;
			this.DeviationValueRadioButton.TabStop = true;
			this.DeviationValueRadioButton.Text = "偏差值";
			this.DeviationValueRadioButton.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(187, 164);
			base.Controls.Add(this.DeviationValueRadioButton);
			base.Controls.Add(this.DesignMeasuredDeviationValueRadioButton);
			base.Controls.Add(this.button1);
			base.Controls.Add(this.MeasuredValueRadioButton);
			base.Controls.Add(this.MeasuredDeviationValueRadioButton);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "GongLuPageRandomAreaTypeEditDialog";
			base.ShowIcon = false;
			this.Text = "输出格式设置";
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
