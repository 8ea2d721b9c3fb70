/*
 * Abstract base dialog for choosing a work name, either auto-filled from up to three first-row
 * text boxes or typed by hand. The constructor rejects settings that are not
 * BydWorkNameDataSettings, builds the controls and then lets the subclass adjust the layout.
 * Showing the form and toggling either radio button all go through UpdateControl, which enables
 * the controls of the chosen mode and asks the subclass to revert data of the mode left behind.
 * Confirming calls LoadReturnData, publishes the filled settings as Result and then hands over to
 * the DialogBase handling.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SyroRex.WinForm.Dialogs; 

namespace BraroRia.BaoYan
{
    public abstract partial class WorkNameSettingBaseForm : DialogBase
    {
        /// <summary>
        /// Stays null until the user confirms; EnterHandler then points it at the same object that
        /// LoadReturnData filled.
        /// </summary>
        public BydWorkNameDataSettings Result { get; private set; }

        protected const int MIN_INTERFACE_SIZE_WIDTH = 342;
        protected const int STANDARD_INTERFACE_SIZE_WIDTH = 511;
        protected const int INTERFACE_SIZE_HEIGHT = 195;
        protected const int CONFIRM_BTN_POS_X_MIN = 255;
        protected const int CONFIRM_BTN_POS_X_STANDARD = 426;
        protected const int CONFIRM_BTN_POS_Y = 158;

        /// <summary>
        /// First-row coordinates: text boxes sit at x 31, 195 and 360 and are 141 wide, so the plus
        /// signs at 178 and 340 fall in the gaps after 172 and 336, and the labels sit below the
        /// boxes at y 64.
        /// </summary>
        protected const int FIRSTROW_TEXTBOX_POS_Y = 35;
        protected const int FIRSTROW_PLUS_POS_Y = 41;
        protected const int FIRSTROW_LABEL_POS_Y = 64;
        protected const int FIRST_TEXTBOX_POS_X = 31;
        protected const int SECOND_TEXTBOX_POS_X = 195;
        protected const int THIRD_TEXTBOX_POS_X = 360;
        protected const int FIRST_PLUS_POS_X = 178;
        protected const int SECOND_PLUS_POS_X = 340;

        /// <summary>
        /// Working copy that the subclass edits and returns; the original is kept apart so
        /// UpdateControl4Data can compare concatenated strings against it, and it must be set
        /// before the form is shown.
        /// </summary>
        protected BydWorkNameDataSettings _bydWorkNameDataSettings;
        protected BydWorkNameDataSettings _originalBydWorkNameDataSettings;

        /// <summary>
        /// The designer creates these controls, but they are declared here as protected so
        /// subclasses can move, hide or fill them.
        /// </summary>
        protected TextBox TableNameTextBox;
        protected Button ConfirmButton;
        protected Label AdditionalContentLabel;
        protected Label PlusLabel2;
        protected TextBox AdditionalContentTextBox;
        protected Label TableNameLabel;
        protected TextBox ManualInputTextBox;
        protected RadioButton ManualInputRadioButton;
        protected RadioButton AutoFillRadioButton;
        protected Label PartNameLabel;
        protected TextBox PartNameTextBox;
        protected Label PlusLabel1;

        protected WorkNameSettingBaseForm(BydDataSettingsModel bydDataSettings) {
            // The check runs before InitializeComponent, so a wrong settings type fails without
            // creating any control.
            if (!(bydDataSettings is BydWorkNameDataSettings)) {
                throw new Exception("窗口类型有误");
            }

            InitializeComponent();
            // InterfaceAdjust runs after InitializeComponent because it positions and hides
            // controls that must already exist.
            InterfaceAdjust(bydDataSettings);
        }

        /// <summary>
        /// Subclass contract: GetFirstOptionConcatStr and GetSecondOptionConcatStr give the current
        /// text of each mode for comparison with the original, RevertData restores one mode's data,
        /// and LoadReturnData writes the inputs into the working settings.
        /// </summary>
        protected abstract void InterfaceAdjust(BydDataSettingsModel bydDataSettings);
        protected abstract string GetFirstOptionConcatStr();
        protected abstract string GetSecondOptionConcatStr();
        protected abstract void RevertData(OptionDataType optionDataType);
        protected abstract void LoadReturnData();

        /// <summary>
        /// The first refresh waits for Shown, because at that point the subclass constructor has
        /// finished and its settings fields are assigned.
        /// </summary>
        protected void WorkNameSettingBaseForm_Shown(object sender, EventArgs e) {
            UpdateControl();
        }

        protected void ConfirmButton_Click(object sender, EventArgs e) {
            EnterHandler();
        }

        protected void AutoFillRadioButton_CheckedChanged(object sender, EventArgs e) {
            UpdateControl();
        }

        protected void ManualInputRadioButton_CheckedChanged(object sender, EventArgs e) {
            UpdateControl();
        }

        /// <summary>
        /// Shows or hides all eight first-row controls, plus signs included.
        /// </summary>
        protected void SetFirstRowVisible(bool isVisible) {
            PartNameLabel.Visible = isVisible;
            PartNameTextBox.Visible = isVisible;
            PlusLabel1.Visible = isVisible;
            TableNameLabel.Visible = isVisible;
            TableNameTextBox.Visible = isVisible;
            PlusLabel2.Visible = isVisible;
            AdditionalContentLabel.Visible = isVisible;
            AdditionalContentTextBox.Visible = isVisible;
        }
        /// <summary>
        /// Puts the three label and text-box pairs back into their default slots, which also makes
        /// them visible; the plus signs are left as they are.
        /// </summary>
        protected void SetFirstRowPos2Default() {
            SetControlCombination2Pos(PartNameLabel, PartNameTextBox, SetPositionType.First);
            SetControlCombination2Pos(TableNameLabel, TableNameTextBox, SetPositionType.Second);
            SetControlCombination2Pos(AdditionalContentLabel, AdditionalContentTextBox, SetPositionType.Third);
        }
        /// <summary>
        /// A label and its text box share one x value, with the label at y 64 below the box at y
        /// 35, and both are always made visible, even for a value that matches no case.
        /// </summary>
        protected void SetControlCombination2Pos(Label label, TextBox textBox, SetPositionType pos) {
            switch (pos) {
                case SetPositionType.First:
                    label.Location = new Point(FIRST_TEXTBOX_POS_X, FIRSTROW_LABEL_POS_Y);
                    textBox.Location = new Point(FIRST_TEXTBOX_POS_X, FIRSTROW_TEXTBOX_POS_Y);
                    break;
                case SetPositionType.Second:
                    label.Location = new Point(SECOND_TEXTBOX_POS_X, FIRSTROW_LABEL_POS_Y);
                    textBox.Location = new Point(SECOND_TEXTBOX_POS_X, FIRSTROW_TEXTBOX_POS_Y);
                    break;
                case SetPositionType.Third:
                    label.Location = new Point(THIRD_TEXTBOX_POS_X, FIRSTROW_LABEL_POS_Y);
                    textBox.Location = new Point(THIRD_TEXTBOX_POS_X, FIRSTROW_TEXTBOX_POS_Y);
                    break;
            }
            label.Visible = true;
            textBox.Visible = true;
        }

        /// <summary>
        /// The MIN width of 342 only fits the first two columns, which end at 172 and 336, so the
        /// second plus sign is hidden; controls in the third column at x 360 are not hidden here.
        /// </summary>
        protected void DynamicAdjustment(InterfaceSizeType interfaceSizeType) {
            switch (interfaceSizeType) {
                case InterfaceSizeType.MIN:
                    ClientSize = new Size(MIN_INTERFACE_SIZE_WIDTH, INTERFACE_SIZE_HEIGHT);
                    ConfirmButton.Location = new Point(CONFIRM_BTN_POS_X_MIN, CONFIRM_BTN_POS_Y);

                    PlusLabel1.Visible = true;
                    PlusLabel2.Visible = false;
                    break;

                case InterfaceSizeType.STANDARD:
                    ClientSize = new Size(STANDARD_INTERFACE_SIZE_WIDTH, INTERFACE_SIZE_HEIGHT);
                    ConfirmButton.Location = new Point(CONFIRM_BTN_POS_X_STANDARD, CONFIRM_BTN_POS_Y);

                    PlusLabel1.Visible = true;
                    PlusLabel2.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// PartNameTextBox is not touched here, so it keeps the disabled state set in the designer
        /// while its label follows the auto-fill choice.
        /// </summary>
        private void UpdateControl() {
            PartNameLabel.Enabled = AutoFillRadioButton.Checked;
            TableNameLabel.Enabled = AutoFillRadioButton.Checked;
            AdditionalContentLabel.Enabled = AutoFillRadioButton.Checked;
            TableNameTextBox.Enabled = AutoFillRadioButton.Checked;
            AdditionalContentTextBox.Enabled = AutoFillRadioButton.Checked;
            ManualInputTextBox.Enabled = ManualInputRadioButton.Checked;

            UpdateControl4Data();
        }

        /// <summary>
        /// Example: the user edits the table name and then switches to manual input; the first
        /// option's string no longer matches the original, so RevertData restores the auto-fill
        /// data.
        /// </summary>
        protected void UpdateControl4Data() {
            if (!AutoFillRadioButton.Checked && !GetFirstOptionConcatStr().Equals(_originalBydWorkNameDataSettings.GetFirstOptionConcatStr())) {
                RevertData(OptionDataType.FirstOptionData);
            }

            if (!ManualInputRadioButton.Checked && !GetSecondOptionConcatStr().Equals(_originalBydWorkNameDataSettings.GetSecondOptionConCatStr())) {
                RevertData(OptionDataType.SecondOptionData);
            }
        }

        /// <summary>
        /// LoadReturnData must run first so Result holds the latest input before the base handling
        /// runs.
        /// </summary>
        protected override void EnterHandler() {
            LoadReturnData();
            Result = _bydWorkNameDataSettings;
            base.EnterHandler();
        }

        protected enum SetPositionType {
            First, Second, Third
        }

        protected enum InterfaceSizeType {
            MIN, STANDARD
        }

        protected enum OptionDataType {
            FirstOptionData, SecondOptionData
        }
        
        /// <summary>
        /// Builds its message from the name of the form passed in and the name of the form needed.
        /// </summary>
        public class FormTypeMismatchException : Exception {
            public FormTypeMismatchException(string actualFormType, string neededFormType) : base("传入的" + actualFormType + "窗口与所需的" + neededFormType + "窗口不匹配") { }
        }
    }
}
