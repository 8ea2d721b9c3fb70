using SyroRex.Delegates;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WelvoZo.Utils;
using NortaNia.Models;
using NortaNia;
using AxCELL50LibU;
using SyroRex.WinForm.Dialogs;
using SyroRex.Utils;
using SyroRex.Models;
using System.Linq;
using SyroRex.Extensions;

namespace WelvoZo.Forms.NumberSelectors.YunNanFangJian
{
    public class ZhiFenBuNumberDialog : DialogBase
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private AxCell _cell;
        private CellPosition _position;
        private string _defaultXuhao;
        private string _defaultFenBu;
        private string _defaultZhiFenBu;
        private const string BIANMA_VAL = "06";
        private string _project;
        private XAction<string,string> _yunNanMaterialInfoAction;

        public ZhiFenBuNumberDialog(AxCell cell, CellPosition position, string tableNumber, string xuhao, string yunNanProject,XAction<string,string> action=null) : base()
        {
            this.InitializeComponent();
            if(!string.IsNullOrEmpty(tableNumber))
            {
                if (tableNumber.Length >= 2) this._defaultFenBu = tableNumber.Substring(0,2);
                if (tableNumber.Length >= 4) this._defaultZhiFenBu = tableNumber.Substring(2, 2);
            }
            this._defaultXuhao = xuhao;
            this._cell = cell;
            this._position = position;
            this._project = yunNanProject;
            this._yunNanMaterialInfoAction = action;
        }

