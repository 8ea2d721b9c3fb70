/*
 * Modal dialog that lets the user choose between two frame types with a pair of radio buttons. The
 * constructor checks the button that matches the incoming value. Submit, reached from either the
 * OK button's click handler or the EnterHandler override, reads the checked button back into
 * FrameType and then sets DialogResult to OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyroRex.WinForm.Dialogs;
using BraroRia.GongLus;

namespace WelvoZo.Forms.CellSetting {

	public class GongLuPageFrameTypeEditDialog : DialogBase {

		/// <summary>
		/// Only meaningful after the dialog returns OK; Submit is the only writer.
		/// </summary>
		public PingDingBiaoFrameType FrameType { get; private set; }

		private RadioButton MeasuredValueRadioButton;

		private RadioButton DeviationValueRadioButton;

		private Button SubmitButton;

		private IContainer components = null;

		public GongLuPageFrameTypeEditDialog(PingDingBiaoFrameType frameType) {
			// Must run first, because the radio button fields stay null until InitializeComponent
			// creates them.
			this.InitializeComponent();
			// Only MeasuredValue selects measured values; every other value, including unknown ones,
			// selects deviations.
			if (frameType == PingDingBiaoFrameType.MeasuredValue) {
				this.MeasuredValueRadioButton.Checked = true;
			} else {
				this.DeviationValueRadioButton.Checked = true;
			}
		}

		private void Submit() {
			PingDingBiaoFrameType frameType;
			if (this.MeasuredValueRadioButton.Checked) {
				frameType = PingDingBiaoFrameType.MeasuredValue;
			} else {
				// Throws if neither button is checked.
				if (!this.DeviationValueRadioButton.Checked) {
					throw new InvalidOperationException();
				}
				frameType = PingDingBiaoFrameType.DeviationValue;
			}
			this.FrameType = frameType;
			// Setting DialogResult closes the modal dialog, so FrameType must already be set.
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
		/// Both radio buttons have the form as their parent, so WinForms keeps at most one of them
		/// checked at a time.
		/// </summary>
		private void InitializeComponent() {
			this.MeasuredValueRadioButton = new RadioButton();
			this.DeviationValueRadioButton = new RadioButton();
			this.SubmitButton = new Button();
			base.SuspendLayout();
			this.MeasuredValueRadioButton.AutoSize = true;
			this.MeasuredValueRadioButton.Font = new Font("宋体", 9f, FontStyle.Bold, GraphicsUnit.Point, 134);
			this.MeasuredValueRadioButton.Location = new Point(22, 14);
			this.MeasuredValueRadioButton.Name = "MeasuredValueRadioButton";
			this.MeasuredValueRadioButton.Size = new Size(62, 16);
			this.MeasuredValueRadioButton.TabIndex = 0;
			this.MeasuredValueRadioButton.TabStop = true;
			this.MeasuredValueRadioButton.Text = "实测值";
			this.MeasuredValueRadioButton.UseVisualStyleBackColor = true;
			this.DeviationValueRadioButton.AutoSize = true;
			this.DeviationValueRadioButton.Font = new Font("宋体", 9f, FontStyle.Bold, GraphicsUnit.Point, 134);
			this.DeviationValueRadioButton.Location = new Point(22, 38);
			this.DeviationValueRadioButton.Name = "DeviationValueRadioButton";
			this.DeviationValueRadioButton.Size = new Size(62, 16);
			this.DeviationValueRadioButton.TabIndex = 1;
			this.DeviationValueRadioButton.TabStop = true;
			this.DeviationValueRadioButton.Text = "偏差值";
			this.DeviationValueRadioButton.UseVisualStyleBackColor = true;
			this.SubmitButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.SubmitButton.Location = new Point(56, 75);
			this.SubmitButton.Name = "SubmitButton";
			this.SubmitButton.Size = new Size(75, 23);
			this.SubmitButton.TabIndex = 2;
			this.SubmitButton.Text = "确定";
			this.SubmitButton.UseVisualStyleBackColor = true;
			this.SubmitButton.Click += new EventHandler(this.SubmitButton_Click);
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(187, 110);
			base.Controls.Add(this.SubmitButton);
			base.Controls.Add(this.DeviationValueRadioButton);
			base.Controls.Add(this.MeasuredValueRadioButton);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "GongLuPageFrameTypeEditDialog";
			base.ShowIcon = false;
			this.Text = "偏差值或实测值设置";
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
