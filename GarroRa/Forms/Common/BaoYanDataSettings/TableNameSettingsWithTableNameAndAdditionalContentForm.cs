using System;
using SyroRex.Extensions;
using BraroRia.BaoYan;

namespace GarroRa.Forms.Common.BaoYanDataSettings
{
    /// <summary>
    /// 表格名称设置 - 整表名 + 附加内容
    /// </summary>
    internal class TableNameSettingsWithTableNameAndAdditionalContentForm : TableNameSettingBaseForm
    {
        /// <summary>
        /// The settings passed in must be a BydTableNameDataSettings whose form type is
        /// TableNameSettingsWithTableNameAndAdditionalContentForm; a different form type throws
        /// FormTypeMismatchException.
        /// </summary>
        public TableNameSettingsWithTableNameAndAdditionalContentForm(BydDataSettingsModel bydDataSettings)
            : base(bydDataSettings)
        {
            var model = bydDataSettings as BydTableNameDataSettings;
            if (model.FormType != TableNameSettingFormType.TableNameSettingsWithTableNameAndAdditionalContentForm)
            {
                throw new FormTypeMismatchException(model.FormType.GetDisplay(),
                   TableNameSettingFormType.TableNameSettingsWithTableNameAndAdditionalContentForm.GetDisplay());
            }

            this._originalBydWorkNameDataSettings = model;
            this._bydTableNameDataSettings = model;

            // Never set shows only the default texts; auto fill and manual input prefer the saved
            // texts and fall back to the defaults where a saved text is null.
            switch (model.FillType)
            {
                case BydDataSettingsFillModeType.NeverSet:
                    this.AutoFillRadioButton.Checked = true;
                    this.ManualInputRadioButton.Checked = false;
                    this.TableNameTextBox.Text = model.TableNameDefault;
                    this.AdditionalContentTextBox.Text = model.AdditionalContentDefault;
                    this.ManualInputTextBox.Text = model.ManualInputTextDefault;
                    break;
                case BydDataSettingsFillModeType.AutoFill:
                    this.AutoFillRadioButton.Checked = true;
                    this.ManualInputRadioButton.Checked = false;
                    this.TableNameTextBox.Text = model.TableName ?? model.TableNameDefault;
                    this.AdditionalContentTextBox.Text = model.AdditionalContent ?? model.AdditionalContentDefault;
                    this.ManualInputTextBox.Text = model.ManualInputText ?? model.ManualInputTextDefault;
                    break;
                case BydDataSettingsFillModeType.ManualInput:
                    this.ManualInputRadioButton.Checked = true;
                    this.AutoFillRadioButton.Checked = false;
                    this.TableNameTextBox.Text = model.TableName ?? model.TableNameDefault;
                    this.AdditionalContentTextBox.Text = model.AdditionalContent ?? model.AdditionalContentDefault;
                    this.ManualInputTextBox.Text = model.ManualInputText ?? model.ManualInputTextDefault;
                    break;
            }
        }

        /// <summary>
        /// Only the table name and additional content rows show, in the first and second positions.
        /// </summary>
        protected override void InterfaceAdjust(BydDataSettingsModel bydDataSettings)
        {
            Visible = false;
            SetFirstRowVisible(false);
            SetFirstRowPos2Default();
            DynamicAdjustment(InterfaceSizeType.MIN);
            SetFirstRowVisible(false);
            SetControlCombination2Pos(TableNameLabel, TableNameTextBox, SetPositionType.First);
            SetControlCombination2Pos(AdditionalContentLabel, AdditionalContentTextBox, SetPositionType.Second);
        }

        /// <summary>
        /// Table name and additional text joined with no separator.
        /// </summary>
        protected override string GetFirstOptionConcatStr()
        {
            return TableNameTextBox.Text + AdditionalContentTextBox.Text;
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
                    TableNameTextBox.Text = _originalBydWorkNameDataSettings.TableName ?? _originalBydWorkNameDataSettings.TableNameDefault;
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
            this._bydTableNameDataSettings.FillType = AutoFillRadioButton.Checked
                ? BydDataSettingsFillModeType.AutoFill
                : BydDataSettingsFillModeType.ManualInput;

            this._bydTableNameDataSettings.TableName = TableNameTextBox.Text;
            this._bydTableNameDataSettings.AdditionalContent = AdditionalContentTextBox.Text;
            this._bydTableNameDataSettings.ManualInputText = ManualInputTextBox.Text;
            if (string.Equals(_bydTableNameDataSettings.TableNameDefault, TableNameTextBox.Text, StringComparison.OrdinalIgnoreCase))
            {
                _bydTableNameDataSettings.TableName = null;
            }
            if (string.Equals(_bydTableNameDataSettings.AdditionalContentDefault, AdditionalContentTextBox.Text, StringComparison.OrdinalIgnoreCase))
            {
                _bydTableNameDataSettings.AdditionalContent = null;
            }
            if (string.Equals(_bydTableNameDataSettings.ManualInputTextDefault, ManualInputTextBox.Text, StringComparison.OrdinalIgnoreCase))
            {
                _bydTableNameDataSettings.ManualInputText = null;
            }
        }
    }
}
