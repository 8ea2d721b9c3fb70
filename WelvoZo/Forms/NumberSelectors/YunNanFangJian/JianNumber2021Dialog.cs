/*
 * Lets the user compose a five-part code and writes it to one position of an AxCell. The
 * constructor only slices fallback codes out of tableNumber, and all binding waits for the Shown
 * event. Shown merges the saved cell variables with those fallbacks, fills the project list, and
 * then fills three chained lists from the tree returned by InfoNum.GetYunNanFangJian2021Class,
 * where each list is built from the SubClasses of its parent's selection. The OK button and
 * EnterHandler both call Submit, which validates the input, writes the variables and the cell,
 * calls the optional callback, saves and closes.
 */
using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Models;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using WelvoZo.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelvoZo.Forms.NumberSelectors.YunNanFangJian
{
    /// <summary>
    /// Builds a number of the form project-FenBu-ZhiFenBu-FenXiang-sequence, for example
    /// "A1-01-02-03-005". It writes the number into one cell and stores each part in cell variables
    /// so the next opening preselects them.
    /// </summary>
    public class JianNumber2021Dialog : DialogBase
    {
        /// <summary>
        /// The target of both writes: its string at _position receives the composed number, and it
        /// also holds the named string variables that are read back on the next opening.
        /// </summary>
        private readonly AxCell _cell;

        private readonly CellPosition _position;

        /// <summary>
        /// Used as the sequence only when the saved sequence variable is empty. Three-digit padding
        /// happens later, in Submit.
        /// </summary>
        private readonly string _defaultXuhao;

        /// <summary>
        /// Each of these three stays null when tableNumber is too short to cover its slice. A null
        /// default leads the matching Bind method to select the first entry.
        /// </summary>
        private readonly string _defaultFenBu;

        private readonly string _defaultZhiFenBu;

        private readonly string _defaultFenXiang;

        /// <summary>
        /// Multi-line text; each non-blank line becomes one project candidate in BindProject.
        /// </summary>
        private readonly string _project;

        /// <summary>
        /// Optional, and skipped when null. Submit calls it with an empty first argument and the
        /// project text.
        /// </summary>
        private readonly XAction<string, string> _yunNanMaterialInfoAction;

        /// <summary>
        /// The cancel button. It closes the dialog through its DialogResult alone.
        /// </summary>
        private Button button2;

        private Button SubmitButton;

        private ComboBox ZhiFenBuComboBox;

        private ComboBox FenBuComboBox;

        private Label label6;

        private Label label5;

        private Label label4;

        private Label label3;

        private ComboBox FenXiangComboBox;

        private ComboBox ProjectComboBox;

        private Label label7;

        private TextBox XuHaoTextBox;

        private IContainer components = null;

        /// <summary>
        /// tableNumber supplies fallback codes in two-character slices, so "010203" gives "01",
        /// "02" and "03". A shorter value fills only the slices it fully covers, and characters
        /// past the sixth are ignored.
        /// </summary>
        public JianNumber2021Dialog(AxCell cell, CellPosition position, string yunNanProject, string tableNumber, string xuhao, XAction<string, string> action = null)
        {
            // Controls are created here but nothing is bound yet. Binding reads cell variables and
            // happens in the Shown handler.
            this.InitializeComponent();
            if (!string.IsNullOrEmpty(tableNumber))
            {
                // For example, "0102" sets FenBu to "01" and ZhiFenBu to "02", and FenXiang stays
                // null.
                if (tableNumber.Length >= 2)
                {
                    this._defaultFenBu = tableNumber.Substring(0, 2);
                }
                if (tableNumber.Length >= 4)
                {
                    this._defaultZhiFenBu = tableNumber.Substring(2, 2);
                }
                if (tableNumber.Length >= 6)
                {
                    this._defaultFenXiang = tableNumber.Substring(4, 2);
                }
            }
            // May be null. Shown then writes null to the text box, which displays as empty.
            this._defaultXuhao = xuhao;
            this._cell = cell;
            this._position = position;
            this._project = yunNanProject;
            this._yunNanMaterialInfoAction = action;
        }

        /// <summary>
        /// Candidates are listed in priority order: the prefix already in the cell, the last
        /// submitted project, then each non-blank line of the project text. Duplicates are removed
        /// and the first entry is preselected, so an existing cell value wins.
        /// </summary>
        private void BindProject()
        {
            // Always 0, so the first candidate is the one selected.
            int index = 0;
            this.ProjectComboBox.Items.Clear();
            // The cell's current text is read so that an existing number contributes its project
            // part.
            string cellString = CellUtils.GetCellString(this._cell, this._position);
            // Only text before the first dash counts as the project, so "A1-01-02-03-005" yields
            // "A1". A project containing a dash is cut there when read back.
            int dashIndex = string.IsNullOrEmpty(cellString) ? -1 : cellString.IndexOf("-");
            // A value without a dash yields no candidate, so a cell holding just "A1" adds nothing
            // here.
            string text = (dashIndex < 0 ? null : cellString.Substring(0, dashIndex));
            // Written by Submit in both this dialog and the shorter one.
            string stringVarContent = CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_project");
            List<string> list = new List<string>();
            if (!string.IsNullOrEmpty(text))
            {
                list.Add(text);
            }
            if (!string.IsNullOrEmpty(stringVarContent))
            {
                list.Add(stringVarContent);
            }
            string project = this._project;
            // Splitting on CR and LF separately leaves an empty piece between them, which
            // RemoveEmptyEntries drops. The filter also drops whitespace-only lines.
            List<string> list2 = ((project != null) ? ListExtensions.XFindAll<string>(project.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries), delegate (string item)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    // Trim is used only for the test. A kept line is added untrimmed, so " A1 "
                    // keeps its spaces.
                    return !string.IsNullOrEmpty(item.Trim());
                }
                return false;
            }) : null);
            if (list2?.Count > 0)
            {
                list.AddRange(list2);
            }
            list = ListExtensions.XDistinct<string>(list);
            foreach (string project_ in list)
            {
                this.ProjectComboBox.Items.Add(project_);
            }
            // Needed because setting SelectedIndex to 0 on an empty list throws
            // ArgumentOutOfRangeException.
            if (this.ProjectComboBox.Items.Count > 0)
            {
                this.ProjectComboBox.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Both child lists are emptied because they depend on this selection. An empty or
        /// unmatched code falls back to the first entry, since the index is clamped to 0.
        /// </summary>
        private void BindFenBu(string selectedCode = null)
        {
            this.FenBuComboBox.Items.Clear();
            this.ZhiFenBuComboBox.Items.Clear();
            this.FenXiangComboBox.Items.Clear();
            // Top level of the code tree. Its SubClasses feed ZhiFenBu, and theirs feed FenXiang.
            List<InfoNum> yunNanFangJian2021Class = InfoNum.GetYunNanFangJian2021Class();
            if (yunNanFangJian2021Class?.Count > 0)
            {
                foreach (InfoNum infonum in yunNanFangJian2021Class)
                {
                    // The display text joins code and name with no separator. Matching is done on
                    // Tag.Code, not on this text.
                    this.FenBuComboBox.Items.Add(new ComboBoxItem<InfoNum>(infonum, infonum.Code + infonum.Name));
                }
                int num;
                if (!string.IsNullOrEmpty(selectedCode))
                {
                    num = ComboBoxUtils.GetIndex<ComboBoxItem<InfoNum>>(this.FenBuComboBox, (ComboBoxItem<InfoNum> m) => m.Tag.Code == selectedCode);
                }
                else
                {
                    num = -1;
                }
                // When the tree is empty this line is skipped and the list has no selection, so
                // Submit stops at the FenBu check.
                this.FenBuComboBox.SelectedIndex = Math.Max(num, 0);
            }
        }

        /// <summary>
        /// This list stays empty when no FenBu is selected or the selection has no subclasses.
        /// Submit then rejects the empty selection.
        /// </summary>
        private void BindZhiFenBu(string selectedCode = null)
        {
            this.ZhiFenBuComboBox.Items.Clear();
            this.FenXiangComboBox.Items.Clear();
            // Reads the FenBu selection, so BindFenBu must have run before this method.
            ComboBoxItem<InfoNum> comboBoxItem = this.FenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            if (comboBoxItem?.Tag?.SubClasses?.Count > 0)
            {
                foreach (InfoNum infonum in comboBoxItem.Tag.SubClasses)
                {
                    this.ZhiFenBuComboBox.Items.Add(new ComboBoxItem<InfoNum>(infonum, infonum.Code + infonum.Name));
                }
                int num;
                if (!string.IsNullOrEmpty(selectedCode))
                {
                    num = ComboBoxUtils.GetIndex<ComboBoxItem<InfoNum>>(this.ZhiFenBuComboBox, (ComboBoxItem<InfoNum> m) => m.Tag.Code == selectedCode);
                }
                else
                {
                    num = -1;
                }
                // Once Shown has attached the change handlers, this assignment also triggers
                // BindFenXiang(null).
                this.ZhiFenBuComboBox.SelectedIndex = Math.Max(num, 0);
            }
        }

        /// <summary>
        /// Fills FenXiang from the subclasses of the selected ZhiFenBu, preferring selectedCode and
        /// otherwise selecting the first entry. The list stays empty when there is nothing to show,
        /// and Submit rejects that.
        /// </summary>
        private void BindFenXiang(string selectedCode = null)
        {
            this.FenXiangComboBox.Items.Clear();
            ComboBoxItem<InfoNum> comboBoxItem = this.ZhiFenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            if (comboBoxItem?.Tag?.SubClasses?.Count > 0)
            {
                foreach (InfoNum infonum in comboBoxItem.Tag.SubClasses)
                {
                    this.FenXiangComboBox.Items.Add(new ComboBoxItem<InfoNum>(infonum, infonum.Code + infonum.Name));
                }
                int num;
                if (!string.IsNullOrEmpty(selectedCode))
                {
                    num = ComboBoxUtils.GetIndex<ComboBoxItem<InfoNum>>(this.FenXiangComboBox, (ComboBoxItem<InfoNum> m) => m.Tag.Code == selectedCode);
                }
                else
                {
                    num = -1;
                }
                this.FenXiangComboBox.SelectedIndex = Math.Max(num, 0);
            }
        }

        /// <summary>
        /// Checks run in on-screen order and focus the first missing field. Nothing is written
        /// until every check passes.
        /// </summary>
        private void Submit()
        {
            // ProjectComboBox accepts typed text, so Text is read rather than SelectedItem.
            string text = this.ProjectComboBox.Text;
            // Each of these three can be null when its list was left empty, and the checks below
            // stop on the first null one.
            ComboBoxItem<InfoNum> comboBoxItem = this.FenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            ComboBoxItem<InfoNum> comboBoxItem2 = this.ZhiFenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            ComboBoxItem<InfoNum> comboBoxItem3 = this.FenXiangComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            string text2 = this.XuHaoTextBox.Text;
            if (string.IsNullOrEmpty(text))
            {
                MessageBoxDialog.Show("请填写单位工程", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.ProjectComboBox.Focus();
                return;
            }
            if (comboBoxItem == null)
            {
                MessageBoxDialog.Show("请选择分部", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.FenBuComboBox.Focus();
                return;
            }
            if (comboBoxItem2 == null)
            {
                MessageBoxDialog.Show("请选择子分部", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.ZhiFenBuComboBox.Focus();
                return;
            }
            if (comboBoxItem3 == null)
            {
                MessageBoxDialog.Show("请选择分项", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.FenXiangComboBox.Focus();
                return;
            }
            if (string.IsNullOrEmpty(text2))
            {
                MessageBoxDialog.Show("请填写序号", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.XuHaoTextBox.Focus();
                return;
            }
            int num;
            // A numeric sequence is padded to three digits, so "5" becomes "005" while "1234"
            // stays as it is. Non-numeric input is kept as typed.
            if (int.TryParse(text2, out num))
            {
                // Negative input also parses, so "-5" becomes "-005".
                text2 = num.ToString("D3");
            }
            // The stored codes come from Tag.Code, never from the display text.
            string code = comboBoxItem.Tag.Code;
            string code2 = comboBoxItem2.Tag.Code;
            string code3 = comboBoxItem3.Tag.Code;
            // Shown reads these variables on the next opening. The project and FenBu variables are
            // shared with YanShouNumber2021Dialog.
            CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_project", text);
            CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_fenbu", code);
            CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_zhifenbu", code2);
            CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_fenxiang", code3);
            CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_xuhao", text2);
            // The parts are joined exactly as read. A typed project is not trimmed.
            string text3 = string.Concat(new string[] { text, "-", code, "-", code2, "-", code3, "-", text2 });
            CellUtils.SetCellString(this._cell, this._position, text3);
            // text is non-empty at this point because of the check above.
            this._yunNanMaterialInfoAction?.Invoke("", text ?? "");
            // Runs after both the variable writes and the cell write, so one save covers them all.
            this._cell.SaveEdit();
            this.Close();
        }

        /// <summary>
        /// Saved variables take precedence over the tableNumber defaults, field by field.
        /// </summary>
        private void JianNumber2021Dialog_Shown(object sender, EventArgs e)
        {
            // Read before any binding, because the Bind calls below consume these values.
            string fenBu = CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_fenbu");
            string zhiFenBu = CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_zhifenbu");
            string fenXiang = CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_fenxiang");
            string xuhao = CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_xuhao");
            if (string.IsNullOrEmpty(fenBu))
            {
                fenBu = this._defaultFenBu;
            }
            if (string.IsNullOrEmpty(zhiFenBu))
            {
                zhiFenBu = this._defaultZhiFenBu;
            }
            if (string.IsNullOrEmpty(fenXiang))
            {
                fenXiang = this._defaultFenXiang;
            }
            if (string.IsNullOrEmpty(xuhao))
            {
                xuhao = this._defaultXuhao;
            }
            // The order matters. Each Bind method reads the selection its predecessor just set.
            this.BindProject();
            this.BindFenBu(fenBu);
            this.BindZhiFenBu(zhiFenBu);
            this.BindFenXiang(fenXiang);
            this.XuHaoTextBox.Text = xuhao;
            // The cascade handlers are attached only after the initial binding. Attached earlier,
            // setting the FenBu index would rebind the children with null and discard the
            // remembered codes. Shown fires only on the first display, so the handlers are never
            // added twice.
            this.FenBuComboBox.SelectedIndexChanged += (s, args) =>
            {
                this.BindZhiFenBu(null);
            };
            this.ZhiFenBuComboBox.SelectedIndexChanged += (s, args) =>
            {
                this.BindFenXiang(null);
            };
        }

        /// <summary>
        /// Enter runs the same validation and write path as the OK button.
        /// </summary>
        protected override void EnterHandler()
        {
            this.Submit();
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            this.Submit();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The cancel button has DialogResult.Cancel and no click handler, so cancelling never
        /// writes the cell or the variables.
        /// </summary>
        private void InitializeComponent()
        {
            this.button2 = new Button();
            this.SubmitButton = new Button();
            this.ZhiFenBuComboBox = new ComboBox();
            this.FenBuComboBox = new ComboBox();
            this.label6 = new Label();
            this.label5 = new Label();
            this.label4 = new Label();
            this.label3 = new Label();
            this.FenXiangComboBox = new ComboBox();
            this.ProjectComboBox = new ComboBox();
            this.label7 = new Label();
            this.XuHaoTextBox = new TextBox();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new Point(524, 80);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 23);
            this.button2.TabIndex = 29;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new Point(441, 80);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new Size(75, 23);
            this.SubmitButton.TabIndex = 28;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new EventHandler(this.SubmitButton_Click);
            // 
            // ZhiFenBuComboBox
            // 
            this.ZhiFenBuComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ZhiFenBuComboBox.FormattingEnabled = true;
            this.ZhiFenBuComboBox.Location = new Point(247, 44);
            this.ZhiFenBuComboBox.Name = "ZhiFenBuComboBox";
            this.ZhiFenBuComboBox.Size = new Size(100, 20);
            this.ZhiFenBuComboBox.TabIndex = 25;
            // 
            // FenBuComboBox
            // 
            this.FenBuComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.FenBuComboBox.FormattingEnabled = true;
            this.FenBuComboBox.Location = new Point(130, 44);
            this.FenBuComboBox.Name = "FenBuComboBox";
            this.FenBuComboBox.Size = new Size(100, 20);
            this.FenBuComboBox.TabIndex = 24;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(553, 27);
            this.label6.Name = "label6";
            this.label6.Size = new Size(41, 12);
            this.label6.TabIndex = 22;
            this.label6.Text = "顺序号";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(433, 27);
            this.label5.Name = "label5";
            this.label5.Size = new Size(29, 12);
            this.label5.TabIndex = 21;
            this.label5.Text = "分项";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(278, 27);
            this.label4.Name = "label4";
            this.label4.Size = new Size(41, 12);
            this.label4.TabIndex = 20;
            this.label4.Text = "子分部";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(165, 27);
            this.label3.Name = "label3";
            this.label3.Size = new Size(29, 12);
            this.label3.TabIndex = 19;
            this.label3.Text = "分部";
            // 
            // FenXiangComboBox
            // 
            this.FenXiangComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.FenXiangComboBox.FormattingEnabled = true;
            this.FenXiangComboBox.Location = new Point(364, 44);
            this.FenXiangComboBox.Name = "FenXiangComboBox";
            this.FenXiangComboBox.Size = new Size(167, 20);
            this.FenXiangComboBox.TabIndex = 30;
            // 
            // ProjectComboBox
            // 
            this.ProjectComboBox.FormattingEnabled = true;
            this.ProjectComboBox.Location = new Point(13, 44);
            this.ProjectComboBox.Name = "ProjectComboBox";
            this.ProjectComboBox.Size = new Size(100, 20);
            this.ProjectComboBox.TabIndex = 51;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(20, 15);
            this.label7.Name = "label7";
            this.label7.Size = new Size(95, 24);
            this.label7.TabIndex = 50;
            this.label7.Text = " 单位工程代号：\r\n(工程信息代码)";
            // 
            // XuHaoTextBox
            // 
            this.XuHaoTextBox.Location = new Point(548, 44);
            this.XuHaoTextBox.Name = "XuHaoTextBox";
            this.XuHaoTextBox.Size = new Size(50, 21);
            this.XuHaoTextBox.TabIndex = 27;
            // 
            // JianNumber2021Dialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(611, 115);
            this.Controls.Add(this.ProjectComboBox);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.FenXiangComboBox);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.SubmitButton);
            this.Controls.Add(this.XuHaoTextBox);
            this.Controls.Add(this.ZhiFenBuComboBox);
            this.Controls.Add(this.FenBuComboBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JianNumber2021Dialog";
            this.ShowIcon = false;
            this.Text = "选择编号";
            this.Shown += new EventHandler(this.JianNumber2021Dialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
