/*
 * Lets the user build a list of part names, one per line, in the shared multiline PartTextBox.
 * Three generators (floors, kilometre chainage, numbered segments) each check their inputs, build
 * a block of lines and append it to the box, and the user can also type or insert characters by
 * hand. On submit, the box text is split into lines, each line is cleaned, blank results are
 * dropped, and the list goes into ReturnResult with the checkbox flags. Setting DialogResult to OK
 * then ends the dialog. Callers should read ReturnResult and the Is* properties only after that.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;
using SyroRex;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;

using NPOI;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.FileSystem;
using SyroRex.Extensions;

namespace WelvoZo.Forms.Common
{
    /// <summary>
    /// 部位建构对话框
    /// </summary>
    public partial class PartBuilderDialog : SyroRex.WinForm.Dialogs.DialogBase
    {
        /// <summary>
        /// Carries the cleaned, non-empty lines from PartTextBox. It is created only in
        /// SubmitButton_Click.
        /// </summary>
        public class ResultModel
        {

            public List<string> Parts { get; set; }
            
        }

        #region 成员变量

        /// <summary>
        /// Writes one line per floor from start to end inclusive. For example, section "A", floors
        /// 1 to 3 and part "墙" give "A1层墙", "A2层墙" and "A3层墙". When BuildNameMore is checked, each
        /// line also gets a second floor number and the extra part text.
        /// </summary>
        private void BuildNameButton_Click(object sender, EventArgs e)
        {
            string sectionName = BuildNameForSectionName.Text.Trim();
            string part = BuildNameForPart.Text.Trim();
            string morePart = BuildNameForMorePart.Text.Trim();
            bool isChineseNumber = ChineseNumberCheckBox.Checked;
            int startCeng = Convert.ToInt32(BuildNameForFloorStart.Value);
            int endCeng = Convert.ToInt32(BuildNameForFloorEnd.Value);
            int moreStartCeng = Convert.ToInt32(BuildNameForMoreFloorStart.Value);
            // Equal start and end floors are allowed and give exactly one line.
            if (endCeng < startCeng)
            {
                MessageBoxDialog.Show("结束楼层不能小于开始楼层", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                BuildNameForFloorEnd.Focus();
                return;
            }
            List<string> parts = new List<string>();
            for (int i = startCeng; i <= endCeng; i++)
            {

                // The offset is the same on every pass, so the second floor number moves in step
                // with the first. With start 1 and second start 2, floor 1 pairs with 2, floor 2
                // with 3, and so on.
                int subMore = moreStartCeng - startCeng;

                string cengName;
                if (isChineseNumber)
                {
                    cengName = StringUtils.GetChineseNumber(i);
                }
                else
                {
                    cengName = i.ToString();
                }

                string ps;
                if (BuildNameMore.Checked)
                {
                    int mi = i + subMore;
                    string cengMore;
                    if (isChineseNumber)
                    {
                        cengMore = StringUtils.GetChineseNumber(mi);
                    }
                    else
                    {
                        cengMore = mi.ToString();
                    }
                    ps = sectionName + cengName + "层" + part + cengMore + "层" + morePart;
                }
                else
                {
                    ps = sectionName + cengName + "层" + part;
                }
                parts.Add(ps);
            }
            var s = string.Join(Environment.NewLine, parts.ToArray());
            // The newline is added only when the box already has text, so the new block starts on
            // its own line and an empty box gets no leading blank line.
            if (!string.IsNullOrEmpty(PartTextBox.Text))
            {
                PartTextBox.Text = PartTextBox.Text + Environment.NewLine;
            }
            PartTextBox.Text = PartTextBox.Text + s;
        }

        /// <summary>
        /// Turns a distance in metres into the kName, the kilometres, "+" and the metres padded to
        /// three digits. For example, 1250 with "K" gives "K1+250", and 75 gives "K0+075".
        /// </summary>
        private string GetRoadPositionName(int number, string kName)
        {
            if (number < 1000)
            {
                return kName + "0+" + number.ToString("D3");
            }
            else
            {
                int kPosition = number / 1000;
                int bPosition = number % 1000; 
                return string.Format("{0}{1}+{2}", kName, kPosition, bPosition.ToString("D3"));
            }
        }
        /// <summary>
        /// Splits the span from start to end, both converted to metres, into steps of oneLong
        /// metres. For example, K0+900 to K1+100 with step 100 gives "K0+900～K1+000" and
        /// "K1+000～K1+100". Neighbouring lines share their boundary value.
        /// </summary>
        private void BuildRoadPartButton_Click(object sender, EventArgs e)
        {
            int oneLong = Convert.ToInt32(Math.Floor(RoadOnePartLongNumericUpDown.Value));
            int kStart = Convert.ToInt32(Math.Floor(RoadKStartNumericUpDown.Value));
            int bStart = Convert.ToInt32(Math.Floor(RoadBStartNumericUpDown.Value)); 
            int kEnd = Convert.ToInt32(Math.Floor(RoadKEndNumericUpDown.Value));
            int bEnd = Convert.ToInt32(Math.Floor(RoadBEndNumericUpDown.Value));
            
            // The end must come strictly after the start. Kilometres are compared first, and
            // metres only when the kilometres are equal.
            if (kStart > kEnd)
            {
                MessageBoxDialog.Show(this, "结束值不能小于起始值", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                RoadKEndNumericUpDown.Focus();
                return;
            }
            if (kStart == kEnd)
            {
                if (bStart > bEnd)
                {
                    MessageBoxDialog.Show(this, "结束值不能小于起始值", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                    RoadBEndNumericUpDown.Focus();
                    return;
                }
                else if (bStart == bEnd)
                {
                    MessageBoxDialog.Show(this, "结束值不能等于起始值", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                    RoadBEndNumericUpDown.Focus();
                    return;
                }
            }

            // The designer sets no Minimum on this control, so 0 can reach this point. A zero step
            // would never move i forward.
            if (oneLong <= 0)
            {
                MessageBoxDialog.Show(this, "每几米生成一项必须大于0", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                RoadOnePartLongNumericUpDown.Focus();
                return;
            }

            int startValue = kStart * 1000 + bStart;
            int endValue = kEnd * 1000 + bEnd;

            var s = KRoadSplitCharTextBox.Text;

            List<string> parts = new List<string>();

            // The strict < means no zero-length piece is made at endValue.
            for (int i = startValue; i < endValue; i = i + oneLong)
            {
                int s1 = i;
                int e1 = i + oneLong;
                // Clips the last piece. From K0+000 to K0+250 with step 100, the third piece ends
                // at 250 rather than 300.
                if (e1 > endValue)
                {
                    e1 = endValue;
                }
                parts.Add(RoadPartPrefixNameTextBox.Text + GetRoadPositionName(s1, RoadKStartNameTextBox.Text)
                    + s + GetRoadPositionName(e1, RoadKEndNameTextBox.Text)
                    + RoadPartSubfixNameTextBox.Text);
            }
            var s2 = string.Join(Environment.NewLine, parts.ToArray());
            if (!string.IsNullOrEmpty(PartTextBox.Text))
            {
                PartTextBox.Text = PartTextBox.Text + Environment.NewLine;
            }
            PartTextBox.Text = PartTextBox.Text + s2;

        }

        /// <summary>
        /// Groups the whole numbers from start to end inclusive into runs of oneLong numbers. With
        /// W prefixes and start 1, end 10, step 3, it gives "W1～W3", "W4～W6", "W7～W9" and
        /// "W10～W10".
        /// </summary>
        private void BuildWellPartButton_Click(object sender, EventArgs e)
        {
            string pre = WellPartPrefixNameTextBox.Text;
            string sub = WellPartSubfixNameTextBox.Text;
            // The designer sets this control's Minimum to 1, so i always moves forward.
            int oneLong = Convert.ToInt32(Math.Floor(WellOnePartLongNumericUpDown.Value));
            int start = Convert.ToInt32(Math.Floor(WellStartNumericUpDown.Value));
            int end = Convert.ToInt32(Math.Floor(WellEndNumericUpDown.Value));
            string splitString = WellSplitCharTextBox.Text;
            string startPrefixString = WellStartPrefixTextBox.Text;
            string endPrefixString = WellEndPrefixTextBox.Text;

            // Unlike the floor generator, equal values are rejected here.
            if (end <= start)
            {
                MessageBoxDialog.Show(this, "结束数字必须大于开始数字", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }
            List<string> parts = new List<string>();

            for (int i = start; i <= end; i = i + oneLong)
            {
                int s1 = i;
                int e1 = i + oneLong - 1;
                if (e1 > end)
                {
                    e1 = end;
                }
                parts.Add(string.Format("{0}{1}{2}{3}{4}{5}{6}", pre, startPrefixString, s1, splitString, endPrefixString, e1, sub));
            }
            var s2 = string.Join(Environment.NewLine, parts.ToArray());
            if (!string.IsNullOrEmpty(PartTextBox.Text))
            {
                PartTextBox.Text = PartTextBox.Text + Environment.NewLine;
            }
            PartTextBox.Text = PartTextBox.Text + s2;
        }

        private void AddSpecialCharButton_Click(object sender, EventArgs e)
        {
            // The dialog is shown non-modally. Each time its callback runs, it refocuses
            // PartTextBox before calling StringUtils.CurosorInsertText.
            var dialog = new SpecialCharDialog((content) =>
            {
                PartTextBox.Focus();
                StringUtils.CurosorInsertText(content);

            }, null, null, null);
            dialog.StartPosition = FormStartPosition.CenterScreen;
            dialog.Show(this);
        }

        #endregion

        #region 属性

        /// <summary>
        /// Returns false. The multiline PartTextBox uses Enter to start new lines.
        /// </summary>
        protected override bool HandleEnterKey
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// These flags are copied from the checkboxes only on submit, so until then they stay
        /// false.
        /// </summary>
        public bool IsCopyBy { get; set; }
        public bool IsCopyYs { get; set; }

        public bool IsRefresh { get; set; }
        public bool IsDelete { get; set; }

        /// <summary>
        /// This flag is the inverse of IsResourceTableCheckBox.Checked.
        /// </summary>
        public bool IsCopyResourceTable{ get; set; }

        #endregion

        #region 方法
        
        /// <summary>
        /// isCheckCopyBaoYan is nullable, but .Value is read without a check, so callers must not
        /// pass null. defaultText pre-fills the text box so that generated blocks are appended
        /// after it.
        /// </summary>
        public PartBuilderDialog(bool showCopyBaoYan = false, bool showCopyYuanShi = false,bool showMoreOptions = false,
            bool? isCheckCopyBaoYan = true,string defaultText = null)
        {
            InitializeComponent();
            PartTextBox.Focus();
            this.chkCopyBy.Checked = isCheckCopyBaoYan.Value;
            this.chkCopyBy.Visible = showCopyBaoYan;
            this.chkCopyYs.Visible = showCopyYuanShi;
            this.MoreLink.Visible = showMoreOptions;
            this.PartTextBox.Text = defaultText;
        }

        /// <summary>
        /// Resets the second floor range to start one floor after the first, with the same span.
        /// For example, floors 1 to 10 give a second range of 2 to 11. It then shows or hides the
        /// second-range controls to match the checkbox.
        /// </summary>
        private void BuildNameMore_CheckedChanged(object sender, EventArgs e)
        {
           int startCeng = Convert.ToInt32(BuildNameForFloorStart.Value);
            int endCeng = Convert.ToInt32(BuildNameForFloorEnd.Value);
            var checkBox = (CheckBox) sender;
            BuildNameForMoreFloorStart.Value = BuildNameForFloorStart.Value + 1;
            BuildNameForMoreFloorEnd.Value = BuildNameForFloorStart.Value + 1 + (endCeng - startCeng);
            BuildNameForMoreFloorStart.Visible = checkBox.Checked;
            BuildNameForMoreFloorEnd.Visible = checkBox.Checked;
            BuildNameForMorePart.Visible = checkBox.Checked;
            BuildNameForMoreLabel.Visible = checkBox.Checked;
        }

        /// <summary>
        /// HideHeight is the height of the lower checkbox row in ButtonPanel. It is hidden by
        /// shrinking the panel rather than by moving controls.
        /// </summary>
        const int HideHeight = 30;
        /// <summary>
        /// True while the row is collapsed. It must match the shrink done in the Shown handler, or
        /// MoreLink would grow and shrink the panel the wrong way round.
        /// </summary>
        public bool IsPackUp = true;

        
        private void PartBuilderForm_Shown(object sender, EventArgs e)
        {
            this.PartTextBox.Focus();
            // This runs once after the form is shown. It collapses the extra row so the panel
            // starts in the state that IsPackUp = true describes.
            this.ButtonPanel.Height = this.ButtonPanel.Height - HideHeight;
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            var content = PartTextBox.Text;
            // Splitting on CR and LF as separate characters, with empty entries removed, stops
            // CRLF pairs and blank lines from producing empty items.
            var items = new List<string>(content.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
            // Each line is cleaned by StringUtils.ClearSpaceAndMore, and lines that end up empty
            // are dropped. The ?. and ?? treat a null list as empty.
            var list = items.Mapping(m => StringUtils.ClearSpaceAndMore(m))?.FindAll(m=> !string.IsNullOrEmpty(m));
            if ((list?.Count ?? 0) == 0)
            {
                MessageBoxDialog.Show(this, "部分不能为空", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }
             ReturnResult = new ResultModel()
             {
                 Parts = list

             };
            IsCopyBy = this.chkCopyBy.Checked;
            IsCopyYs = this.chkCopyYs.Checked;
            IsRefresh = this.RefreshRandomCheckBox.Checked;
            IsDelete = this.DeleteCurrentProjectNodeCheckBox.Checked;
            IsCopyResourceTable = !this.IsResourceTableCheckBox.Checked;
            // In WinForms, setting DialogResult on a modal form closes it. That is why
            // ReturnResult and the flags are set first.
            this.DialogResult = DialogResult.OK;
            
        }

        public ResultModel ReturnResult
        {
            get;
            private set;
        }
        #endregion

        
        
        private void PartTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A selects the whole box.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
            {
                ((TextBox)sender).SelectAll();
            }
        }

        private void MoreLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Expanding adds HideHeight back and shows the two extra checkboxes. Collapsing
            // reverses both steps and flips IsPackUp, so repeated clicks keep the panel height in
            // step.
            if (IsPackUp)
            {
                this.MoreLink.Text = "收起更多<<";
                this.ButtonPanel.Height = this.ButtonPanel.Height + HideHeight;
                IsPackUp = false;
                this.IsResourceTableCheckBox.Visible = true;
                this.RefreshRandomCheckBox.Visible = true;

            }
            else
            {
                this.MoreLink.Text = "更多>>";
                this.ButtonPanel.Height = this.ButtonPanel.Height - HideHeight;
                IsPackUp = true;
                this.IsResourceTableCheckBox.Visible = false;
                this.RefreshRandomCheckBox.Visible = false;

            }
        }
    }

   
}
