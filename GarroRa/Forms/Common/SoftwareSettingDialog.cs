/*
 * Loads the application settings into this dialog when it is shown, lets the user change them, and
 * sends them all back as one save command when the confirm button is clicked. The Shown handler
 * queries the settings through the command sender: flags go into check boxes, font names into two
 * pickers, the check-format strings into private fields, and one format into a label's Tag. Each
 * link handler opens a sub-dialog seeded from those fields and copies its results back only when
 * it returns OK, so cancelling a sub-dialog keeps the earlier values. Nothing is stored until
 * confirm, and the save reads state that Shown fills in, so Shown must run first.
 */
using GarroRa.Commands.AppSettings;
using SyroRex.Models;
using GarroRa.Forms.Common;
using System;
using System.Drawing.Text;
using System.Windows.Forms;
using SyroRex.Bus;
using SyroRex.Logging;
using SyroRex.Utils;
using System.Drawing;
using WelvoZo.Forms.Common;

using GarroRa.Models;
using GarroRa.FormWbs1.Common;
using GarroRa.Commands2.Identities;

namespace GarroRa.Forms.Common
{
    /// <summary>
    /// 软件设置
    /// </summary> 
    public partial class SoftwareSettingDialog : SyroRex.WinForm.Dialogs.DialogBase
    {
        /// <summary>
        /// Carries every query and command this dialog issues: loading settings, saving them, and
        /// checking the user's permission.
        /// </summary>
        private ICommandSender _commandSender;

        private IEventPublisher _eventPublisher;

        private ILogFactory _logFactory;

        /// <summary>
        /// Working copies of the ten check-format settings, loaded in Shown and edited only through
        /// JianSettingForm. They are written back under differently named command properties, e.g.
        /// _jianGeneralProjectCheckRecordFormat becomes JianCheckRecordFormatForGeneralProject.
        /// </summary>
        private string _jianPrimaryProjectCheckRecordFormat;
        private string _jianPrimaryProjectCheckResultFormat;
        private string _jianPrimaryProjectCheckRecordFormatAll;
        private string _jianPrimaryProjectCheckResultFormatAll;
        private string _jianGeneralProjectCheckRecordFormat;
        private string _jianGeneralProjectCheckResultFormat;
        private string _jianGeneralProjectCheckRecordFormatAll;
        private string _jianGeneralProjectCheckResultFormatAll;
        private string _jianPrimaryProjectUnCheckResult;
        private string _jianGeneralProjectUnCheckResult;

        /// <summary>
        /// Working copies of the three acceptance-situation settings, edited only through
        /// YuanCheckSituationFormatSetForm. The false default holds only until Shown overwrites it
        /// with the stored value.
        /// </summary>
        private bool _yuanCheckSituationUseDefaultValue = false;
        private string _yuanPrimaryProjectCheckSituation;
        private string _yuanGeneralProjectCheckSituation;


        public SoftwareSettingDialog(ICommandSender commandSender, IEventPublisher eventPublisher, ILogFactory logFactory)
        {
            _commandSender = commandSender;
            _eventPublisher = eventPublisher;
            _logFactory = logFactory;

            InitializeComponent();
            // WinForms shows the title-bar help button only when both MaximizeBox and MinimizeBox
            // are false, which the designer sets for this form.
            HelpButton = true;//添加帮助菜单
        }

