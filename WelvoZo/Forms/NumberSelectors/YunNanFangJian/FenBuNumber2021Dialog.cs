/*
 * A dialog for choosing a unit project code and a FenBu code, which it writes into one cell as
 * "project-FenBu". The constructor only stores its inputs. The Shown event fills both combo boxes
 * from the cell, from its stored variables and from the supplied project text, and preselects a
 * FenBu. Enter and the submit button both call Submit. Submit checks the choices, writes both cell
 * variables and the cell text, runs the optional callback, saves and closes, so the next opening
 * shows the same choices.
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
    public class FenBuNumber2021Dialog : DialogBase
    {
        private AxCell _cell;
        private CellPosition _position;
        /// <summary>
        /// First two characters of tableNumber, or null when tableNumber is null, empty or one
        /// character long; used only when the cell has no stored FenBu variable.
        /// </summary>
        private string _defaultFenBu;
        private string _project;
        /// <summary>
        /// Optional callback run on a successful submit with an empty string and the chosen
        /// project.
        /// </summary>
        private XAction<string, string> _yunNanMaterialInfoAction;
        public FenBuNumber2021Dialog(AxCell cell, CellPosition position, string yunNanProject, string tableNumber, XAction<string, string> action = null)
        {
            InitializeComponent();

            if (!string.IsNullOrEmpty(tableNumber))
            {
                // For example, tableNumber "0203" gives "02", while "0" leaves the default null.
                if (tableNumber.Length >= 2)
                {
                    this._defaultFenBu = tableNumber.Substring(0, 2);
                }
            }

            this._cell = cell;
            this._position = position;
            this._project = yunNanProject;
            this._yunNanMaterialInfoAction = action;
        }

        private void BindProject()
        {
            int selectedIndex = 0;
            this.ProjectComboBox.Items.Clear();

            //从表格编号中获取工程项目
            string tableNumber = CellUtils.GetCellString(_cell, _position);
            // Takes the text before the first hyphen, so "P1-02" gives "P1"; an empty cell or a
            // cell with no hyphen gives null, and "-02" gives an empty string, which the check
            // below skips.
            string project_0 = string.IsNullOrEmpty(tableNumber) || tableNumber.IndexOf("-") < 0 ? null : tableNumber.Substring(0, tableNumber.IndexOf("-"));

            //从填报页面获取“单位工程”
            string project_1 = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_project");

            List<string> projects = new List<string>();

            if (!string.IsNullOrEmpty(project_0))
            {
                projects.Add(project_0);
            }

            if (!string.IsNullOrEmpty(project_1))
            {
                projects.Add(project_1);
            }

            // Splits on CR and LF characters separately, so "A\r\nB" gives "A" and "B"; the filter
            // below also drops lines that are only whitespace.
            string[] texts = this._project?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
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

            // Setting SelectedIndex to 0 on an empty ComboBox throws, so the guard is needed when
            // every source is empty.
            if (ProjectComboBox.Items.Count > 0)
            {
                ProjectComboBox.SelectedIndex = selectedIndex;
            }
        }

        private void BindFenBu(string selectedCode = null)
        {
            this.FenBuComboBox.Items.Clear();

            List<InfoNum> infoNums = InfoNum.GetYunNanFangJian2021Class();
            if (infoNums?.Count > 0)
            {
                foreach (InfoNum item in infoNums)
                {
                    // The display text joins code and name with no separator; Tag keeps the
                    // InfoNum so Submit can read its Code.
                    this.FenBuComboBox.Items.Add(new ComboBoxItem<InfoNum>(item, item.Code + item.Name));
                }

                //绑定已有的分部编号
                int selectedIndex = string.IsNullOrEmpty(selectedCode) ? -1 : ComboBoxUtils.GetIndex<ComboBoxItem<InfoNum>>(this.FenBuComboBox, (m) => m.Tag.Code == selectedCode);
                this.FenBuComboBox.SelectedIndex = Math.Max(selectedIndex, 0);
            }
        }

        /// <summary>
        /// 提交
        /// </summary>
        private void Submit()
        {
            // Text is read rather than SelectedItem because this ComboBox is editable, so a typed
            // project is accepted.
            string project = this.ProjectComboBox.Text;
            ComboBoxItem<InfoNum> fenBuItem = this.FenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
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
            else
            {
                string fenBu = fenBuItem.Tag.Code;
                // Storing both variables lets the next opening restore them: Shown reads the FenBu
                // variable and BindProject reads the project variable.
                CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_project", project);
                CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_fenbu", fenBu);

                // Project "P1" with FenBu code "02" gives "P1-02", which BindProject later splits
                // back into "P1".
                string number = project + "-" + fenBu;
                CellUtils.SetCellString(_cell, _position, number);

                this._yunNanMaterialInfoAction?.Invoke("", project ?? "");

                // The dialog closes only on this branch; after a validation message it stays open
                // with focus on the field to fix.
                _cell.SaveEdit();
                this.Close();
            }
        }

        #region 事件

        /// <summary>
        /// 打开时
        /// </summary>
        private void FenBuNumber2021Dialog_Shown(object sender, EventArgs e)
        {
            // The stored FenBu takes priority over the default taken from the table number, and it
            // is read before the combo boxes are filled.
            string fenBu = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_fenbu");
            if (string.IsNullOrEmpty(fenBu))
            {
                fenBu =  this._defaultFenBu;
            }

            BindProject();
            BindFenBu(fenBu);
        }

        /// <summary>
        /// 键盘回车触发
        /// </summary>
        protected override void EnterHandler()
        {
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
            this.FenBuComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ProjectComboBox = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(257, 79);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 29;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new System.Drawing.Point(176, 79);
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
            this.FenBuComboBox.Location = new System.Drawing.Point(176, 39);
            this.FenBuComboBox.Name = "FenBuComboBox";
            this.FenBuComboBox.Size = new System.Drawing.Size(156, 20);
            this.FenBuComboBox.TabIndex = 24;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(240, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 19;
            this.label3.Text = "分部";
            // 
            // ProjectComboBox
            // 
            this.ProjectComboBox.FormattingEnabled = true;
            this.ProjectComboBox.Location = new System.Drawing.Point(15, 39);
            this.ProjectComboBox.Name = "ProjectComboBox";
            this.ProjectComboBox.Size = new System.Drawing.Size(155, 20);
            this.ProjectComboBox.TabIndex = 51;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(22, 10);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(95, 24);
            this.label7.TabIndex = 50;
            this.label7.Text = " 单位工程代号：\r\n(工程信息代码)";
            // 
            // FenBuNumber2021Dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(347, 117);
            this.Controls.Add(this.ProjectComboBox);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.SubmitButton);
            this.Controls.Add(this.FenBuComboBox);
            this.Controls.Add(this.label3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FenBuNumber2021Dialog";
            this.ShowIcon = false;
            this.Text = "选择编号";
            this.Shown += new System.EventHandler(this.FenBuNumber2021Dialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// A Cancel button whose DialogResult closes the dialog without writing anything to the
        /// cell.
        /// </summary>
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button SubmitButton;
        private System.Windows.Forms.ComboBox FenBuComboBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox ProjectComboBox;
        private System.Windows.Forms.Label label7;



        #endregion
    }
}
