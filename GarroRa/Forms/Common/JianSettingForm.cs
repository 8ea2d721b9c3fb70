/*
 * Lets the user edit ten text templates used for inspection-batch records and results: record and
 * result formats for primary and general items, each in a sampled and a full-count variant, plus
 * the primary and general results for unchecked items. The constructor copies a SettingModel into
 * read-only text boxes, and the SettingValue getter builds a new SettingModel from those boxes.
 * The format buttons edit a box through a modal JianCheckRecordFormatSetForm, and the reset
 * buttons fill every box with fixed presets. The unchecked-result boxes can instead be unlocked
 * for direct typing or set from preset buttons.
 */
using System;
using System.Windows.Forms;

namespace GarroRa.Forms.Common
{
    public partial class JianSettingForm : Form
    {
        /// <summary>
        /// The data argument is dereferenced for every field, so it must not be null.
        /// InitializeComponent must run first because it creates the text boxes and panels that are
        /// assigned below.
        /// </summary>
        public JianSettingForm(SettingModel data)
        {
            InitializeComponent();
            CheckRecordPrimaryTextBox.Text = data.PrimaryRecordFormat;
            CheckResultPrimaryTextBox.Text = data.PrimaryResultFormat;
            CheckRecordPrimaryAllTextBox.Text = data.PrimaryRecordFormatAll;
            CheckResultPrimaryAllTextBox.Text = data.PrimaryResultFormatAll;
            CheckRecordGeneralTextBox.Text = data.GeneralRecordFormat;
            CheckResultGeneralTextBox.Text = data.GeneralResultFormat;
            CheckRecordGeneralAllTextBox.Text = data.GeneralRecordFormatAll;
            CheckResultGeneralAllTextBox.Text = data.GeneralResultFormatAll;
            UnCheckResultPrimaryTextBox.Text = data.PrimaryProjectUnCheckResult;
            UnCheckResultGeneralTextBox.Text = data.GeneralProjectUnCheckResult;
            // The preset button panels start hidden and appear only when the matching edit-content
            // button is clicked.
            PrimaryUnCheckButtonPanel.Visible = false;
            GeneralUnCheckButtonPanel.Visible = false;
        }

        /// <summary>
        /// Setting DialogResult closes the form when it was opened with ShowDialog, and the caller
        /// can then read SettingValue.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The designer also sets Cancel as this button's DialogResult, so this assignment gives
        /// the same result.
        /// </summary>
        private void ReturnButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Each format handler follows the same pattern: open the editor with the box's current
        /// text, a title and a sample template, centred on this form. Copy the edited text back
        /// only on OK. The using block disposes the editor whether or not the user confirmed.
        /// </summary>
        private void CheckRecordPrimaryButton_Click(object sender, System.EventArgs e)
        {
            using (JianCheckRecordFormatSetForm form = new JianCheckRecordFormatSetForm(
                       title: "检验批主控项目检查记录格式",
                       formatContent: CheckRecordPrimaryTextBox.Text,
                       sampleResult: "抽查{总数}处，合格{合格数}处"))
            {
                form.StartPosition = FormStartPosition.CenterParent;

                // Passing this as owner lets CenterParent position the editor over this form.
                // Cancel or closing the editor leaves the box unchanged.
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    CheckRecordPrimaryTextBox.Text = form.FormatContent;
                }
            }
        }

