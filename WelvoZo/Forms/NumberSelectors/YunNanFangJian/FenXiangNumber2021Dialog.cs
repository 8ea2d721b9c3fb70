/*
 * Collects a project code and three nested classification codes and writes them into one sheet
 * cell as a single '-'-joined number. When the dialog is shown, each level's code comes from its
 * sheet variable or, failing that, from a two-character slice of the table number. The four lists
 * are then bound in order, each level filled from the SubClasses of the selection above. Change
 * handlers are attached only after that first binding, so a later user change rebinds the levels
 * below it. Submit, reached by Enter or the confirm button, checks all four values, stores them
 * back into the variables, writes the number, invokes the optional callback, saves the edit and
 * closes.
 */
using AxCELL50LibU;
using NortaNia.Models;
using SyroRex;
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
using System.Linq;
using System.Windows.Forms;
using NortaNia;
using System.Security.Cryptography;

namespace WelvoZo.Forms.NumberSelectors.YunNanFangJian
{
    /// <summary>
    /// Dialog that writes "project-division-subdivision-item" into one cell. Each level's list is
    /// the SubClasses of the level above, and all four values are kept in sheet variables.
    /// </summary>
    public class FenXiangNumber2021Dialog : DialogBase
    {
        /// <summary>
        /// Every read and write of the sheet goes through this control: cell text, string variables
        /// and the final SaveEdit.
        /// </summary>
        private AxCell _cell;
        /// <summary>
        /// BindProject reads the previous number from this cell, and Submit overwrites it with the
        /// new one.
        /// </summary>
        private CellPosition _position;
        /// <summary>
        /// The three defaults stay null when tableNumber is too short, and each is used only when
        /// the sheet variable for its level is empty.
        /// </summary>
        private string _defaultFenBu;
        private string _defaultZhiFenBu;
        private string _defaultFenXiang;
        /// <summary>
        /// Raw text of extra project candidates, one per line, split in BindProject. It may be
        /// null, which adds no candidates.
        /// </summary>
        private string _project;
        /// <summary>
        /// Optional callback. After a valid submit it is called with an empty first argument and
        /// the project text as the second, and a null callback is skipped.
        /// </summary>
        private XAction<string, string> _yunNanMaterialInfoAction;
        public FenXiangNumber2021Dialog(AxCell cell, CellPosition position, string yunNanProject, string  tableNumber, XAction<string, string> action = null)
        {
            // The designer code wires the Shown handler here, but that handler only runs once the
            // dialog is displayed, after the fields below are assigned.
            InitializeComponent();

            // Defaults are consecutive two-character slices: "010203" gives "01", "02", "03". A
            // length of 3 or 5 fills only the levels whose full slice fits.
            if (!string.IsNullOrEmpty(tableNumber))
            {
                // For example, "01020" (length 5) gives "01" and "02" and leaves the item default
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

            // The constructor only stores its arguments, and the sheet is first read in the Shown
            // handler.
            this._cell = cell;
            this._position = position;
            this._project = yunNanProject;
            this._yunNanMaterialInfoAction = action;
        }

        #region 绑定

        private void BindProject() 
        {
            // Always 0, so the first de-duplicated candidate is the one preselected.
            int selectedIndex = 0;
            this.ProjectComboBox.Items.Clear();

            //从表格编号中获取工程项目
            string tableNumber = CellUtils.GetCellString(_cell, _position);
            // This mirrors the number written by Submit: the project is the text before the first
            // '-'.
            string project_0 = string.IsNullOrEmpty(tableNumber) || tableNumber.IndexOf("-") < 0 ? null : tableNumber.Substring(0, tableNumber.IndexOf("-"));

            //从填报页面获取“单位工程”
            string project_1 = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_project");

            // Candidate order is cell number, stored variable, then passed lines. The first after
            // de-duplication is preselected.
            List<string> projects = new List<string>();

            // Empty sources are skipped, so each of the first two contributes at most one
            // candidate.
            if (!string.IsNullOrEmpty(project_0))
            {
                projects.Add(project_0);
            }

            if (!string.IsNullOrEmpty(project_1))
            {
                projects.Add(project_1);
            }

            // '\r' and '\n' each act as a separator. RemoveEmptyEntries drops the gaps, and the
            // filter drops whitespace-only lines.
            string[] texts = this._project?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            // For example, "P1\r\nP2\r\n  " yields "P1" and "P2", and the blank third line is
            // filtered out.
            List<string> project_2 = texts?.XFindAll((text) => !string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(text.Trim()));
            if (project_2?.Count > 0)
            {
                projects.AddRange(project_2);
            }

            //去重
            projects = projects.XDistinct();

            foreach (string project in projects)
            {
                ProjectComboBox.Items.Add(project);
            }

            // With no candidates the box text stays empty, and Submit warns unless the user types
            // a project.
            if (ProjectComboBox.Items.Count > 0)
            {
                ProjectComboBox.SelectedIndex = selectedIndex;
            }
        }

        private void BindFenBu(string selectedCode = null)
        {
            // The lower lists depend on this selection, so they are emptied whenever divisions are
            // rebound.
            this.FenBuComboBox.Items.Clear();
            this.ZhiFenBuComboBox.Items.Clear();
            this.FenXiangComboBox.Items.Clear();

            // A null or empty list leaves all three boxes empty, so Submit stops at the division
            // check.
            List<InfoNum> infoNums = InfoNum.GetYunNanFangJian2021Class();
            if (infoNums?.Count > 0)
            {
                foreach (InfoNum item in infoNums)
                {
                    // The display text is the code followed directly by the name with no
                    // separator. Submit reads Tag.Code, not this text.
                    this.FenBuComboBox.Items.Add(new ComboBoxItem<InfoNum>(item, item.Code + item.Name));
                }

                //绑定已有的分部编号
                int selectedIndex = string.IsNullOrEmpty(selectedCode) ? -1 : ComboBoxUtils.GetIndex<ComboBoxItem<InfoNum>>(this.FenBuComboBox, (m) => m.Tag.Code == selectedCode);
                // A negative index (no code or no match) becomes 0, selecting the first division.
                this.FenBuComboBox.SelectedIndex = Math.Max(selectedIndex, 0);
            }
        }

        /// <summary>
        /// Shown calls this with a restored or default code, and the division handler calls it with
        /// none, so the first entry is selected.
        /// </summary>
        private void BindZhiFenBu(string selectedCode = null)
        {
            // The item list is cleared too, since it belongs to the old sub-division.
            this.ZhiFenBuComboBox.Items.Clear();
            this.FenXiangComboBox.Items.Clear();

            // This reads the division box's current selection, so it has to run after BindFenBu
            // has set it.
            ComboBoxItem<InfoNum> fenBuItem = this.FenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            // A division without SubClasses leaves this box empty, and Submit then stops at the
            // sub-division check.
            if (fenBuItem?.Tag?.SubClasses?.Count > 0)
            {
                foreach (InfoNum item in fenBuItem.Tag.SubClasses)
                {
                    this.ZhiFenBuComboBox.Items.Add(new ComboBoxItem<InfoNum>(item, item.Code + item.Name));
                }

                //绑定已有的子分部编号
                int selectedIndex = string.IsNullOrEmpty(selectedCode) ? -1 : ComboBoxUtils.GetIndex<ComboBoxItem<InfoNum>>(this.ZhiFenBuComboBox, (m) => m.Tag.Code == selectedCode);
                // After Clear the index is -1, so setting it raises SelectedIndexChanged. Once the
                // handler exists, that rebinds the item list.
                this.ZhiFenBuComboBox.SelectedIndex = Math.Max(selectedIndex, 0);
            }
        }

        private void BindFenXiang(string selectedCode = null) 
        {
            this.FenXiangComboBox.Items.Clear();

            // This depends on the sub-division selection, so during Shown it must follow
            // BindZhiFenBu.
            ComboBoxItem<InfoNum> zhiFenBu = this.ZhiFenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            // The same rule applies one level down: if no sub-division is selected or it has no
            // SubClasses, the item box stays empty.
            if (zhiFenBu?.Tag?.SubClasses?.Count > 0)
            {
                foreach (InfoNum item in zhiFenBu.Tag.SubClasses)
                {
                    this.FenXiangComboBox.Items.Add(new ComboBoxItem<InfoNum>(item, item.Code + item.Name));
                }

                //绑定选择项
                int selectedIndex = string.IsNullOrEmpty(selectedCode) ? -1 : ComboBoxUtils.GetIndex<ComboBoxItem<InfoNum>>(this.FenXiangComboBox, (m) => m.Tag.Code == selectedCode);
                // This is the last level, and no handler listens to this box.
                this.FenXiangComboBox.SelectedIndex = Math.Max(selectedIndex, 0);
            }

        }

        #endregion

        #region 提交

        /// <summary>
        /// 提交
        /// </summary>
        private void Submit()
        {
            // Text is read because the project box also accepts typed values. The other boxes are
            // DropDownList, so they hold only bound items.
            string project = this.ProjectComboBox.Text;
            // The as-casts give null when a box has no selection, which happens when its list was
            // left empty.
            ComboBoxItem<InfoNum> fenBuItem = this.FenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            ComboBoxItem<InfoNum> zhiFenBuItem = this.ZhiFenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            ComboBoxItem<InfoNum> fenXiangItem = this.FenXiangComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            // Only the first failing check is reported. Its box gets focus and the dialog stays
            // open.
            if (string.IsNullOrEmpty(project))
            {
                MessageBoxDialog.Show("请填写单位工程", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.ProjectComboBox.Focus();
            }
            else if (fenBuItem == null)
            {
                MessageBoxDialog.Show("请选择分部", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.FenBuComboBox.Focus();
            }
            else if (zhiFenBuItem == null)
            {
                MessageBoxDialog.Show("请选择子分部", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.ZhiFenBuComboBox.Focus();
            }
            else if (fenXiangItem == null)
            {
                MessageBoxDialog.Show("请选择分项", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.FenXiangComboBox.Focus();
            }
            else
            {
                // Only the codes enter the number and variables. The names appear only in the
                // display text.
                string fenBu = fenBuItem.Tag.Code;
                string zifenBu = zhiFenBuItem.Tag.Code;
                string fenXiang = fenXiangItem.Tag.Code;

                // Shown and BindProject read these same variable names, which is how the next
                // opening restores the selections.
                CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_project", project);
                CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_fenbu", fenBu);
                CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_zhifenbu", zifenBu);
                CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_fenxiang", fenXiang);

                // The four parts are joined by '-', e.g. "P1-01-02-03". BindProject recovers only
                // the first part.
                string number = project + "-" + fenBu + "-" + zifenBu + "-" + fenXiang;
                // The cell is written before the callback runs and before SaveEdit commits the
                // edit.
                CellUtils.SetCellString(_cell, _position, number);

                // The earlier check guarantees that project is non-empty here.
                this._yunNanMaterialInfoAction?.Invoke("", project ?? "");

                _cell.SaveEdit();
                this.Close();
            }
        }

        #endregion

        #region 事件

        /// <summary>
        /// 打开时
        /// </summary>
        private void FenXiangNumber2021Dialog_Shown(object sender, EventArgs e)
        {
            // Each level prefers its own stored code over the table-number default. A stored
            // division can therefore be paired with a default sub-division that is not among its
            // children, and that level then falls back to its first entry.
            string fenBu = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_fenbu");
            // A missing or empty variable falls back to the matching constructor default in the
            // checks below.
            string zhiFenBu = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_zhifenbu");
            string fenXiang = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_fenxiang");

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

            // Order matters: each Bind reads the selection made by the one before it.
            BindProject();
            // When a code matches nothing, that level selects its first entry, and the levels
            // below still try their own codes against the new parent.
            BindFenBu(fenBu);
            BindZhiFenBu(zhiFenBu);
            BindFenXiang(fenXiang);

            // Handlers are attached only after the initial binding. If attached earlier, setting
            // SelectedIndex above would rebind the children without codes and discard the restored
            // selections.
            this.FenBuComboBox.SelectedIndexChanged += (a, b) => 
            {
                // A user change resets the lower levels to their first entries, not to the stored
                // codes.
                BindZhiFenBu();
            };

            // When a division change rebinds the sub-divisions, their new SelectedIndex fires this
            // handler, so the change cascades down to the items.
            this.ZhiFenBuComboBox.SelectedIndexChanged += (a, b) =>
            {
                BindFenXiang();
            };
        }

        /// <summary>
        /// 键盘回车触发
        /// </summary>
        protected override void EnterHandler()
        {
            // The Enter key and the confirm button share Submit, so both run the same validation.
            this.Submit();
        }

        /// <summary>
        /// 鼠标点击触发
        /// </summary>
        private void SubmitButton_Click(object sender, EventArgs e)
        {
            this.Submit();
        }

        #endregion

        #region 窗口控件

        /// <summary>
        /// Designer container. Nothing in InitializeComponent adds to it, so Dispose finds it null
        /// and skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.button2 = new System.Windows.Forms.Button();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.ZhiFenBuComboBox = new System.Windows.Forms.ComboBox();
            this.FenBuComboBox = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.FenXiangComboBox = new System.Windows.Forms.ComboBox();
            this.ProjectComboBox = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(457, 80);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 29;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new System.Drawing.Point(374, 80);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(75, 23);
            this.SubmitButton.TabIndex = 28;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // ZhiFenBuComboBox
            // 
            this.ZhiFenBuComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ZhiFenBuComboBox.FormattingEnabled = true;
            this.ZhiFenBuComboBox.Location = new System.Drawing.Point(247, 44);
            this.ZhiFenBuComboBox.Name = "ZhiFenBuComboBox";
            this.ZhiFenBuComboBox.Size = new System.Drawing.Size(100, 20);
            this.ZhiFenBuComboBox.TabIndex = 25;
            // 
            // FenBuComboBox
            // 
            this.FenBuComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FenBuComboBox.FormattingEnabled = true;
            this.FenBuComboBox.Location = new System.Drawing.Point(130, 44);
            this.FenBuComboBox.Name = "FenBuComboBox";
            this.FenBuComboBox.Size = new System.Drawing.Size(100, 20);
            this.FenBuComboBox.TabIndex = 24;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(433, 27);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 21;
            this.label5.Text = "分项";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(277, 27);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 20;
            this.label4.Text = "子分部";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(166, 27);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 19;
            this.label3.Text = "分部";
            // 
            // FenXiangComboBox
            // 
            this.FenXiangComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FenXiangComboBox.FormattingEnabled = true;
            this.FenXiangComboBox.Location = new System.Drawing.Point(364, 44);
            this.FenXiangComboBox.Name = "FenXiangComboBox";
            this.FenXiangComboBox.Size = new System.Drawing.Size(167, 20);
            this.FenXiangComboBox.TabIndex = 30;
            // 
            // ProjectComboBox
            // 
            this.ProjectComboBox.FormattingEnabled = true;
            this.ProjectComboBox.Location = new System.Drawing.Point(13, 44);
            this.ProjectComboBox.Name = "ProjectComboBox";
            this.ProjectComboBox.Size = new System.Drawing.Size(100, 20);
            this.ProjectComboBox.TabIndex = 51;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(20, 15);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(95, 24);
            this.label7.TabIndex = 50;
            this.label7.Text = " 单位工程代号：\r\n(工程信息代码)";
            // 
            // FenXiangNumber2021Dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(545, 115);
            this.Controls.Add(this.ProjectComboBox);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.FenXiangComboBox);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.SubmitButton);
            this.Controls.Add(this.ZhiFenBuComboBox);
            this.Controls.Add(this.FenBuComboBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FenXiangNumber2021Dialog";
            this.ShowIcon = false;
            this.Text = "选择编号";
            this.Shown += new System.EventHandler(this.FenXiangNumber2021Dialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// button2 is the cancel button. Its DialogResult closes the dialog without Submit, so
        /// neither the cell nor the variables change.
        /// </summary>
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button SubmitButton;
        private System.Windows.Forms.ComboBox ZhiFenBuComboBox;
        private System.Windows.Forms.ComboBox FenBuComboBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox FenXiangComboBox;
        private System.Windows.Forms.ComboBox ProjectComboBox;
        private System.Windows.Forms.Label label7;



        #endregion
    }
}
