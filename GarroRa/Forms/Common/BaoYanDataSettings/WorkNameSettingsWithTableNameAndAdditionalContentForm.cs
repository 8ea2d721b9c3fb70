/*
 * Work-name settings dialog with two options: auto-fill built from a table name plus additional
 * content, or a manually typed text. The constructor accepts only the matching form type and fills
 * the boxes according to the stored FillType. The overrides are WorkNameSettingBaseForm hooks:
 * they lay out the controls, build each option's result string, restore an option's boxes, and
 * write the radio choice and texts back into the model, where a text equal to its default is
 * stored as null.
 */
using System;
using SyroRex.Extensions;
using SyroRex.Utils;
using BraroRia.BaoYan;

namespace GarroRa.Forms.Common.BaoYanDataSettings
{
    /// <summary>
    /// 分项名称设置 - 整表名 + 附加内容
    /// </summary>
    internal class WorkNameSettingsWithTableNameAndAdditionalContentForm : WorkNameSettingBaseForm
    {
        /// <summary>
        /// The settings passed in must be a BydWorkNameDataSettings whose form type is
        /// WorkNameSettingsWithTableNameAndAdditionalContentForm; a different form type throws FormTypeMismatchException.
        /// </summary>
        public WorkNameSettingsWithTableNameAndAdditionalContentForm(BydDataSettingsModel bydDataSettings)
            : base(bydDataSettings)
        {
            var model = bydDataSettings as BydWorkNameDataSettings;
            // Only this form type is accepted; the exception gets the display names of the actual
            // and expected types.
            if (model.formType != WorkNameSettingFormType.WorkNameSettingsWithTableNameAndAdditionalContentForm)
            {
                throw new FormTypeMismatchException(model.formType.GetDisplay(),
                   WorkNameSettingFormType.WorkNameSettingsWithTableNameAndAdditionalContentForm.GetDisplay());
            }

            // Both fields hold the one model object passed in; RevertData reads the first and
            // LoadReturnData writes the second.
            this._originalBydWorkNameDataSettings = model;
            this._bydWorkNameDataSettings = model;

            switch (model.FillType)
            {
                // NeverSet shows the defaults even when stored values exist, and preselects
                // auto-fill.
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

                    // A stored value wins, and null means "use the default", the same convention
                    // LoadReturnData writes back.
                    this.TableNameTextBox.Text = model.TableName ?? model.TableNameDefault;
                    this.AdditionalContentTextBox.Text = model.AdditionalContent ?? model.AdditionalContentDefault;
                    this.ManualInputTextBox.Text = model.ManualInputText ?? model.ManualInputTextDefault;
                    break;
                // Same text sources as AutoFill; only the preselected radio button differs.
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
        /// Hides the form, shrinks it to minimum size and moves the table-name and
        /// additional-content label/box pairs into the first and second positions, leaving the
        /// first row hidden.
        /// </summary>
        protected override void InterfaceAdjust(BydDataSettingsModel bydDataSettings)
        {
            Visible = false;
            /** 调整表单 */
            SetFirstRowVisible(false);
            SetFirstRowPos2Default();

            DynamicAdjustment(InterfaceSizeType.MIN);

            SetFirstRowVisible(false);
            SetControlCombination2Pos(TableNameLabel,TableNameTextBox,SetPositionType.First);
            SetControlCombination2Pos(AdditionalContentLabel,AdditionalContentTextBox,SetPositionType.Second);
        }

        /// <summary>
        /// Joins both boxes with no separator, e.g. "Beam" and "-A1" give "Beam-A1".
        /// </summary>
        protected override string GetFirstOptionConcatStr()
        {
            return TableNameTextBox.Text + AdditionalContentTextBox.Text;
        }

        protected override string  GetSecondOptionConcatStr()
        {
            return  ManualInputTextBox.Text;
        }

      
        /// <summary>
        /// Restores only the boxes of the given option from the model, each falling back to its
        /// default when null; the other option's boxes stay untouched.
        /// </summary>
        protected override void RevertData(OptionDataType optionDataType)
        {
            switch (optionDataType)
            {
                case OptionDataType.FirstOptionData:
                    TableNameTextBox.Text = this._originalBydWorkNameDataSettings.TableName ?? _originalBydWorkNameDataSettings.TableNameDefault;
                    AdditionalContentTextBox.Text =
                        _originalBydWorkNameDataSettings.AdditionalContent ?? _originalBydWorkNameDataSettings.AdditionalContentDefault;
                    break;
                case OptionDataType.SecondOptionData:
                    ManualInputTextBox.Text = _originalBydWorkNameDataSettings.ManualInputText ?? _originalBydWorkNameDataSettings.ManualInputTextDefault;
                    break;
            }
        }


        protected override  void  LoadReturnData()
        {
            // Only AutoFill or ManualInput is written here, so once saved the FillType is no
            // longer NeverSet.
            this._bydWorkNameDataSettings.FillType = AutoFillRadioButton.Checked
                ? BydDataSettingsFillModeType.AutoFill
                : BydDataSettingsFillModeType.ManualInput;

            // Texts are saved first and then nulled where they equal their default ignoring case;
            // e.g. default "Beam" with "BEAM" typed stores null, so the next opening shows "Beam".
            this._bydWorkNameDataSettings.TableName = TableNameTextBox.Text;
            this._bydWorkNameDataSettings.AdditionalContent = AdditionalContentTextBox.Text;
            this._bydWorkNameDataSettings.ManualInputText = ManualInputTextBox.Text;
            // 如果用户选择是的默认值,那么直接置为null
            if ( _bydWorkNameDataSettings.TableNameDefault.Equals(TableNameTextBox.Text, StringComparison.OrdinalIgnoreCase))
            {
                _bydWorkNameDataSettings.TableName = null;
            }

            if (_bydWorkNameDataSettings.AdditionalContentDefault.Equals(AdditionalContentTextBox.Text, StringComparison.OrdinalIgnoreCase))
            {
                _bydWorkNameDataSettings.AdditionalContent = null;
            }

            if (_bydWorkNameDataSettings.ManualInputTextDefault.Equals(ManualInputTextBox.Text, StringComparison.OrdinalIgnoreCase))
            {
                _bydWorkNameDataSettings.ManualInputText = null;
            }
        }
    }
}