        /// <summary>
        /// Result formats use the single-placeholder sample "{合格率}" instead of the count-based
        /// record sample.
        /// </summary>
        private void CheckResultPrimaryButton_Click(object sender, EventArgs e)
        {
            using (JianCheckRecordFormatSetForm form = new JianCheckRecordFormatSetForm(
                       title: "检验批主控项目检查结果格式",
                       formatContent: CheckResultPrimaryTextBox.Text,
                       sampleResult: "{合格率}"))
            {
                form.StartPosition = FormStartPosition.CenterParent;

                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    CheckResultPrimaryTextBox.Text = form.FormatContent;
                }
            }
        }

        private void CheckRecordGeneralButton_Click(object sender, System.EventArgs e)
        {
            using (JianCheckRecordFormatSetForm form = new JianCheckRecordFormatSetForm(
                       title: "检验批一般项目检查记录格式",
                       formatContent: CheckRecordGeneralTextBox.Text,
                       sampleResult: "抽查{总数}处，合格{合格数}处"))
            {
                form.StartPosition = FormStartPosition.CenterParent;

                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    CheckRecordGeneralTextBox.Text = form.FormatContent;
                }
            }
        }

        private void CheckResultGeneralButton_Click(object sender, EventArgs e)
        {
            using (JianCheckRecordFormatSetForm form = new JianCheckRecordFormatSetForm(
                       title: "检验批一般项目检查结果格式",
                       formatContent: CheckResultGeneralTextBox.Text,
                       sampleResult: "{合格率}"))
            {
                form.StartPosition = FormStartPosition.CenterParent;

                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    CheckResultGeneralTextBox.Text = form.FormatContent;
                }
            }
        }

        /// <summary>
        /// Full-count record templates use a different sample, with wording for a complete check
        /// instead of a sample check.
        /// </summary>
        private void CheckRecordPrimaryAllButton_Click(object sender, EventArgs e)
        {
            using (JianCheckRecordFormatSetForm form = new JianCheckRecordFormatSetForm(
                       title: "检验批主控项目（全数）检查记录格式",
                       formatContent: CheckRecordPrimaryAllTextBox.Text,
                       sampleResult: "共{总数}处，全部检查，合格{合格数}处"))
            {
                form.StartPosition = FormStartPosition.CenterParent;

                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    CheckRecordPrimaryAllTextBox.Text = form.FormatContent;
                }
            }
        }

        /// <summary>
        /// This is the only result format whose sample is a plain check mark with no placeholder,
        /// matching what the reset presets write here.
        /// </summary>
        private void CheckResultPrimaryAllButton_Click(object sender, EventArgs e)
        {
            using (JianCheckRecordFormatSetForm form = new JianCheckRecordFormatSetForm(
                       title: "检验批主控项目（全数）检查结果格式",
                       formatContent: CheckResultPrimaryAllTextBox.Text,
                       sampleResult: "√"))
            {
                form.StartPosition = FormStartPosition.CenterParent;

                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    CheckResultPrimaryAllTextBox.Text = form.FormatContent;
                }
            }
        }

        private void CheckRecordGeneralAllButton_Click(object sender, EventArgs e)
        {
            using (JianCheckRecordFormatSetForm form = new JianCheckRecordFormatSetForm(
                       title: "检验批一般项目（全数）检查记录格式",
                       formatContent: CheckRecordGeneralAllTextBox.Text,
                       sampleResult: "共{总数}处，全部检查，合格{合格数}处"))
            {
                form.StartPosition = FormStartPosition.CenterParent;

                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    CheckRecordGeneralAllTextBox.Text = form.FormatContent;
                }
            }
        }

        private void CheckResultGeneralAllButton_Click(object sender, EventArgs e)
        {
            using (JianCheckRecordFormatSetForm form = new JianCheckRecordFormatSetForm(
                       title: "检验批一般项目（全数）检查结果格式",
                       formatContent: CheckResultGeneralAllTextBox.Text,
                       sampleResult: "{合格率}"))
            {
                form.StartPosition = FormStartPosition.CenterParent;

                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    CheckResultGeneralAllTextBox.Text = form.FormatContent;
                }
            }
        }

        /// <summary>
        /// Overwrites all ten boxes with presets, including the unchecked-result boxes, regardless
        /// of their current content. The values are identical to those written by
        /// ResetStyle1Button_Click.
        /// </summary>
        private void ResetButton_Click(object sender, EventArgs e)
        {
            CheckRecordPrimaryTextBox.Text = "抽查{总数}处，合格{合格数}处";
            CheckResultPrimaryTextBox.Text = "{合格率}";
            
            CheckRecordGeneralTextBox.Text = "抽查{总数}处，合格{合格数}处";
            CheckResultGeneralTextBox.Text = "{合格率}";
            
            CheckRecordPrimaryAllTextBox.Text = "共{总数}处，全部检查，合格{合格数}处";
            CheckResultPrimaryAllTextBox.Text = "√";
            
            CheckRecordGeneralAllTextBox.Text = "共{总数}处，全部检查，合格{合格数}处";
            CheckResultGeneralAllTextBox.Text = "{合格率}";

            UnCheckResultPrimaryTextBox.Text = "√";
            UnCheckResultGeneralTextBox.Text = "√";
        }

        /// <summary>
        /// Style one keeps placeholder-based results, except that the primary full-count result and
        /// both unchecked results are a check mark.
        /// </summary>
        private void ResetStyle1Button_Click(object sender, EventArgs e)
        {
            CheckRecordPrimaryTextBox.Text = "抽查{总数}处，合格{合格数}处";
            CheckResultPrimaryTextBox.Text = "{合格率}";

            CheckRecordGeneralTextBox.Text = "抽查{总数}处，合格{合格数}处";
            CheckResultGeneralTextBox.Text = "{合格率}";

            CheckRecordPrimaryAllTextBox.Text = "共{总数}处，全部检查，合格{合格数}处";
            CheckResultPrimaryAllTextBox.Text = "√";

            CheckRecordGeneralAllTextBox.Text = "共{总数}处，全部检查，合格{合格数}处";
            CheckResultGeneralAllTextBox.Text = "{合格率}";

            UnCheckResultPrimaryTextBox.Text = "√";
            UnCheckResultGeneralTextBox.Text = "√";
        }

        /// <summary>
        /// Style two keeps the same record templates as style one but sets every result box,
        /// including both unchecked results, to the fixed text "合格" with no placeholder.
        /// </summary>
        private void ResetStyle2Button_Click(object sender, EventArgs e)
        {
            CheckRecordPrimaryTextBox.Text = "抽查{总数}处，合格{合格数}处";
            CheckResultPrimaryTextBox.Text = "合格";

            CheckRecordGeneralTextBox.Text = "抽查{总数}处，合格{合格数}处";
            CheckResultGeneralTextBox.Text = "合格";

            CheckRecordPrimaryAllTextBox.Text = "共{总数}处，全部检查，合格{合格数}处";
            CheckResultPrimaryAllTextBox.Text = "合格";

            CheckRecordGeneralAllTextBox.Text = "共{总数}处，全部检查，合格{合格数}处";
            CheckResultGeneralAllTextBox.Text = "合格";

            UnCheckResultPrimaryTextBox.Text = "合格";
            UnCheckResultGeneralTextBox.Text = "合格";
        }

        /// <summary>
        /// Unlike the format boxes, the primary unchecked result is edited in place. Unlocking the
        /// box and showing the preset panel has no reverse step in this class, so both stay in
        /// effect for the rest of the form's life.
        /// </summary>
        private void UnCheckResultPrimaryButton_Click(object sender, EventArgs e)
        {
            // Focus is given before ReadOnly is cleared. Both happen in the same handler, so the
            // user can type into the box at once.
            UnCheckResultPrimaryTextBox.Focus();
            UnCheckResultPrimaryTextBox.ReadOnly = false;
            PrimaryUnCheckButtonPanel.Visible = true;
        }

        private void UnCheckResultGeneralButton_Click(object sender, EventArgs e)
        {
            UnCheckResultGeneralTextBox.Focus();
            UnCheckResultGeneralTextBox.ReadOnly = false;
            GeneralUnCheckButtonPanel.Visible = true;
        }

        /// <summary>
        /// The clicked button's own caption becomes the value, so changing a preset button's Text
        /// changes what gets stored. The three primary handlers differ only in which button raises
        /// them.
        /// </summary>
        private void PrimaryUnCheckChar1Button_Click(object sender, EventArgs e)
        {
            UnCheckResultPrimaryTextBox.Text = (sender as Button).Text;
        }

        private void PrimaryUnCheckChar2Button_Click(object sender, EventArgs e)
        {
            UnCheckResultPrimaryTextBox.Text = (sender as Button).Text;
        }

        private void PrimaryUnCheckChar3Button_Click(object sender, EventArgs e)
        {
            UnCheckResultPrimaryTextBox.Text = (sender as Button).Text;
        }

        /// <summary>
        /// Same as the primary presets, but writes into the general unchecked-result box.
        /// </summary>
        private void GeneralUnCheckChar1Button_Click(object sender, EventArgs e)
        {
            UnCheckResultGeneralTextBox.Text = (sender as Button).Text;
        }

        private void GeneralUnCheckChar2Button_Click(object sender, EventArgs e)
        {
            UnCheckResultGeneralTextBox.Text = (sender as Button).Text;
        }

        /// <summary>
        /// For example, clicking the button captioned "合格" sets the general unchecked result to
        /// "合格". SettingValue picks this up when the caller reads it.
        /// </summary>
        private void GeneralUnCheckChar3Button_Click(object sender, EventArgs e)
        {
            UnCheckResultGeneralTextBox.Text = (sender as Button).Text;
        }
    }
}
