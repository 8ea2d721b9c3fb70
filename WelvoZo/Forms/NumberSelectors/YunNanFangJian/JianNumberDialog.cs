/*
 * Lets the user build or edit a hyphen-joined number for one cell position from six parts: a
 * project (单位工程), a category (类别), three nested class codes (分部/子分部/分项) and a sequence number
 * (序号). When the dialog is shown, it reads the parts kept as string variables on the cell. Any
 * empty part falls back to defaults taken from the constructor's table number and sequence number.
 * It then fills the combo boxes top-down, and only after that wires the cascade handlers. Submit
 * checks every part, writes the parts back as variables, writes the joined text to the cell, runs
 * the optional callback, saves the edit and closes.
 */
using NortaNia;
using NortaNia.Models;
using SyroRex.Models;
using SyroRex.WinForm.Dialogs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AxCELL50LibU;
using SyroRex.Utils;
using SyroRex.Extensions;
using WelvoZo.Utils;
using SyroRex.Delegates;

namespace WelvoZo.Forms.NumberSelectors.YunNanFangJian
{
    
    public class JianNumberDialog : DialogBase
    {
        /// <summary>
        /// tableNumber is read as up to three two-character codes, only for as many full pairs as
        /// it holds. For example, "010203" gives FenBu "01", ZhiFenBu "02" and FenXiang "03", while
        /// "01020" gives only "01" and "02". These defaults are used only where the cell has no
        /// stored variable.
        /// </summary>
        public JianNumberDialog(AxCell cell, CellPosition position,string tableNumber,string xuhao,string buStr,string yunNanProject, XAction<string,string> action=null)
        {
            this.InitializeComponent();

            if (!string.IsNullOrEmpty(tableNumber))
            {
                if (tableNumber.Length >= 2)
                {
                    _defaultFenBu = tableNumber.Substring(0, 2);
                }
                if (tableNumber.Length >= 4)
                {
                    _defaultZhiFenBu = tableNumber.Substring(2, 2);
                }
                if (tableNumber.Length >= 6)
                {
                    _defaultFenXiang = tableNumber.Substring(4, 2);
                }
            }
            _defaultXuhao = xuhao;
            this._cell = cell;
            this._position = position;
            this._buStr = buStr;
            this._project = yunNanProject;
            this._yunNanMaterialInfoAction = action;
        }


        #region fields

        private AxCell _cell;

        private CellPosition _position;

        private string _defaultXuhao;

        private string _defaultFenBu;

        private string _defaultZhiFenBu;

        private string _defaultFenXiang;

        private string _buStr;

        private string _project;

        /// <summary>
        /// Invoked by Submit with an empty first argument and the chosen project as the second; it
        /// may be null.
        /// </summary>
        private XAction<string, string> _yunNanMaterialInfoAction;

        #endregion

        #region 方法

        private void BindProject()
        {
            int selectedIndex = 0;
            this.ProjectComboBox.Items.Clear();

            //取已有数据
            var projectStr = CellUtils.GetCellString(this._cell, this._position);
            // The project already in the cell is the text before its first hyphen. For
            // "P-L-01-02-03-5" that is "P". Text with no hyphen gives null, and a leading hyphen
            // gives an empty string; both are skipped below.
            string project = String.IsNullOrEmpty(projectStr) || projectStr.IndexOf("-") < 0 ? null : projectStr.Substring(0, projectStr.IndexOf("-"));

            // This variable is written by Submit, so it holds the project from the last confirmed
            // choice.
            string project2 = CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_project");
            List<string> projectList = new List<string>();
            if (!String.IsNullOrEmpty(project))
            {
                projectList.Add(project);
            }
            if (!String.IsNullOrEmpty(project2))
            {
                projectList.Add(project2);
            }

            //从表标题取数据，以换行符分割;
            List<string> selectedProjectList = this._project?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries)?.XFindAll(text => !string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(text.Trim()));
            // The title text is split on the individual CR and LF characters, so CRLF-separated
            // lines come out one per entry. Lines that are empty or only whitespace are dropped.
            if (selectedProjectList?.Count > 0)
            {
                projectList.AddRange(selectedProjectList);
            }

            //去重、赋值
            projectList = projectList.XDistinct();
            // Candidates come from the cell text, then the stored variable, then the title lines,
            // and duplicates are removed before listing. Index 0 preselects the first listed
            // entry. The box has no DropDownList style, so the user may still type a project that
            // is not listed.
            foreach (var pro in projectList)
            {
                this.ProjectComboBox.Items.Add(pro);
            }

