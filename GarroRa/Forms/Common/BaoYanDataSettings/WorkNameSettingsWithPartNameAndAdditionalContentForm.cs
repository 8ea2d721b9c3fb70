using System;
using SyroRex.Extensions;
using BraroRia.BaoYan;

namespace GarroRa.Forms.Common.BaoYanDataSettings
{
    /// <summary>
    /// 分项名称设置 - 部位 + 附加内容
    /// </summary>
    internal class WorkNameSettingsWithPartNameAndAdditionalContentForm : WorkNameSettingBaseForm
    {
        /// <summary>
        /// The settings passed in must be a BydWorkNameDataSettings whose form type is
        /// WorkNameSettingsWithPartNameAndAdditionalContentForm; a different form type throws FormTypeMismatchException.
        /// The part name comes from the table's part and cannot be edited here.
        /// </summary>
        public WorkNameSettingsWithPartNameAndAdditionalContentForm(BydDataSettingsModel bydDataSettings)
            : base(bydDataSettings)
        {
            var model = bydDataSettings as BydWorkNameDataSettings;
            if (model.formType != WorkNameSettingFormType.WorkNameSettingsWithPartNameAndAdditionalContentForm)
            {
                throw new FormTypeMismatchException(model.formType.GetDisplay(),
                   WorkNameSettingFormType.WorkNameSettingsWithPartNameAndAdditionalContentForm.GetDisplay());
            }

            this._originalBydWorkNameDataSettings = model;
            this._bydWorkNameDataSettings = model;

            this.PartNameTextBox.Text = model.PartNameDefault ?? model.PartNameDefaultEmpty;
            // Never set shows only the default texts; auto fill and manual input prefer the saved
            // texts and fall back to the defaults where a saved text is null.
            switch (model.FillType)
            {
                case BydDataSettingsFillModeType.NeverSet:
                    this.AutoFillRadioButton.Checked = true;
                    this.ManualInputRadioButton.Checked = false;
                    this.AdditionalContentTextBox.Text = model.AdditionalContentDefault;
                    this.ManualInputTextBox.Text = model.ManualInputTextDefault;
                    break;
                case BydDataSettingsFillModeType.AutoFill:
                    this.AutoFillRadioButton.Checked = true;
                    this.ManualInputRadioButton.Checked = false;
                    this.AdditionalContentTextBox.Text = model.AdditionalContent ?? model.AdditionalContentDefault;
                    this.ManualInputTextBox.Text = model.ManualInputText ?? model.ManualInputTextDefault;
                    break;
                case BydDataSettingsFillModeType.ManualInput:
                    this.ManualInputRadioButton.Checked = true;
                    this.AutoFillRadioButton.Checked = false;
                    this.AdditionalContentTextBox.Text = model.AdditionalContent ?? model.AdditionalContentDefault;
                    this.ManualInputTextBox.Text = model.ManualInputText ?? model.ManualInputTextDefault;
                    break;
            }
        }

        /// <summary>
        /// Only the part name and additional content rows show, in the first and second positions.
        /// </summary>
        protected override void InterfaceAdjust(BydDataSettingsModel bydDataSettings)
        {
            Visible = false;
            SetFirstRowVisible(false);
            SetFirstRowPos2Default();
            DynamicAdjustment(InterfaceSizeType.MIN);
            SetFirstRowVisible(false);
            SetControlCombination2Pos(PartNameLabel, PartNameTextBox, SetPositionType.First);
            SetControlCombination2Pos(AdditionalContentLabel, AdditionalContentTextBox, SetPositionType.Second);
        }

        /// <summary>
        /// Part name and additional text joined with no separator.
        /// </summary>
        protected override string GetFirstOptionConcatStr()
        {
            return PartNameTextBox.Text + AdditionalContentTextBox.Text;
        }

        protected override string GetSecondOptionConcatStr()
        {
            return ManualInputTextBox.Text;
        }

        protected override void RevertData(OptionDataType optionDataType)
        {
            switch (optionDataType)
            {
                case OptionDataType.FirstOptionData:
                    AdditionalContentTextBox.Text = _originalBydWorkNameDataSettings.AdditionalContent ?? _originalBydWorkNameDataSettings.AdditionalContentDefault;
                    break;
                case OptionDataType.SecondOptionData:
                    ManualInputTextBox.Text = _originalBydWorkNameDataSettings.ManualInputText ?? _originalBydWorkNameDataSettings.ManualInputTextDefault;
                    break;
            }
        }

        /// <summary>
        /// After confirmation the fill type is auto fill or manual input, never "never set"; a box
        /// still holding its default text is stored as null.
        /// </summary>
        protected override void LoadReturnData()
        {
            this._bydWorkNameDataSettings.FillType = AutoFillRadioButton.Checked
                ? BydDataSettingsFillModeType.AutoFill
                : BydDataSettingsFillModeType.ManualInput;

            this._bydWorkNameDataSettings.AdditionalContent = AdditionalContentTextBox.Text;
            this._bydWorkNameDataSettings.ManualInputText = ManualInputTextBox.Text;
            if (string.Equals(_bydWorkNameDataSettings.AdditionalContentDefault, AdditionalContentTextBox.Text, StringComparison.OrdinalIgnoreCase))
            {
                _bydWorkNameDataSettings.AdditionalContent = null;
            }
            if (string.Equals(_bydWorkNameDataSettings.ManualInputTextDefault, ManualInputTextBox.Text, StringComparison.OrdinalIgnoreCase))
            {
                _bydWorkNameDataSettings.ManualInputText = null;
            }
        }
    }
}
