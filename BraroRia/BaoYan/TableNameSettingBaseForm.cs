/*
 * Base dialog for editing BydTableNameDataSettings through two options: auto-fill, with part name,
 * table name and additional content boxes, and manual input, with one box. The constructor rejects
 * any other settings type, builds the controls and lets the subclass lay them out. Showing the
 * form or toggling a radio button runs UpdateControl. It enables only the chosen option's controls
 * and reverts edits made to the other option. Confirm has the subclass copy the controls into
 * _bydTableNameDataSettings, then publishes that object as Result before the base handler runs.
 */
using SyroRex.WinForm.Dialogs;
using BraroRia.Links;
using System;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace BraroRia.BaoYan
{
	public abstract partial class TableNameSettingBaseForm : DialogBase
	{
		/// <summary>
		/// The Designer lays out at the STANDARD width. DynamicAdjustment switches between the MIN
		/// and STANDARD widths and the matching confirm-button x positions.
		/// </summary>
		protected const int MIN_INTERFACE_SIZE_WIDTH = 342;
		protected const int STANDARD_INTERFACE_SIZE_WIDTH = 511;
		protected const int INTERFACE_SIZE_HEIGHT = 195;
		protected const int CONFIRM_BTN_POS_X_MIN = 255;
		protected const int CONFIRM_BTN_POS_X_STANDARD = 426;
		protected const int CONFIRM_BTN_POS_Y = 158;
		protected const int FIRSTROW_TEXTBOX_POS_Y = 35;
		protected const int FIRSTROW_PLUS_POS_Y = 41;
		protected const int FIRSTROW_LABEL_POS_Y = 64;
		/// <summary>
		/// Column x values 31, 195 and 360 place the three first-row boxes. The plus signs sit
		/// between them at 178 and 340, and the labels sit below the boxes at y 64.
		/// </summary>
		protected const int FIRST_TEXTBOX_POS_X = 31;
		protected const int SECOND_TEXTBOX_POS_X = 195;
		protected const int THIRD_TEXTBOX_POS_X = 360;
		protected const int FIRST_PLUS_POS_X = 178;
		protected const int SECOND_PLUS_POS_X = 340;

		/// <summary>
		/// These are the edited copy returned as Result and the baseline that UpdateControl4Data
		/// compares against. The original must be set before the form is shown, because
		/// UpdateControl4Data dereferences it.
		/// </summary>
		protected BydTableNameDataSettings _bydTableNameDataSettings;
		protected BydTableNameDataSettings _originalBydWorkNameDataSettings;

		/// <summary>
		/// Stays null until the confirm button is handled.
		/// </summary>
		public BydTableNameDataSettings Result { get; private set; }

		protected TableNameSettingBaseForm(BydDataSettingsModel bydDataSettings)
		{
			// The type check runs before InitializeComponent, so a wrong type throws before any
			// control is created.
			if (!(bydDataSettings is BydTableNameDataSettings))
				throw new Exception("窗口类型有误");
			InitializeComponent();
			// This call runs inside the base constructor, before the derived constructor body, so
			// fields assigned there are not yet set.
			InterfaceAdjust(bydDataSettings);
		}

		/// <summary>
		/// 根据点开窗口的模式，调整界面大小
		/// </summary>
		protected abstract void InterfaceAdjust(BydDataSettingsModel bydDataSettings);

		protected abstract string GetFirstOptionConcatStr();
		protected abstract string GetSecondOptionConcatStr();

		/// <summary>
		/// 恢复指定选项的数据
		/// </summary>
		/// <param name="optionDataType"></param>
		protected abstract void RevertData(OptionDataType optionDataType);
		
		/// <summary>
		/// 从按钮中加载返回数据
		/// </summary>
		protected abstract void LoadReturnData();

		/// <summary>
		/// 传入的窗口类型与所需的窗口类型不匹配
		/// </summary>
		public class FormTypeMismatchException : Exception
		{
			public FormTypeMismatchException(string actualFormType, string neededFormType)
				: base("传入的" + actualFormType + "窗口与所需的" + neededFormType + "窗口不匹配")
			{
			}
		}

		/// <summary>
		/// 用于指示用户点击了哪个选项Auto/Manual
		/// 0 - FirstOptionDataType
		/// 1 - SecondOptionDataType
		/// </summary>
		protected enum OptionDataType
		{
			FirstOptionData,
			SecondOptionData
		}

		/// <summary>
		/// 用于指示该界面弹出设置时的Size类型
		/// </summary>
		protected enum InterfaceSizeType
		{
			MIN,
			STANDARD
		}

		/// <summary>
		/// Sets the initial enabled state to match the auto-fill radio button, which is checked by
		/// default.
		/// </summary>
		protected void WorkNameSettingBaseForm_Shown(object sender, EventArgs e)
		{
			UpdateControl();
		}

		protected void ConfirmButton_Click(object sender, EventArgs e)
		{
			EnterHandler();
		}

		/// <summary>
		/// Switching options fires both radio handlers, one for the button losing the check and one
		/// for the button gaining it, so UpdateControl runs twice.
		/// </summary>
		protected void AutoFillRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			UpdateControl();
		}

		protected void ManualInputRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			UpdateControl();
		}

		/// <summary>
		/// 将控件设为可见/不可见
		/// </summary>
		/// <param name="isVisible"></param>
		protected void SetFirstRowVisible(bool isVisible)
		{
			//部位
			PartNameLabel.Visible = isVisible;
			PartNameTextBox.Visible = isVisible;
			PlusLabel1.Visible = isVisible;
			//表格名称
			TableNameLabel.Visible = isVisible;
			TableNameTextBox.Visible = isVisible;
			PlusLabel2.Visible = isVisible;
			//补充内容
			AdditionalContentLabel.Visible = isVisible;
			AdditionalContentTextBox.Visible = isVisible;

		}

		/// <summary>
		/// 将首行控件初始化回默认位置
		/// </summary>
		protected void SetFirstRowPos2Default()
		{
			//部位
			SetControlCombination2Pos(PartNameLabel, PartNameTextBox, SetPositionType.First);
			//表格名称
			SetControlCombination2Pos(TableNameLabel, TableNameTextBox, SetPositionType.Second);
			//补充内容
			SetControlCombination2Pos(AdditionalContentLabel, AdditionalContentTextBox, SetPositionType.Third);


		}

		/// <summary>
		/// Puts the label under its textbox in the chosen column and makes both visible again,
		/// which undoes SetFirstRowVisible(false) for that pair.
		/// </summary>
		protected void SetControlCombination2Pos(Label label, TextBox textBox, SetPositionType pos)
		{
			switch(pos)
			{
				case SetPositionType.First:
					label.Location = new System.Drawing.Point(FIRST_TEXTBOX_POS_X, FIRSTROW_LABEL_POS_Y);
					textBox.Location = new System.Drawing.Point(FIRST_TEXTBOX_POS_X, FIRSTROW_TEXTBOX_POS_Y);
					break;
				case SetPositionType.Second:
					label.Location = new System.Drawing.Point(SECOND_TEXTBOX_POS_X, FIRSTROW_LABEL_POS_Y);
					textBox.Location = new System.Drawing.Point(SECOND_TEXTBOX_POS_X, FIRSTROW_TEXTBOX_POS_Y);
					break;
				case SetPositionType.Third:
					label.Location = new System.Drawing.Point(THIRD_TEXTBOX_POS_X, FIRSTROW_LABEL_POS_Y);
					textBox.Location = new System.Drawing.Point(THIRD_TEXTBOX_POS_X, FIRSTROW_TEXTBOX_POS_Y);
					break;
			}
			label.Visible = true;
			textBox.Visible = true;
		}

		/// <summary>
		/// 根据尺寸类型调整界面大小
		/// </summary>
		protected void DynamicAdjustment(InterfaceSizeType interfaceSizeType)
		{
			// MIN narrows the dialog, moves the confirm button left and hides the second plus
			// sign. STANDARD restores the full width and shows both plus signs.
			switch (interfaceSizeType)
			{
				case InterfaceSizeType.MIN:
					this.ClientSize = new System.Drawing.Size(MIN_INTERFACE_SIZE_WIDTH, INTERFACE_SIZE_HEIGHT);
					this.ConfirmButton.Location = new System.Drawing.Point(CONFIRM_BTN_POS_X_MIN, CONFIRM_BTN_POS_Y);

					this.PlusLabel1.Visible = true;
					this.PlusLabel2.Visible = false;
					break;
				case InterfaceSizeType.STANDARD:
					this.ClientSize = new System.Drawing.Size(STANDARD_INTERFACE_SIZE_WIDTH, INTERFACE_SIZE_HEIGHT);
					this.ConfirmButton.Location = new System.Drawing.Point(CONFIRM_BTN_POS_X_STANDARD, CONFIRM_BTN_POS_Y);

					this.PlusLabel1.Visible = true;
					this.PlusLabel2.Visible = true;
					break;
			}
		}

		private void UpdateControl()
		{
			//将自动填写相关的控件置灰
			this.PartNameLabel.Enabled = this.AutoFillRadioButton.Checked;
			this.TableNameLabel.Enabled = this.AutoFillRadioButton.Checked;
			this.AdditionalContentLabel.Enabled = this.AutoFillRadioButton.Checked;
			this.TableNameTextBox.Enabled = this.AutoFillRadioButton.Checked;
			this.AdditionalContentTextBox.Enabled = this.AutoFillRadioButton.Checked;

			//将手动输入相关的控件置灰
			this.ManualInputTextBox.Enabled = this.ManualInputRadioButton.Checked;

			// Reverts data only after the enabled states are updated.
			UpdateControl4Data();
		}

		/// <summary>
		/// 未被选中的填写方式，若其数据与原始数据不一致，则恢复原始数据，以防止数据被误修改
		/// </summary>
		protected void UpdateControl4Data()
		{
			// Example: the user edits the table name, then picks manual input. The joined
			// auto-fill text now differs from the original, so RevertData restores the first
			// option. Edits that produce the same joined text are not reverted.
			if(!this.AutoFillRadioButton.Checked)
			{
				if (!this.GetFirstOptionConcatStr().Equals(this._originalBydWorkNameDataSettings.GetFirstOptionConcatStr()))
					this.RevertData(OptionDataType.FirstOptionData);
			}
			if (!this.ManualInputRadioButton.Checked)
			{
				if(!this.GetSecondOptionConcatStr().Equals(this._originalBydWorkNameDataSettings.GetSecondOptionConCatStr()))
					this.RevertData(OptionDataType.SecondOptionData);
			}
		}

		protected override void EnterHandler()
		{
			// LoadReturnData must fill _bydTableNameDataSettings before that object is published
			// as Result.
			LoadReturnData();
			this.Result = this._bydTableNameDataSettings;
			base.EnterHandler();
		}

	}
}