        private void SoftwareSettingDialog_Shown(object sender, EventArgs e)
        {
            // Synchronous query. Every later line in this handler reads from the returned settings
            // object.
            var settings = _commandSender.SendAndGetResult<GetSettingsCommand.Setting, GetSettingsCommand>(new GetSettingsCommand(), m => m.ReturnSetting);

            AutoFillNumberCheckBox.Checked = settings.AutoFillTableNumber;
            AutoFillDateCheckBox.Checked = settings.AutoFillCurrentDataTime;
            AutoFillRandomCheckBox.Checked = settings.AutoFillRandom;
            AutoAddQrCodeToPdfCheckBox.Checked = settings.AutoAddQrCodeToPdf;
            AutoAddQrCodeToPrintCheckBox.Checked = settings.AutoAddQrCodeToPrint;
            CenterPrintCheckBox.Checked = settings.CenterPrint;
            SigleColorPrintCheckBox.Checked = settings.SigleColorPrint;
            // This format string is kept in the label's Tag rather than in a field. The TF link
            // handler reads and replaces the Tag, and save casts it back to string.
            JianTFCheckRecordLabel.Tag = settings.JianTFCheckRecordFormat;

            _yuanCheckSituationUseDefaultValue = settings.YuanCheckSituationUseDefaultValue;
            _yuanPrimaryProjectCheckSituation = settings.YuanPrimaryProjectCheckSituation;
            _yuanGeneralProjectCheckSituation = settings.YuanGeneralProjectCheckSituation;

            _jianGeneralProjectCheckRecordFormat = settings.JianGeneralProjectCheckRecordFormat;
            _jianGeneralProjectCheckResultFormat = settings.JianGeneralProjectCheckResultFormat;
            _jianGeneralProjectCheckRecordFormatAll = settings.JianGeneralProjectCheckRecordFormatAll;
            _jianGeneralProjectCheckResultFormatAll = settings.JianGeneralProjectCheckResultFormatAll;

            _jianPrimaryProjectCheckRecordFormat = settings.JianPrimaryProjectCheckRecordFormat;
            _jianPrimaryProjectCheckResultFormat = settings.JianPrimaryProjectCheckResultFormat;
            _jianPrimaryProjectCheckRecordFormatAll = settings.JianPrimaryProjectCheckRecordFormatAll;
            _jianPrimaryProjectCheckResultFormatAll = settings.JianPrimaryProjectCheckResultFormatAll;
            _jianPrimaryProjectUnCheckResult = settings.JianPrimaryProjectUnCheckResult;
            _jianGeneralProjectUnCheckResult = settings.JianGeneralProjectUnCheckResult;

            // Builds one entry per installed font family, labelled by its name. A null-tagged
            // entry is put at index 0 to mean keep the original font, and the same list is passed
            // to both pickers.
            var fontList = ComboBoxItem<System.Drawing.FontFamily>.CreateList(new InstalledFontCollection().Families, item => item.Name);
            fontList.Insert(0, new ComboBoxItem<FontFamily>(null, "-原字体-"));

            ComboBoxUtils.BindList(TableFontComboBox, fontList, null);
            ComboBoxUtils.BindList(UserFontComboBox, fontList, null);

            // An empty or null saved name selects the null "-原字体-" entry; any other name selects
            // the family whose Name equals it. For example, TableFont "" selects index 0, while
            // "Arial" selects the Arial entry if that font is installed.
            ComboBoxUtils.SetSelect(TableFontComboBox, m => (m.Tag == null && string.IsNullOrEmpty(settings.TableFont)) || m?.Tag?.Name == settings.TableFont);
            ComboBoxUtils.SetSelect(UserFontComboBox, m => (m.Tag == null && string.IsNullOrEmpty(settings.UserFont)) || m?.Tag?.Name == settings.UserFont);
        }

        private void SaveCommonSettingButton_Click(object sender, EventArgs e)
        {
            // Mirrors the selection rule above. The "-原字体-" entry has a null Tag, so it becomes
            // string.Empty, as does no selection. An empty string then reselects index 0 on the
            // next load.
            string st = (TableFontComboBox.SelectedItem as ComboBoxItem<System.Drawing.FontFamily>)?.Tag?.Name ?? string.Empty;
            string sv = (UserFontComboBox.SelectedItem as ComboBoxItem<System.Drawing.FontFamily>)?.Tag?.Name ?? string.Empty;

            // Settings are sent as one command that mixes live control states with the working
            // copies. Values changed in sub-dialogs are stored only here, so cancelling this
            // dialog discards them.
            _commandSender.Send<SaveSettingsCommand>(new SaveSettingsCommand
            {
                AutoFillTableNumber = AutoFillNumberCheckBox.Checked,
                AutoFillCurrentDataTime = AutoFillDateCheckBox.Checked,
                AutoFillRandom = AutoFillRandomCheckBox.Checked,
                AutoAddQrCodeToPdf = AutoAddQrCodeToPdfCheckBox.Checked,
                AutoAddQrCodeToPrint = AutoAddQrCodeToPrintCheckBox.Checked,

                CenterPrint = CenterPrintCheckBox.Checked,
                SigleColorPrint = SigleColorPrintCheckBox.Checked,

                JianCheckRecordFormatForGeneralProject = _jianGeneralProjectCheckRecordFormat,
                JianCheckResultFormatForGeneralProject = _jianGeneralProjectCheckResultFormat,
                JianCheckRecordFormatForGeneralProjectAll = _jianGeneralProjectCheckRecordFormatAll,
                JianCheckResultFormatForGeneralProjectAll = _jianGeneralProjectCheckResultFormatAll,

                JianCheckRecordFormatForPrimaryProject = _jianPrimaryProjectCheckRecordFormat,
                JianCheckResultFormatForPrimaryProject = _jianPrimaryProjectCheckResultFormat,
                JianCheckRecordFormatForPrimaryProjectAll = _jianPrimaryProjectCheckRecordFormatAll,
                JianCheckResultFormatForPrimaryProjectAll = _jianPrimaryProjectCheckResultFormatAll,

                JianGeneralProjectUnCheckResult = _jianGeneralProjectUnCheckResult,
                JianPrimaryProjectUnCheckResult = _jianPrimaryProjectUnCheckResult,

                JianTFCheckRecordFormat = (string)JianTFCheckRecordLabel.Tag,

                YuanCheckSituationUseDefaultValue = _yuanCheckSituationUseDefaultValue,
                YuanPrimaryProjectCheckSituation = _yuanPrimaryProjectCheckSituation,
                YuanGeneralProjectCheckSituation = _yuanGeneralProjectCheckSituation,

                TableFont = st,
                UserFont = sv,
            });

            // Setting DialogResult closes the modal dialog with OK. The designer gives the cancel
            // button DialogResult.Cancel, so it closes the dialog without sending anything.
            DialogResult = DialogResult.OK;
        }