            if (this.ProjectComboBox.Items.Count > 0)
            {
                this.ProjectComboBox.SelectedIndex = selectedIndex;
            }
        }

        /// <summary>
        /// Clears all three levels, because any earlier child entries belong to the old top-level
        /// list.
        /// </summary>
        private void BindFenBu(string selectedCode = null)
        {
            this.FenBuComboBox.Items.Clear();
            this.ZhiFenBuComboBox.Items.Clear();
            this.FenXiangComboBox.Items.Clear();
            List<InfoNum> infoNumList = InfoNum.GetYunNanFangJianClass();
            if (infoNumList?.Count > 0)
            {
                foreach (var item in infoNumList)
                {
                    this.FenBuComboBox.Items.Add(new ComboBoxItem<InfoNum>(item, item.Code + item.Name));
                }

                int fenbuIndex = -1;
                if (!String.IsNullOrEmpty(selectedCode))
                {
                    // A code match is looked up first. If any entry's Name equals _buStr, that
                    // name match replaces it. Both lookups happen only when a code was passed.
                    fenbuIndex = ComboBoxUtils.GetIndex(this.FenBuComboBox, m => m.Tag.Code == selectedCode);
                    foreach (var fenbu in this.FenBuComboBox.Items)
                    {
                        var fenbuItem = (fenbu as ComboBoxItem<InfoNum>);
                        if (fenbuItem.Tag.Name == _buStr)
                        {
                            fenbuIndex = ComboBoxUtils.GetIndex(this.FenBuComboBox, m => m.Tag.Name == _buStr);
                        }
                    }
                }
                // When nothing matched or no code was given, the first entry is selected. An empty
                // list leaves the selection unset, and Submit will then refuse.
                this.FenBuComboBox.SelectedIndex = Math.Max(fenbuIndex, 0);
            }
        }

        /// <summary>
        /// Children come from the selected FenBu item's SubClasses. If it has none, this level and
        /// FenXiang stay empty.
        /// </summary>
        private void BindZhiFenBu(string selectedCode = null)
        {
            this.ZhiFenBuComboBox.Items.Clear();
            this.FenXiangComboBox.Items.Clear();
            var selectedFenBuComboItem = this.FenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            if (selectedFenBuComboItem?.Tag?.SubClasses?.Count > 0)
            {
                foreach (var item in selectedFenBuComboItem.Tag.SubClasses)
                {
                    this.ZhiFenBuComboBox.Items.Add(new ComboBoxItem<InfoNum>(item, item.Code + item.Name));
                }

                int fenbuIndex;
                if (!String.IsNullOrEmpty(selectedCode))
                {
                    fenbuIndex = ComboBoxUtils.GetIndex(this.ZhiFenBuComboBox, m => m.Tag.Code == selectedCode);
                }
                else
                {
                    fenbuIndex = -1;
                }

                // Selecting here raises SelectedIndexChanged. Once the Shown handlers are wired,
                // that rebinds FenXiang to its first entry.
                this.ZhiFenBuComboBox.SelectedIndex = Math.Max(fenbuIndex, 0);
            }
        }

        /// <summary>
        /// Children come from the selected ZhiFenBu item's SubClasses, the same way ZhiFenBu draws
        /// on FenBu.
        /// </summary>
        private void BindFenXiang(string selectedCode = null)
        {
            this.FenXiangComboBox.Items.Clear();
            var selectedZhiFenBuComboBoxItem = this.ZhiFenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            if (selectedZhiFenBuComboBoxItem?.Tag?.SubClasses?.Count > 0)
            {
                foreach (var item in selectedZhiFenBuComboBoxItem.Tag.SubClasses)
                {
                    this.FenXiangComboBox.Items.Add(new ComboBoxItem<InfoNum>(item, item.Code + item.Name));
                }

                int fenbuIndex;
                if (!String.IsNullOrEmpty(selectedCode))
                {
                    fenbuIndex = ComboBoxUtils.GetIndex(this.FenXiangComboBox, m => m.Tag.Code == selectedCode);
                }
                else
                {
                    fenbuIndex = -1;
                }

                this.FenXiangComboBox.SelectedIndex = Math.Max(fenbuIndex, 0);
            }
        }

