/*
 * Shows a form for building a six-part number (category code, unit project, class, subdivision,
 * form code and sequence) and writes it into the cell at _position. The Shown handler reads the
 * saved parts from cell variables. BindProject recovers the unit project from the cell text once
 * the saved category code is stripped. Submit, from the OK button or the Enter key, checks every
 * part and saves them as cell variables. It then writes the joined number, calls the optional
 * callback with the code and unit project, saves the edit and closes.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Models;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using WelvoZo.Utils;
using WelvoZo.Models;
using SyroRex;

#endregion

namespace WelvoZo.Forms.NumberSelectors.YunNanFangJian
{
    /// <summary>
    /// Builds a number as category code-unit project-class-subdivision-form code-sequence and keeps
    /// each part as a cell variable.
    /// </summary>
    public class Shi1NumberDialog : DialogBase
    {
        private AxCell _cell;
        private CellPosition _position;
        private string _defaultXuhao; //默认序号
        /// <summary>
        /// Used only when the cell has no saved category code. BindProject strips the saved code,
        /// not this one, from the cell text.
        /// </summary>
        private string _code; //工程类别
        private string _project; //工程名（没有编号时候）
        /// <summary>
        /// Optional. It is invoked once per successful Submit with the category code and unit
        /// project, before SaveEdit.
        /// </summary>
        private XAction<string, string> _yunNanMaterialInfoAction; //云南材料序号处理回掉

        private Button button2;
        private Button SubmitButton;
        private ComboBox FenBuComboBox;
        private Label label3;
        private TextBox LeiBieTextBox;
        private ComboBox ProjectComboBox;
        /// <summary>
        /// No items are added to this box in this file. It holds only the Text set in the Shown
        /// handler or typed by the user.
        /// </summary>
        private ComboBox CodeComboBox;
        private Label label1;
        private TextBox BianMaTextBox;
        private TextBox XuHaoTextBox;
        private Label label6;
        private Label label5;
        private Label label4;
        private Label label2;
        private IContainer components = null;

        /// <summary>
        /// Takes xuhao before the project, unlike Shi1Number2021Dialog, and only stores the
        /// arguments until the form is shown.
        /// </summary>
        public Shi1NumberDialog(AxCell cell, CellPosition position, string xuhao, string yunNanCode,
            string yunNanProject, XAction<string, string> action = null)
        {
            InitializeComponent();
            _defaultXuhao = xuhao;
            _cell = cell;
            _position = position;
            _code = yunNanCode;
            _project = yunNanProject;
            _yunNanMaterialInfoAction = action;
        }

        /// <summary>
        /// Fills the editable project box and selects the first candidate. Submit reads its Text,
        /// so a typed value also counts.
        /// </summary>
        private void BindProject()
        {
            //可能会含有单位工程信息代码（编辑信息值时）
            const int defaultIndex = 0;
            ProjectComboBox.Items.Clear(); 
            // Uses the key Submit writes. When it is empty, unitPre stays null below.
            string varCode = _cell.GetStringVarContent("infonum_yn_fj_shi_code");
            string originContent = _cell.GetCellString(_position);  
            if (!string.IsNullOrEmpty(varCode))
            {
                // Removes the saved category code and its '-' so the unit project becomes the
                // first segment. With code "YN", "YN-A1-L2-02-T3-005" becomes "A1-L2-02-T3-005",
                // giving the prefix "A1". Replace removes every occurrence, not only a leading
                // one.
                originContent = originContent.Replace(varCode+"-", string.Empty);
            } 
            // With no saved category code, no prefix is taken from the cell, since the first
            // segment would otherwise be the category code itself.
            string unitPre =
                string.IsNullOrEmpty(originContent) || string.IsNullOrEmpty(varCode) || originContent.IndexOf("-") < 0 ? null : originContent.Substring(0, originContent.IndexOf("-"));
            //获取先前保存的编号
            string varProject = _cell.GetStringVarContent("infonum_yn_fj_shi_project");
            //获取组织机构设置的项目
            List<string> projects = new List<string>();
            // Candidates are added as cell prefix, then saved project, then the lines of _project,
            // so index 0 below picks the first of these that exists.
            if (!string.IsNullOrEmpty(unitPre))
            {
                projects.Add(unitPre);
            }

            if (!string.IsNullOrEmpty(varProject))
            {
                projects.Add(varProject);
            }

            // Same line split as in Shi1Number2021Dialog: blank and whitespace-only lines of
            // _project are dropped, and kept lines are not trimmed.
            List<string> items = this._project?.Split(Environment.NewLine.ToCharArray(),
                StringSplitOptions.RemoveEmptyEntries).XFindAll(text => !string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(text.Trim()));
            if (items?.Count > 0)
            {
                projects.AddRange(items);
            }

            projects = projects.XDistinct().ToList();

            foreach (string proj in projects)
            {
                ProjectComboBox.Items.Add(proj);
            }

            // An empty candidate list sets no index, leaving the unit project for the user to
            // type.
            if (ProjectComboBox.Items.Count > 0)
            {
                ProjectComboBox.SelectedIndex = defaultIndex;
            }
        }

        /// <summary>
        /// Uses GetYunNanFangJianClass, a different list from the 2021 dialog's, yet both save
        /// under the same subdivision key. A code saved by one dialog may therefore match nothing
        /// here and fall back to the first entry.
        /// </summary>
        private void BindFenBu(string selectedCode = null)
        {
            FenBuComboBox.Items.Clear();
            //从户内基础数据中读进来(户内代码，由云南提供)
            List<InfoNum> details = InfoNum.GetYunNanFangJianClass();
            if (details?.Count > 0)
            {
                foreach (var item in details)
                {
                    // Entries show Code followed by Name, but a saved subdivision is matched on
                    // Code alone.
                    FenBuComboBox.Items.Add(new ComboBoxItem<InfoNum>(item, item.Code + item.Name));
                }

                //根据编码选择分类
                int selectIndex =
                    !string.IsNullOrEmpty(selectedCode)
                        ? FenBuComboBox.GetIndex<ComboBoxItem<InfoNum>>(m => m.Tag.Code == selectedCode)
                        : -1;
                // An empty or unmatched saved subdivision code falls back to the first entry.
                FenBuComboBox.SelectedIndex = Math.Max(selectIndex, 0);
            }
        }

        /// <summary>
        /// Gathers all six parts first and validates them before anything is written, so a rejected
        /// submit leaves the cell and its variables unchanged.
        /// </summary>
        private void Submit()
        {
            string code = this.CodeComboBox.Text;
            string unitPre = this.ProjectComboBox.Text;
            string lieBie = this.LeiBieTextBox.Text;
            string bianMa = this.BianMaTextBox.Text;
            string xuhao = this.XuHaoTextBox.Text;
            ComboBoxItem<InfoNum> selectFenBu = this.FenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            // Checks run in field order and stop at the first empty field, which gets focus while
            // the dialog stays open.
            if (string.IsNullOrEmpty(code))
            {
                MessageBoxDialog.Show("请填写工程类别代码", "提示", MessageBoxButtons.OK);
                this.CodeComboBox.Focus();
            }
            else if (string.IsNullOrEmpty(unitPre))
            {
                MessageBoxDialog.Show("请填写单位工程", "提示", MessageBoxButtons.OK);
                this.ProjectComboBox.Focus();
            }
            else if (string.IsNullOrEmpty(lieBie))
            {
                MessageBoxDialog.Show("请填写类别", "提示", MessageBoxButtons.OK);
                this.LeiBieTextBox.Focus();
            }
            else if (selectFenBu == null)
            {
                MessageBoxDialog.Show("请选择分部", "提示", MessageBoxButtons.OK);
                this.FenBuComboBox.Focus();
            }

            else if (string.IsNullOrEmpty(bianMa))
            {
                MessageBoxDialog.Show("请填写编码", "提示", MessageBoxButtons.OK);
                this.BianMaTextBox.Focus();
            }
            else if (string.IsNullOrEmpty(xuhao))
            {
                MessageBoxDialog.Show("请填写序号", "提示", MessageBoxButtons.OK);
                this.XuHaoTextBox.Focus();
            }
            else
            {
                //分部代码
                string fenbu = selectFenBu.Tag.Code;

                // The project, subdivision, form code and sequence keys are the same ones
                // Shi1Number2021Dialog uses, so either dialog reloads those parts when the other
                // saved them on this cell.
                _cell.SetStringVarContent("infonum_yn_fj_shi_code", code);
                _cell.SetStringVarContent("infonum_yn_fj_shi_project", unitPre);
                _cell.SetStringVarContent("infonum_yn_fj_shi_leibie", lieBie);
                _cell.SetStringVarContent("infonum_yn_fj_shi_fenbu", fenbu);
                _cell.SetStringVarContent("infonum_yn_fj_shi_bianma", bianMa);
                _cell.SetStringVarContent("infonum_yn_fj_shi_xuhao", xuhao);
                //工程类别-工程名-类别-分部-编码-序号
                string result = code + "-" + unitPre + "-" + lieBie + "-" + fenbu + "-" + bianMa + "-" + xuhao;

                // For example "YN-A1-L2-02-T3-005". Here the sequence is stored as typed, with no
                // zero-padding.
                _cell.SetCellString(_position, result);
                // The callback receives the category code and unit project, and neither is null
                // after validation.
                _yunNanMaterialInfoAction?.Invoke(code ?? "", unitPre ?? "");

                // Saves only after the cell text and all six variables are set, then closes the
                // form.
                _cell.SaveEdit();
                this.Close();
            }
        }

        /// <summary>
        /// Wired to Shown in InitializeComponent despite its name. The code box is filled before
        /// BindProject, but BindProject reads the saved code variable rather than the box. A
        /// fallback code from the constructor therefore strips nothing from the cell text.
        /// </summary>
        private void JianNumberDialog_Shown(object sender, EventArgs e)
        {
            string code = _cell.GetStringVarContent("infonum_yn_fj_shi_code");
            string leibie = _cell.GetStringVarContent("infonum_yn_fj_shi_leibie");
            string bianMa = _cell.GetStringVarContent("infonum_yn_fj_shi_bianma");
            string xuhao = _cell.GetStringVarContent("infonum_yn_fj_shi_xuhao");
            string fenbu = _cell.GetStringVarContent("infonum_yn_fj_shi_fenbu");
            if (string.IsNullOrEmpty(xuhao))
            {
                xuhao = _defaultXuhao;
            }

            // The constructor's code is only a fallback for a cell with no saved code.
            if (string.IsNullOrEmpty(code))
            {
                code = _code;
            }

            this.CodeComboBox.Text = code;
            BindProject();
            // The class part is stored only under infonum_yn_fj_shi_leibie, a key the 2021 dialog
            // neither reads nor writes. It stays empty until this dialog saves it.
            this.LeiBieTextBox.Text = leibie;
            this.BianMaTextBox.Text = bianMa;
            this.XuHaoTextBox.Text = xuhao;
            BindFenBu(fenbu);
        }

        /// <summary>
        /// Enter goes through Submit, the same as the OK button.
        /// </summary>
        protected override void EnterHandler()
        {
            Submit();
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            Submit();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The cancel button has DialogResult.Cancel and closes without Submit,
        /// and the Shown handler is attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.button2 = new System.Windows.Forms.Button();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.FenBuComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.LeiBieTextBox = new System.Windows.Forms.TextBox();
            this.ProjectComboBox = new System.Windows.Forms.ComboBox();
            this.CodeComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.BianMaTextBox = new System.Windows.Forms.TextBox();
            this.XuHaoTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(504, 66);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 29;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new System.Drawing.Point(423, 66);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(75, 23);
            this.SubmitButton.TabIndex = 28;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // FenBuComboBox
            // 
            this.FenBuComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FenBuComboBox.FormattingEnabled = true;
            this.FenBuComboBox.Location = new System.Drawing.Point(338, 28);
            this.FenBuComboBox.Name = "FenBuComboBox";
            this.FenBuComboBox.Size = new System.Drawing.Size(100, 20);
            this.FenBuComboBox.TabIndex = 24;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(369, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 19;
            this.label3.Text = "分部";
            // 
            // LeiBieTextBox
            // 
            this.LeiBieTextBox.Location = new System.Drawing.Point(251, 27);
            this.LeiBieTextBox.Name = "LeiBieTextBox";
            this.LeiBieTextBox.Size = new System.Drawing.Size(70, 21);
            this.LeiBieTextBox.TabIndex = 45;
            // 
            // ProjectComboBox
            // 
            this.ProjectComboBox.FormattingEnabled = true;
            this.ProjectComboBox.Location = new System.Drawing.Point(133, 27);
            this.ProjectComboBox.Name = "ProjectComboBox";
            this.ProjectComboBox.Size = new System.Drawing.Size(100, 20);
            this.ProjectComboBox.TabIndex = 44;
            // 
            // CodeComboBox
            // 
            this.CodeComboBox.FormattingEnabled = true;
            this.CodeComboBox.Location = new System.Drawing.Point(18, 26);
            this.CodeComboBox.Name = "CodeComboBox";
            this.CodeComboBox.Size = new System.Drawing.Size(100, 20);
            this.CodeComboBox.TabIndex = 43;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(269, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 42;
            this.label1.Text = "类别";
            // 
            // BianMaTextBox
            // 
            this.BianMaTextBox.Location = new System.Drawing.Point(450, 27);
            this.BianMaTextBox.Name = "BianMaTextBox";
            this.BianMaTextBox.Size = new System.Drawing.Size(70, 21);
            this.BianMaTextBox.TabIndex = 41;
            // 
            // XuHaoTextBox
            // 
            this.XuHaoTextBox.Location = new System.Drawing.Point(533, 26);
            this.XuHaoTextBox.Name = "XuHaoTextBox";
            this.XuHaoTextBox.Size = new System.Drawing.Size(50, 21);
            this.XuHaoTextBox.TabIndex = 40;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(542, 10);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 12);
            this.label6.TabIndex = 39;
            this.label6.Text = "序号";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(469, 10);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 38;
            this.label5.Text = "编码";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(154, 10);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 37;
            this.label4.Text = "单位工程";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(30, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 36;
            this.label2.Text = "工程类别代码";
            // 
            // Shi1NumberDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(598, 101);
            this.Controls.Add(this.LeiBieTextBox);
            this.Controls.Add(this.ProjectComboBox);
            this.Controls.Add(this.CodeComboBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.BianMaTextBox);
            this.Controls.Add(this.XuHaoTextBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.SubmitButton);
            this.Controls.Add(this.FenBuComboBox);
            this.Controls.Add(this.label3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Shi1NumberDialog";
            this.ShowIcon = false;
            this.Text = "选择编号";
            this.Shown += new System.EventHandler(this.JianNumberDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
