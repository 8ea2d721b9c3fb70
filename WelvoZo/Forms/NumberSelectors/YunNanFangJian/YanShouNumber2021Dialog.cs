/*
 * Composes a two-part code, the project and FenBu, writes it to one position of an AxCell and
 * stores both parts as cell variables. The constructor keeps only a FenBu fallback taken from
 * tableNumber. The Shown handler fills the project list, then fills the single FenBu list,
 * preferring the saved variable over that fallback. The OK button and EnterHandler both call
 * Submit, which checks both fields, updates the variables and the cell, calls the optional
 * callback, saves and closes. There is no sequence part and no chained child list.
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
    /// This shorter variant builds only project-FenBu, for example "A1-01". It uses the same cell
    /// variable names as JianNumber2021Dialog, so a FenBu chosen in either dialog is preselected in
    /// the other.
    /// </summary>
    public class YanShouNumber2021Dialog : DialogBase
    {
        /// <summary>
        /// Receives the composed number at _position and holds the string variables shared with the
        /// longer dialog.
        /// </summary>
        private readonly AxCell _cell;

        private readonly CellPosition _position;

        /// <summary>
        /// Stays null unless tableNumber has at least two characters.
        /// </summary>
        private readonly string _defaultFenBu;

        private readonly string _project;

        /// <summary>
        /// Optional. Submit calls it with an empty first argument and the project text.
        /// </summary>
        private readonly XAction<string, string> _yunNanMaterialInfoAction;

        private Button button2;

        private Button SubmitButton;

        private ComboBox FenBuComboBox;

        private Label label3;

        private ComboBox ProjectComboBox;

        private Label label7;

        private IContainer components = null;

        /// <summary>
        /// Only the first two characters of tableNumber become the FenBu fallback. A shorter value
        /// leaves it null, and the first list entry is then selected.
        /// </summary>
        public YanShouNumber2021Dialog(AxCell cell, CellPosition position, string yunNanProject, string tableNumber, XAction<string, string> action = null)
        {
            // Controls exist after this call, but binding is deferred to the Shown handler.
            this.InitializeComponent();
            // For example, "0" leaves the default null, while "0102" gives "01" and ignores the
            // rest.
            if (!string.IsNullOrEmpty(tableNumber) && tableNumber.Length >= 2)
            {
                this._defaultFenBu = tableNumber.Substring(0, 2);
            }
            this._cell = cell;
            this._position = position;
            this._project = yunNanProject;
            this._yunNanMaterialInfoAction = action;
        }

        /// <summary>
        /// Candidates follow the same order as in the longer dialog: the cell's text before the
        /// first dash, the saved project, then the non-blank lines of the project text. Duplicates
        /// are removed and the first entry is preselected.
        /// </summary>
        private void BindProject()
        {
            int index = 0;
            this.ProjectComboBox.Items.Clear();
            // An existing value in the cell supplies the first candidate.
            string cellString = CellUtils.GetCellString(this._cell, this._position);
            int dashIndex = string.IsNullOrEmpty(cellString) ? -1 : cellString.IndexOf("-");
            // Without a dash the cell yields no candidate, so a cell holding just "A1" is ignored.
            string text = (dashIndex < 0 ? null : cellString.Substring(0, dashIndex));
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
            List<string> list2 = ((project != null) ? ListExtensions.XFindAll<string>(project.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries), delegate (string item)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    // Whitespace-only lines are dropped, but kept lines are added untrimmed.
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
            if (this.ProjectComboBox.Items.Count > 0)
            {
                // The guard avoids setting index 0 on an empty list, which would throw.
                this.ProjectComboBox.SelectedIndex = index;
            }
        }

        /// <summary>
        /// An empty or unmatched code falls back to the first entry, since the index is clamped to
        /// 0.
        /// </summary>
        private void BindFenBu(string selectedCode = null)
        {
            // Only this list is cleared, because no child list exists here.
            this.FenBuComboBox.Items.Clear();
            List<InfoNum> yunNanFangJian2021Class = InfoNum.GetYunNanFangJian2021Class();
            if (yunNanFangJian2021Class?.Count > 0)
            {
                foreach (InfoNum infonum in yunNanFangJian2021Class)
                {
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
                // If the tree is empty, this is skipped and Submit rejects the missing selection.
                this.FenBuComboBox.SelectedIndex = Math.Max(num, 0);
            }
        }

        /// <summary>
        /// Checks the project text and then the FenBu selection, showing a message and focusing the
        /// first failing control. If both pass, it writes the project and FenBu variables and then
        /// the cell value, for example "A1" and "01" give "A1-01", calls the callback, saves and
        /// closes.
        /// </summary>
        private void Submit()
        {
            string text = this.ProjectComboBox.Text;
            ComboBoxItem<InfoNum> comboBoxItem = this.FenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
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
            string code = comboBoxItem.Tag.Code;
            // Only the project and FenBu variables are updated. The ZhiFenBu, FenXiang and
            // sequence variables keep whatever the longer dialog last stored.
            CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_project", text);
            CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_fenbu", code);
            // Unlike the longer dialog, no sequence is appended and nothing is padded.
            string text2 = text + "-" + code;
            CellUtils.SetCellString(this._cell, this._position, text2);
            // text is non-empty here because of the check above.
            this._yunNanMaterialInfoAction?.Invoke("", text ?? "");
            // A single save after both variable writes and the cell write.
            this._cell.SaveEdit();
            this.Close();
        }

        /// <summary>
        /// A saved FenBu overrides the tableNumber default. No change handler is attached because
        /// no list here depends on another.
        /// </summary>
        private void YanShouNumber2021Dialog_Shown(object sender, EventArgs e)
        {
            string fenBu = CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_fenbu");
            if (string.IsNullOrEmpty(fenBu))
            {
                fenBu = this._defaultFenBu;
            }
            // Bound in this order, matching the order in which Submit validates the fields.
            this.BindProject();
            this.BindFenBu(fenBu);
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
        /// The cancel button has DialogResult.Cancel and no click handler, so cancelling writes
        /// nothing.
        /// </summary>
        private void InitializeComponent()
        {
            this.button2 = new Button();
            this.SubmitButton = new Button();
            this.FenBuComboBox = new ComboBox();
            this.label3 = new Label();
            this.ProjectComboBox = new ComboBox();
            this.label7 = new Label();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new Point(257, 79);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 23);
            this.button2.TabIndex = 29;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new Point(176, 79);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new Size(75, 23);
            this.SubmitButton.TabIndex = 28;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new EventHandler(this.SubmitButton_Click);
            // 
            // FenBuComboBox
            // 
            this.FenBuComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.FenBuComboBox.FormattingEnabled = true;
            this.FenBuComboBox.Location = new Point(176, 39);
            this.FenBuComboBox.Name = "FenBuComboBox";
            this.FenBuComboBox.Size = new Size(156, 20);
            this.FenBuComboBox.TabIndex = 24;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(240, 22);
            this.label3.Name = "label3";
            this.label3.Size = new Size(29, 12);
            this.label3.TabIndex = 19;
            this.label3.Text = "分部";
            // 
            // ProjectComboBox
            // 
            this.ProjectComboBox.FormattingEnabled = true;
            this.ProjectComboBox.Location = new Point(15, 39);
            this.ProjectComboBox.Name = "ProjectComboBox";
            this.ProjectComboBox.Size = new Size(155, 20);
            this.ProjectComboBox.TabIndex = 51;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(22, 10);
            this.label7.Name = "label7";
            this.label7.Size = new Size(95, 24);
            this.label7.TabIndex = 50;
            this.label7.Text = " 单位工程代号：\r\n(工程信息代码)";
            // 
            // YanShouNumber2021Dialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(347, 117);
            this.Controls.Add(this.ProjectComboBox);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.SubmitButton);
            this.Controls.Add(this.FenBuComboBox);
            this.Controls.Add(this.label3);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "YanShouNumber2021Dialog";
            this.ShowIcon = false;
            this.Text = "选择编号";
            this.Shown += new EventHandler(this.YanShouNumber2021Dialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