        /// <summary>
        /// Checks run in screen order. The first missing part shows a message and takes focus, and
        /// nothing is written.
        /// </summary>
        private void Submit()
        {
            string project = this.ProjectComboBox.Text;
            string leiBie = this.LeiBieTextBox.Text;
            var selectedFenBu = this.FenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            var selectedZhiFenBu = this.ZhiFenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            var selectedFenXiang = this.FenXiangComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            string xuHao = this.XuHaoTextBox.Text;
            if (String.IsNullOrEmpty(project))
            {
                MessageBoxDialog.Show("请填写单位工程", "提示");
                this.ProjectComboBox.Focus();
                return;
            }
            if (String.IsNullOrEmpty(leiBie))
            {
                MessageBoxDialog.Show("请填写类别", "提示");
                this.LeiBieTextBox.Focus();
                return;
            }
            if (selectedFenBu == null)
            {
                MessageBoxDialog.Show("请选择分部", "提示");
                this.FenBuComboBox.Focus();
                return;
            }
            if (selectedZhiFenBu == null)
            {
                MessageBoxDialog.Show("请选择子分部", "提示");
                this.ZhiFenBuComboBox.Focus();
                return;
            }
            if (selectedFenXiang == null)
            {
                MessageBoxDialog.Show("请选择分项", "提示");
                this.FenXiangComboBox.Focus();
                return;
            }
            if (String.IsNullOrEmpty(xuHao))
            {
                MessageBoxDialog.Show("请填写序号", "提示");
                this.XuHaoTextBox.Focus();
                return;
            }
            // Only the codes are kept and shown; the Code+Name text in the combo boxes is for
            // display only.
            string fenBuStr = selectedFenBu.Tag.Code;
            string zhiFenBuStr = selectedZhiFenBu.Tag.Code;
            string fenXiangStr = selectedFenXiang.Tag.Code;

            //归档用
            CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_project", project);
            CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_leibie", leiBie);
            CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_fenbu", fenBuStr);
            CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_zhifenbu", zhiFenBuStr);
            CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_fenxiang", fenXiangStr);
            CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_xuhao", xuHao);
            // For example, project "P", category "L", codes "01", "02" and "03", and sequence
            // number "5" give "P-L-01-02-03-5". BindProject later reads the project back from the
            // text before the first hyphen.
            var displayText = project + "-" + leiBie + "-" + fenBuStr + "-" + zhiFenBuStr + "-" + fenXiangStr + "-" + xuHao;
            CellUtils.SetCellString(this._cell, this._position, displayText);
            this._yunNanMaterialInfoAction?.Invoke("", project ?? "");
            // Saving comes after both the variables and the cell text are set, so a single save
            // covers all of them. Submit sets no DialogResult itself.
            this._cell.SaveEdit();
            this.Close();
        }

        #endregion

        #region 事件
        

        /// <summary>
        /// Stored variables win over the constructor defaults. The category has no default and
        /// stays empty if nothing is stored.
        /// </summary>
        private void JianNumberDialog_Shown(object sender, EventArgs e)
        {
            //取已有数据
            var leibieStr = CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_leibie");
            var fenBuCode = CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_fenbu");
            var zhiFenBuCode = CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_zhifenbu");
            var fenXiangCode = CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_fenxiang");
            var xuHaoStr = CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_xuhao");

            if (string.IsNullOrEmpty(fenBuCode))
            {
                fenBuCode = this._defaultFenBu;
            }
            if (string.IsNullOrEmpty(zhiFenBuCode))
            {
                zhiFenBuCode = this._defaultZhiFenBu;
            }
            if (string.IsNullOrEmpty(fenXiangCode))
            {
                fenXiangCode = this._defaultFenXiang;
            }
            if (string.IsNullOrEmpty(xuHaoStr))
            {
                xuHaoStr = this._defaultXuhao;
            }

            this.BindProject();
            this.LeiBieTextBox.Text = leibieStr;
            // The levels are bound in parent-to-child order. Each child reads the parent's current
            // selection, so each stored code is matched in the right sublist.
            this.BindFenBu(fenBuCode);
            this.BindZhiFenBu(zhiFenBuCode);
            this.BindFenXiang(fenXiangCode);
            this.XuHaoTextBox.Text = xuHaoStr;

            // The handlers are added only after the initial binding, so the programmatic
            // selections above keep their stored codes. A later user change to a parent resets
            // every level below it to its first entry.
            this.FenBuComboBox.SelectedIndexChanged += (a, b) =>
            {
                this.BindZhiFenBu();
            };
            this.ZhiFenBuComboBox.SelectedIndexChanged += (a, b) =>
            {
                this.BindFenXiang();
            };
        }

