using SyroRex.Delegates;
using System;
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

namespace WelvoZo.Forms.NumberSelectors.BeiJingFangJian
{
    /// <summary>
    /// 北京房建 工程内部验收申请表编号：分部-子分部-分类-序号，各部分保存为单元格变量 infonum_bj_fj_s_*
    /// </summary>
    public class ShiNumberDialog : DialogBase
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private AxCell _cell;
        private CellPosition _position;
        private string _defaultXuhao;

        public ShiNumberDialog(AxCell cell, CellPosition position, string xuhao) : base()
        {
            this.InitializeComponent();
            this._defaultXuhao = xuhao;
            this._cell = cell;
            this._position = position;
        }

        private void BindFenBu(string selectedCode = null)
        {
            this.FenBuComboBox.Items.Clear();
            this.ZhiFenBuComboBox.Items.Clear();
            var fenbus = InfoNum.GetBeiJingFangJianClass();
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
            var fenBu = this.FenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            var zhiFenBu = this.ZhiFenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            var fenlei = this.FenLeiTextBox.Text;
            var xuhao = this.XuHaoTextBox.Text;
            if (fenBu == null)
            {
                MessageBoxDialog.Show("请选择分部编码", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.FenBuComboBox.Focus();
            }
            else if (zhiFenBu == null)
            {
                MessageBoxDialog.Show("请选择子分部编码", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.ZhiFenBuComboBox.Focus();
            }
            else if(string.IsNullOrEmpty(fenlei))
            {
                MessageBoxDialog.Show("请填写分类编码", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.FenLeiTextBox.Focus();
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
                CellUtils.SetStringVarContent(_cell, "infonum_bj_fj_s_fenbu", fenBuCode);
                CellUtils.SetStringVarContent(_cell, "infonum_bj_fj_s_zhifenbu", zhiFenBuCode);
                CellUtils.SetStringVarContent(_cell, "infonum_bj_fj_s_fenlei", fenlei);
                CellUtils.SetStringVarContent(_cell, "infonum_bj_fj_s_xuhao", xuhao);
                string materialSummary = fenBuCode + "-" + zhiFenBuCode + "-" + fenlei + "-" + xuhao;
                CellUtils.SetCellString(_cell, _position,materialSummary);
                _cell.SaveEdit();
                this.Close();
            }
        }
        private void JianNumberDialog_Shown(object sender, EventArgs e)
        {
            var fenbu = CellUtils.GetStringVarContent(_cell, "infonum_bj_fj_s_fenbu");
            var zhifenbu = CellUtils.GetStringVarContent(_cell, "infonum_bj_fj_s_zhifenbu");
            var fenlei = CellUtils.GetStringVarContent(_cell, "infonum_bj_fj_s_fenlei");
            var xuhao = CellUtils.GetStringVarContent(_cell, "infonum_bj_fj_s_xuhao");
            if (string.IsNullOrEmpty(xuhao)) xuhao = this._defaultXuhao;
            this.FenLeiTextBox.Text = fenlei;
            this.XuHaoTextBox.Text = xuhao;
            this.BindFenBu(fenbu);
            this.BindZhiFenBu(zhifenbu);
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
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.FenLeiTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(343, 66);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 29;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new System.Drawing.Point(262, 66);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(75, 23);
            this.SubmitButton.TabIndex = 28;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // XuHaoTextBox
            // 
            this.XuHaoTextBox.Location = new System.Drawing.Point(368, 25);
            this.XuHaoTextBox.Name = "XuHaoTextBox";
            this.XuHaoTextBox.Size = new System.Drawing.Size(50, 21);
            this.XuHaoTextBox.TabIndex = 27;
            // 
            // ZhiFenBuComboBox
            // 
            this.ZhiFenBuComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ZhiFenBuComboBox.FormattingEnabled = true;
            this.ZhiFenBuComboBox.Location = new System.Drawing.Point(135, 26);
            this.ZhiFenBuComboBox.Name = "ZhiFenBuComboBox";
            this.ZhiFenBuComboBox.Size = new System.Drawing.Size(100, 20);
            this.ZhiFenBuComboBox.TabIndex = 25;
            // 
            // FenBuComboBox
            // 
            this.FenBuComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FenBuComboBox.FormattingEnabled = true;
            this.FenBuComboBox.Location = new System.Drawing.Point(16, 26);
            this.FenBuComboBox.Name = "FenBuComboBox";
            this.FenBuComboBox.Size = new System.Drawing.Size(100, 20);
            this.FenBuComboBox.TabIndex = 24;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(377, 9);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 12);
            this.label6.TabIndex = 22;
            this.label6.Text = "序号";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(274, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 21;
            this.label5.Text = "分类编码";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(151, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 20;
            this.label4.Text = "子分部编码";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(42, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 19;
            this.label3.Text = "分部编码";
            // 
            // FenLeiTextBox
            // 
            this.FenLeiTextBox.Location = new System.Drawing.Point(253, 26);
            this.FenLeiTextBox.Name = "FenLeiTextBox";
            this.FenLeiTextBox.Size = new System.Drawing.Size(100, 21);
            this.FenLeiTextBox.TabIndex = 31;
            // 
            // ShiNumberDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(434, 101);
            this.Controls.Add(this.FenLeiTextBox);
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
            this.Name = "ShiNumberDialog";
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
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private TextBox FenLeiTextBox;
    }
}