        private void BindProject()
        {
            int index = 0;
            ProjectComboBox.Items.Clear();
            var cellValue = CellUtils.GetCellString(_cell, _position);
            string cellProject = string.IsNullOrEmpty(cellValue) || cellValue.IndexOf("-") < 0 ? null : cellValue.Substring(0,cellValue.IndexOf("-"));
            string saveProject = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_project");
            List<string> projectNames = new List<string>();
            if (!string.IsNullOrEmpty(cellProject)) projectNames.Add(cellProject);
            if (!string.IsNullOrEmpty(saveProject)) projectNames.Add(saveProject);
            var dataArr = _project?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries).XFindAll(text => !string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(text.Trim()));
            if (dataArr?.Count > 0) projectNames.AddRange(dataArr);
            projectNames = projectNames.XDistinct();
            foreach (var item in projectNames) ProjectComboBox.Items.Add(item);
            if (ProjectComboBox.Items.Count > 0) ProjectComboBox.SelectedIndex = index;
        }
        private void BindFenBu(string selectedCode = null)
        {
            this.FenBuComboBox.Items.Clear();
            this.ZhiFenBuComboBox.Items.Clear();
            var fenbus = InfoNum.GetYunNanFangJianClass();
            if (fenbus?.Count > 0)
            {
                foreach (var item in fenbus) this.FenBuComboBox.Items.Add(new ComboBoxItem<InfoNum>(item, item.Code + item.Name));
                var index = !string.IsNullOrEmpty(selectedCode) ? ComboBoxUtils.GetIndex<ComboBoxItem<InfoNum>>(this.FenBuComboBox, m => m.Tag.Code == selectedCode) : -1;
                this.FenBuComboBox.SelectedIndex = Math.Max(index, 0);
            }
        }
        private void BindZhiFenBu(string selectedCode = null)
        {
            ZhiFenBuComboBox.Items.Clear();
            var fenBu = this.FenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            if (fenBu?.Tag?.SubClasses?.Count > 0)
            {
                foreach (var item in fenBu.Tag.SubClasses) ZhiFenBuComboBox.Items.Add(new ComboBoxItem<InfoNum>(item, item.Code + item.Name));
                var index = !string.IsNullOrEmpty(selectedCode) ? ComboBoxUtils.GetIndex<ComboBoxItem<InfoNum>>(ZhiFenBuComboBox, m => m.Tag.Code == selectedCode) : -1;
                ZhiFenBuComboBox.SelectedIndex = Math.Max(index, 0);
            }
        }

        private void Submit()
        {
            var project = ProjectComboBox.Text;
            var leibie = LeiBieTextBox.Text;
            var fenBu = this.FenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            var zhiFenBu = this.ZhiFenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            var bianma = this.BianMaTextBox.Text;
            var xuhao = this.XuHaoTextBox.Text;
            if (string.IsNullOrEmpty(project))
            {
                MessageBoxDialog.Show("请填写单位工程", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.ProjectComboBox.Focus();
            }
            else if (string.IsNullOrEmpty(leibie))
            {
                MessageBoxDialog.Show("请填写类别", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.LeiBieTextBox.Focus();
            }
            else if(fenBu == null)
            {
                MessageBoxDialog.Show("请选择分部", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.FenBuComboBox.Focus();
            }
            else if (zhiFenBu == null)
            {
                MessageBoxDialog.Show("请选择子分部", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.ZhiFenBuComboBox.Focus();
            }
            else if(string.IsNullOrEmpty(bianma))
            {
                MessageBoxDialog.Show("请填写编码", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.BianMaTextBox.Focus();
            }
            else if(string.IsNullOrEmpty(xuhao))
            {
                MessageBoxDialog.Show("请填写序号", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.XuHaoTextBox.Focus();
            }
            else
            {
                string fenBuCode = fenBu.Tag.Code;
                string zhiFenBuCode = zhiFenBu.Tag.Code;
                CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_project", project);
                CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_leibie", leibie);
                CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_fenbu", fenBuCode);
                CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_zhifenbu", zhiFenBuCode);
                CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_bianma", bianma);
                CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_xuhao", xuhao);
                string materialSummary = project + "-" + leibie + "-" + fenBuCode + "-" + zhiFenBuCode + "-" + bianma + "-" + xuhao;
                CellUtils.SetCellString(_cell, _position,materialSummary);
                //回调到父窗体去
                _yunNanMaterialInfoAction?.Invoke("", project??"");
                _cell.SaveEdit();
                this.Close();
            }
        }
        private void JianNumberDialog_Shown(object sender, EventArgs e)
        {
            var leibie = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_leibie");
            var fenbu = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_fenbu");
            var zhifenbu = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_zhifenbu");
            var bianma = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_bianma");
            var xuhao = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_xuhao");
            if (string.IsNullOrEmpty(fenbu)) fenbu = this._defaultFenBu;
            if (string.IsNullOrEmpty(zhifenbu)) zhifenbu = this._defaultZhiFenBu;
            if (string.IsNullOrEmpty(xuhao)) xuhao = this._defaultXuhao;
            if (string.IsNullOrEmpty(bianma)) bianma = BIANMA_VAL;
            BindProject();
            this.LeiBieTextBox.Text = leibie;
            this.BindFenBu(fenbu);
            this.BindZhiFenBu(zhifenbu);
            this.BianMaTextBox.Text = bianma;
            this.XuHaoTextBox.Text = xuhao;
            this.FenBuComboBox.SelectedIndexChanged += (a, b) =>
            {
                BindZhiFenBu();
            };
        }

        protected override void EnterHandler()
        {
            Submit();
        }
        #region Windows 窗体设计器生成的代码

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            Submit();
        }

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

        private void InitializeComponent()
        {
            this.button2 = new System.Windows.Forms.Button();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.XuHaoTextBox = new System.Windows.Forms.TextBox();
            this.ZhiFenBuComboBox = new System.Windows.Forms.ComboBox();
            this.FenBuComboBox = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.LeiBieTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ProjectComboBox = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.BianMaTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(490, 68);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 29;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new System.Drawing.Point(409, 68);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(75, 23);
            this.SubmitButton.TabIndex = 28;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // XuHaoTextBox
            // 
            this.XuHaoTextBox.Location = new System.Drawing.Point(515, 27);
            this.XuHaoTextBox.Name = "XuHaoTextBox";
            this.XuHaoTextBox.Size = new System.Drawing.Size(50, 21);
            this.XuHaoTextBox.TabIndex = 27;
            // 
            // ZhiFenBuComboBox
            // 
            this.ZhiFenBuComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ZhiFenBuComboBox.FormattingEnabled = true;
            this.ZhiFenBuComboBox.Location = new System.Drawing.Point(318, 28);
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
            this.label6.Location = new System.Drawing.Point(526, 11);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 12);
            this.label6.TabIndex = 22;
            this.label6.Text = "序号";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(343, 11);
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
            // BianMaTextBox
            // 
            this.BianMaTextBox.Location = new System.Drawing.Point(430, 27);
            this.BianMaTextBox.Name = "BianMaTextBox";
            this.BianMaTextBox.Size = new System.Drawing.Size(70, 21);
            this.BianMaTextBox.TabIndex = 53;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(449, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 52;
            this.label2.Text = "编码";
            // 
            // ZhiFenBuNumberDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(581, 101);
            this.Controls.Add(this.BianMaTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ProjectComboBox);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.LeiBieTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.SubmitButton);
            this.Controls.Add(this.XuHaoTextBox);
            this.Controls.Add(this.ZhiFenBuComboBox);
            this.Controls.Add(this.FenBuComboBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ZhiFenBuNumberDialog";
            this.ShowIcon = false;
            this.Text = "选择编号";
            this.Shown += new System.EventHandler(this.JianNumberDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button SubmitButton;
        private System.Windows.Forms.TextBox XuHaoTextBox;
        private System.Windows.Forms.ComboBox ZhiFenBuComboBox;
        private System.Windows.Forms.ComboBox FenBuComboBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private TextBox LeiBieTextBox;
        private Label label1;
        private System.Windows.Forms.ComboBox ProjectComboBox;
        private System.Windows.Forms.Label label7;
        private TextBox BianMaTextBox;
        private Label label2;
    }
}