        /// <summary>
        /// Pressing Enter in the dialog runs the same checks and writes as the confirm button.
        /// </summary>
        protected override void EnterHandler()
        {
            this.Submit();
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            this.Submit();
        }

        #endregion

        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button SubmitButton;
        private System.Windows.Forms.TextBox XuHaoTextBox;
        private System.Windows.Forms.ComboBox ZhiFenBuComboBox;
        private System.Windows.Forms.ComboBox FenBuComboBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox FenXiangComboBox;
        private System.Windows.Forms.TextBox LeiBieTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox ProjectComboBox;
        private System.Windows.Forms.Label label7;
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The three class combo boxes use DropDownList, so only listed codes can be chosen. The
        /// cancel button carries DialogResult.Cancel and closes the dialog without calling Submit.
        /// Reading the cell is tied to the Shown event, not to the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.button2 = new System.Windows.Forms.Button();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.XuHaoTextBox = new System.Windows.Forms.TextBox();
            this.ZhiFenBuComboBox = new System.Windows.Forms.ComboBox();
            this.FenBuComboBox = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.FenXiangComboBox = new System.Windows.Forms.ComboBox();
            this.LeiBieTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ProjectComboBox = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(530, 68);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 29;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new System.Drawing.Point(449, 68);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(75, 23);
            this.SubmitButton.TabIndex = 28;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // XuHaoTextBox
            // 
            this.XuHaoTextBox.Location = new System.Drawing.Point(555, 27);
            this.XuHaoTextBox.Name = "XuHaoTextBox";
            this.XuHaoTextBox.Size = new System.Drawing.Size(50, 21);
            this.XuHaoTextBox.TabIndex = 27;
            // 
            // ZhiFenBuComboBox
            // 
            this.ZhiFenBuComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ZhiFenBuComboBox.FormattingEnabled = true;
            this.ZhiFenBuComboBox.Location = new System.Drawing.Point(322, 28);
            this.ZhiFenBuComboBox.Name = "ZhiFenBuComboBox";
            this.ZhiFenBuComboBox.Size = new System.Drawing.Size(100, 20);
            this.ZhiFenBuComboBox.TabIndex = 25;
            // 
            // FenBuComboBox
            // 
            this.FenBuComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FenBuComboBox.FormattingEnabled = true;
            this.FenBuComboBox.Location = new System.Drawing.Point(203, 28);
            this.FenBuComboBox.Name = "FenBuComboBox";
            this.FenBuComboBox.Size = new System.Drawing.Size(100, 20);
            this.FenBuComboBox.TabIndex = 24;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(566, 11);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 12);
            this.label6.TabIndex = 22;
            this.label6.Text = "序号";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(470, 11);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 21;
            this.label5.Text = "分项";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(347, 11);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 20;
            this.label4.Text = "子分部";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(236, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 19;
            this.label3.Text = "分部";
            // 
            // FenXiangComboBox
            // 
            this.FenXiangComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FenXiangComboBox.FormattingEnabled = true;
            this.FenXiangComboBox.Location = new System.Drawing.Point(440, 28);
            this.FenXiangComboBox.Name = "FenXiangComboBox";
            this.FenXiangComboBox.Size = new System.Drawing.Size(100, 20);
            this.FenXiangComboBox.TabIndex = 30;
            // 
            // LeiBieTextBox
            // 
            this.LeiBieTextBox.Location = new System.Drawing.Point(122, 28);
            this.LeiBieTextBox.Name = "LeiBieTextBox";
            this.LeiBieTextBox.Size = new System.Drawing.Size(70, 21);
            this.LeiBieTextBox.TabIndex = 49;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(140, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 47;
            this.label1.Text = "类别";
            // 
            // ProjectComboBox
            // 
            this.ProjectComboBox.FormattingEnabled = true;
            this.ProjectComboBox.Location = new System.Drawing.Point(12, 29);
            this.ProjectComboBox.Name = "ProjectComboBox";
            this.ProjectComboBox.Size = new System.Drawing.Size(100, 20);
            this.ProjectComboBox.TabIndex = 51;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(33, 12);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 12);
            this.label7.TabIndex = 50;
            this.label7.Text = "单位工程";
            // 
            // JianNumberDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(617, 101);
            this.Controls.Add(this.ProjectComboBox);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.LeiBieTextBox);
            this.Controls.Add(this.label1);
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
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JianNumberDialog";
            this.ShowIcon = false;
            this.Text = "选择编号";
            this.Shown += new System.EventHandler(this.JianNumberDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