        private void JianCheckRecordSetLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Seeds the sub-dialog with the current ten working copies. The using block disposes
            // the form after its values have been read back.
            using (JianSettingForm form = new JianSettingForm(new JianSettingForm.SettingModel
            {
                PrimaryRecordFormat = _jianPrimaryProjectCheckRecordFormat,
                PrimaryResultFormat = _jianPrimaryProjectCheckResultFormat,
                PrimaryRecordFormatAll = _jianPrimaryProjectCheckRecordFormatAll,
                PrimaryResultFormatAll = _jianPrimaryProjectCheckResultFormatAll,

                GeneralRecordFormat = _jianGeneralProjectCheckRecordFormat,
                GeneralResultFormat = _jianGeneralProjectCheckResultFormat,
                GeneralRecordFormatAll = _jianGeneralProjectCheckRecordFormatAll,
                GeneralResultFormatAll = _jianGeneralProjectCheckResultFormatAll,

                PrimaryProjectUnCheckResult = _jianPrimaryProjectUnCheckResult,
                GeneralProjectUnCheckResult = _jianGeneralProjectUnCheckResult,
            }))
            {

                form.StartPosition = FormStartPosition.CenterScreen;

                // Only on OK are all ten fields replaced from SettingValue together. Any other
                // result leaves them as they were.
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    _jianPrimaryProjectCheckRecordFormat = form.SettingValue.PrimaryRecordFormat;
                    _jianPrimaryProjectCheckResultFormat = form.SettingValue.PrimaryResultFormat;
                    _jianPrimaryProjectCheckRecordFormatAll = form.SettingValue.PrimaryRecordFormatAll;
                    _jianPrimaryProjectCheckResultFormatAll = form.SettingValue.PrimaryResultFormatAll;
                    _jianGeneralProjectCheckRecordFormat = form.SettingValue.GeneralRecordFormat;
                    _jianGeneralProjectCheckResultFormat = form.SettingValue.GeneralResultFormat;
                    _jianGeneralProjectCheckRecordFormatAll = form.SettingValue.GeneralRecordFormatAll;
                    _jianGeneralProjectCheckResultFormatAll = form.SettingValue.GeneralResultFormatAll;
                    _jianPrimaryProjectUnCheckResult = form.SettingValue.PrimaryProjectUnCheckResult;
                    _jianGeneralProjectUnCheckResult = form.SettingValue.GeneralProjectUnCheckResult;
                }
            }
        }


        private void JianTFCheckRecordSetLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The current Tag is passed in as the starting content. On OK, FormatContent replaces
            // it, and that is what save later sends.
            using (JianCheckRecordFormatSetForm form = new JianCheckRecordFormatSetForm((string)JianTFCheckRecordLabel.Tag))
            {

                form.StartPosition = FormStartPosition.CenterScreen;

                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    JianTFCheckRecordLabel.Tag = form.FormatContent;
                }
            }
        }

        /// <summary>
        /// Answers false to the base dialog's Enter-key flag for this form.
        /// </summary>
        protected override bool HandleEnterKey
        {
            get { return false; }
        }

        private void YuanCheckResultLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Packs the three acceptance-situation copies into the model the sub-dialog edits.
            var model = new YuanCheckSituationFormatSetForm.DataModel();
            model.UseDefaultValue = _yuanCheckSituationUseDefaultValue;
            model.PrimaryProjectCheckSituation = _yuanPrimaryProjectCheckSituation;
            model.GeneralProjectCheckSituation = _yuanGeneralProjectCheckSituation;

            using (var form = new YuanCheckSituationFormatSetForm(model))
            {

                form.StartPosition = FormStartPosition.CenterScreen;


                // On OK, all three values are taken from ReturnData; on any other result the
                // previous values stay.
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    var data = form.ReturnData;
                    _yuanCheckSituationUseDefaultValue = data.UseDefaultValue;
                    _yuanPrimaryProjectCheckSituation = data.PrimaryProjectCheckSituation;
                    _yuanGeneralProjectCheckSituation = data.GeneralProjectCheckSituation;
                }
            }
        }

 

        private void bgdMbSet_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

            // Opens SelectSubPage modally. No field of this dialog is passed to it, and nothing
            // from it is read back into the values saved here.
            using (SelectSubPage form = new SelectSubPage())
            {
                form.StartPosition = FormStartPosition.CenterScreen;

                if (form.ShowDialog(this) == DialogResult.OK)
                {
                }
            }
        }

        private void linkLabelSplit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Permission is queried again on every click. Only managers reach SplitForm; everyone
            // else gets a message box instead.
            var permission = _commandSender.SendAndGetResult<PermissionModel, GetPermissionCommand>(new GetPermissionCommand(), m => m.ReturnPermission);

            if (permission.IsManager)
            {
                // SplitForm starts from an empty string, and its dialog result is not read.
                // Nothing it does feeds into this dialog's save command.
                using (SplitForm form = new SplitForm(string.Empty))
                {
                    form.ShowDialog(this);
                }
            }
            else
            {
                MessageBox.Show("没有权限");
            }

        }
    }
}
