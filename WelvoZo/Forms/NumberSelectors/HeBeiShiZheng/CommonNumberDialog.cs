/*
 * A dialog that composes a code string from four cascading drop-downs and two text boxes, then
 * writes it into one position of an AxCell control. The Shown handler reads six string variables
 * saved in the cell, binds the lists from the InfoNum data, and restores the earlier choices.
 * Submit validates the inputs, writes all six values back into those variables, sets the composed
 * text at the stored position and calls SaveEdit. The cell and position passed to the constructor
 * are shared by both paths, so they must be set before the dialog is shown.
 */
using WelvoZo.Utils;
using NortaNia;
using NortaNia.Models;
using SyroRex.Models;
using SyroRex.Utils;
using SyroRex.WinForm;
using SyroRex.WinForm.Dialogs;
using System;
using System.Linq;
using System.Windows.Forms;

namespace WelvoZo.Forms.NumberSelectors.HeBeiShiZheng
{
    public class CommonNumberDialog : SyroRex.WinForm.Dialogs.DialogBase
    {
        /// <summary>
        /// The cell is read when the dialog is shown and written on submit. It stays null if the
        /// constructor is bypassed.
        /// </summary>
        private AxCELL50LibU.AxCell _cell = null;
        private CellPosition _position;
        /// <summary>
        /// This value is used only when the cell's saved xuhao variable is empty or null. A saved
        /// value takes precedence.
        /// </summary>
        private string _defaultXuhao;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button SubmitButton;
        private System.Windows.Forms.TextBox XuHaoTextBox;
        private System.Windows.Forms.ComboBox ZhiFenBuComboBox;
        private System.Windows.Forms.ComboBox FenBuComboBox;
        private System.Windows.Forms.ComboBox UnitProjectComboBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox LeiXingComboBox;
        private System.Windows.Forms.TextBox FenLeiTextBox;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The constructor only stores its arguments. Nothing is bound here because the lists are
        /// filled in the Shown handler.
        /// </summary>
        public CommonNumberDialog(AxCELL50LibU.AxCell cell, CellPosition position, string xuhao)
        {
            InitializeComponent();

            this._defaultXuhao = xuhao;
            this._cell = cell;
            this._position = position;
        }

        /// <summary>
        /// The unit-project list does not depend on LeiXing, so the cascade methods never clear or
        /// reload it.
        /// </summary>
        private void BindUnitProject(string selectedCode = null)
        {
            this.UnitProjectComboBox.Items.Clear();

            var unitProjects = InfoNum.GetHeBeiShiZhengUnitProject();
            if (unitProjects?.Count > 0)
            {
                foreach (var item in unitProjects)
                {
                    // Each item shows the code and name joined with no separator, and keeps the
                    // InfoNum in Tag so later code can read the code.
                    this.UnitProjectComboBox.Items.Add(new ComboBoxItem<InfoNum>(item, item.Code + item.Name));
                }
                var selectedIndex = -1;
                if (!string.IsNullOrEmpty(selectedCode))
                {
                    selectedIndex  = ComboBoxUtils.GetIndex<ComboBoxItem<InfoNum>>(this.UnitProjectComboBox, m => m.Tag.Code == selectedCode);
                }
                // A missing code or a negative index from GetIndex falls back to index 0. For
                // example, if the saved code is no longer in the list, the first item is selected.
                // An empty list leaves no selection.
                this.UnitProjectComboBox.SelectedIndex = Math.Max(selectedIndex, 0);
            }
        }
        /// <summary>
        /// FenBu and ZhiFenBu are cleared as well because their items come from the LeiXing
        /// selection that this method replaces.
        /// </summary>
        private void BindLeiXing(string selectedCode = null)
        {
            this.LeiXingComboBox.Items.Clear();
            this.FenBuComboBox.Items.Clear();
            this.ZhiFenBuComboBox.Items.Clear();
            var items = InfoNum.GetHeBeiShiZhengUnitClass();
            if (items?.Count > 0)
            {
                foreach (var item in items)
                {
                    this.LeiXingComboBox.Items.Add(new ComboBoxItem<InfoNum>(item, item.Code + item.Name));
                }
                var selectedIndex = -1;
                if (!string.IsNullOrEmpty(selectedCode))
                {
                    selectedIndex = ComboBoxUtils.GetIndex<ComboBoxItem<InfoNum>>(this.LeiXingComboBox, m => m.Tag.Code == selectedCode);
                }
                this.LeiXingComboBox.SelectedIndex = Math.Max(selectedIndex, 0);
            }
        }

        /// <summary>
        /// The children come from LeiXing's current SelectedItem, so this must run after
        /// BindLeiXing. ZhiFenBu is cleared because its items derive from the FenBu selection.
        /// </summary>
        private void BindFenBu(string selectedCode = null)
        {
            this.FenBuComboBox.Items.Clear();
            this.ZhiFenBuComboBox.Items.Clear();
            var comboBoxItem = this.LeiXingComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            // With no LeiXing selection, or no SubClasses, both dependent lists stay empty, and
            // Submit will then stop at the FenBu check.
            if (comboBoxItem?.Tag?.SubClasses?.Count > 0)
            {
                foreach (var item in comboBoxItem.Tag.SubClasses)
                {
                    this.FenBuComboBox.Items.Add(new ComboBoxItem<InfoNum>(item, item.Code + item.Name));
                }
                var selectedIndex = -1;
                if (!string.IsNullOrEmpty(selectedCode))
                {
                    selectedIndex = ComboBoxUtils.GetIndex<ComboBoxItem<InfoNum>>(this.FenBuComboBox, m => m.Tag.Code == selectedCode);
                }
                this.FenBuComboBox.SelectedIndex = Math.Max(selectedIndex, 0);
            }
        }

        /// <summary>
        /// This applies the same pattern one level down: it reads SubClasses of FenBu's current
        /// selection, so it must run after BindFenBu.
        /// </summary>
        private void BindZhiFenBu(string selectedCode = null)
        {
            this.ZhiFenBuComboBox.Items.Clear();
            var comboBoxItem = this.FenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            if (comboBoxItem?.Tag?.SubClasses?.Count > 0)
            {
                foreach (var item in comboBoxItem.Tag.SubClasses)
                {
                    this.ZhiFenBuComboBox.Items.Add(new ComboBoxItem<InfoNum>(item, item.Code + item.Name));
                }
                var selectedIndex = -1;
                if (!string.IsNullOrEmpty(selectedCode))
                {
                    selectedIndex = ComboBoxUtils.GetIndex<ComboBoxItem<InfoNum>>(this.ZhiFenBuComboBox, m => m.Tag.Code == selectedCode);
                }
                this.ZhiFenBuComboBox.SelectedIndex = Math.Max(selectedIndex, 0);
            }

        }

        private void Submit()
        {
            var unitProjectComboBoxItem = this.UnitProjectComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            var leiXingComboBoxItem = this.LeiXingComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            var fenBuComboBoxItem = this.FenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            var zhiFenBuComboBoxItem = this.ZhiFenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            var fenxiangXulieText= this.FenLeiTextBox.Text;
            var xuhao = this.XuHaoTextBox.Text;

            
            // Each check shows a message, focuses the offending control and returns before
            // anything is written to the cell. LeiXing is checked before the unit project even
            // though it sits second in the UI order.
            if (leiXingComboBoxItem == null)
            {
                MessageBoxDialog.Show("请选择类型", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.LeiXingComboBox.Focus();
                return;
            }
            if (unitProjectComboBoxItem == null)
            {
                MessageBoxDialog.Show("请选择子单位工程", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.UnitProjectComboBox.Focus();
                return;
            }
            if (fenBuComboBoxItem == null)
            {
                MessageBoxDialog.Show("请选择分部工程", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.FenBuComboBox.Focus();
                return;
            }

            if (zhiFenBuComboBoxItem == null)
            {
                MessageBoxDialog.Show("请选择子分部工程", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.ZhiFenBuComboBox.Focus();
                return;
            }
            // IsNullOrEmpty lets whitespace-only text through, so a blank-looking xuhao or fenlei
            // is accepted.
            if (string.IsNullOrEmpty(xuhao))
            {
                MessageBoxDialog.Show("请填写序号", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.XuHaoTextBox.Focus();
                return;
            }
            if (string.IsNullOrEmpty(fenxiangXulieText))
            {
                MessageBoxDialog.Show("请填写分类编码", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.FenLeiTextBox.Focus();
                return;
            }

            // The stored values are the Code fields, not the displayed code+name text.
            var leiXing = leiXingComboBoxItem.Tag.Code;
            var unitProject = unitProjectComboBoxItem.Tag.Code;
            var fenBu = fenBuComboBoxItem.Tag.Code;
            var zhiFenBu = zhiFenBuComboBoxItem.Tag.Code;

            // These variable names match the ones read in the Shown handler, so reopening the
            // dialog on the same cell restores these choices.
            CellUtils.SetStringVarContent(this._cell, "infonum_hb_sz_s_leixing", leiXing);
            CellUtils.SetStringVarContent(this._cell, "infonum_hb_sz_s_unitproject", unitProject);
            CellUtils.SetStringVarContent(this._cell, "infonum_hb_sz_s_fenbu", fenBu);
            CellUtils.SetStringVarContent(this._cell, "infonum_hb_sz_s_zhifenbu", zhiFenBu);
            CellUtils.SetStringVarContent(this._cell, "infonum_hb_sz_s_fenlei", fenxiangXulieText);
            CellUtils.SetStringVarContent(this._cell, "infonum_hb_sz_s_xuhao", xuhao);

            // LeiXing is saved in a variable but not placed in the text. For example, unit project
            // "A", fenBu "B", zhiFenBu "C", fenlei "D" and xuhao "1" give "ABC-D-1".
            string text = unitProject + fenBu + zhiFenBu + "-"+ fenxiangXulieText + "-" + xuhao;
            CellUtils.SetCellString(this._cell, this._position, text);
            // The edit is saved right after the cell string is set, so the variables and the text
            // are committed together.
            _cell.SaveEdit();

            
            // The dialog closes only on this path. Every validation failure returned earlier and
            // leaves it open.
            this.Close();
        }


        /// <summary>
        /// Shown runs after InitializeComponent, so all controls exist. Empty saved variables
        /// simply select the first item of each list.
        /// </summary>
        private void JianNumberDialog_Shown(object sender, EventArgs e)
        {
            var leiXing = CellUtils.GetStringVarContent(this._cell, "infonum_hb_sz_s_leixing");
            var unitProject = CellUtils.GetStringVarContent(this._cell, "infonum_hb_sz_s_unitproject");
            var fenBu = CellUtils.GetStringVarContent(this._cell, "infonum_hb_sz_s_fenbu");
            var zhiFenBu = CellUtils.GetStringVarContent(this._cell, "infonum_hb_sz_s_zhifenbu");
            var fenxiangXulieText = CellUtils.GetStringVarContent(this._cell, "infonum_hb_sz_s_fenlei");
            var xuhao = CellUtils.GetStringVarContent(this._cell, "infonum_hb_sz_s_xuhao");
            if (string.IsNullOrEmpty(xuhao))
            {
                xuhao = this._defaultXuhao;
            }
            // The bind order must be LeiXing, then FenBu, then ZhiFenBu, because each dependent
            // list is built from the selection just made above it.
            this.BindUnitProject(unitProject);
            this.BindLeiXing(leiXing);
            this.BindFenBu(fenBu);
            this.BindZhiFenBu(zhiFenBu);
            this.FenLeiTextBox.Text = fenxiangXulieText;
            this.XuHaoTextBox.Text = xuhao;
            // The cascade handlers are attached only after the initial binding. Setting
            // SelectedIndex during restore therefore cannot trigger a reload with no code, which
            // would replace the restored FenBu or ZhiFenBu choice with the first item.
            this.LeiXingComboBox.SelectedIndexChanged += (a, b) =>
             {
                 // When the user changes LeiXing, FenBu is rebuilt with its first item selected.
                 // That in turn raises FenBu's handler and rebuilds ZhiFenBu.
                 this.BindFenBu();
             };
            this.FenBuComboBox.SelectedIndexChanged += (a, b) =>
             {
                 this.BindZhiFenBu();
             };
        }

        /// <summary>
        /// The base dialog's Enter handling follows the same validation and write path as the
        /// submit button.
        /// </summary>
        protected override void EnterHandler()
        {
            this.Submit();
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            this.Submit();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. The cell passed in is not disposed by
            // this dialog.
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
            this.XuHaoTextBox = new System.Windows.Forms.TextBox();
            this.ZhiFenBuComboBox = new System.Windows.Forms.ComboBox();
            this.FenBuComboBox = new System.Windows.Forms.ComboBox();
            this.UnitProjectComboBox = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.LeiXingComboBox = new System.Windows.Forms.ComboBox();
            this.FenLeiTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(574, 68);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 29;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new System.Drawing.Point(493, 68);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(75, 23);
            this.SubmitButton.TabIndex = 28;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // XuHaoTextBox
            // 
            this.XuHaoTextBox.Location = new System.Drawing.Point(599, 27);
            this.XuHaoTextBox.Name = "XuHaoTextBox";
            this.XuHaoTextBox.Size = new System.Drawing.Size(50, 21);
            this.XuHaoTextBox.TabIndex = 27;
            // 
            // ZhiFenBuComboBox
            // 
            this.ZhiFenBuComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ZhiFenBuComboBox.FormattingEnabled = true;
            this.ZhiFenBuComboBox.Location = new System.Drawing.Point(366, 28);
            this.ZhiFenBuComboBox.Name = "ZhiFenBuComboBox";
            this.ZhiFenBuComboBox.Size = new System.Drawing.Size(100, 20);
            this.ZhiFenBuComboBox.TabIndex = 25;
            // 
            // FenBuComboBox
            // 
            this.FenBuComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FenBuComboBox.FormattingEnabled = true;
            this.FenBuComboBox.Location = new System.Drawing.Point(247, 28);
            this.FenBuComboBox.Name = "FenBuComboBox";
            this.FenBuComboBox.Size = new System.Drawing.Size(100, 20);
            this.FenBuComboBox.TabIndex = 24;
            // 
            // UnitProjectComboBox
            // 
            this.UnitProjectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.UnitProjectComboBox.FormattingEnabled = true;
            this.UnitProjectComboBox.Location = new System.Drawing.Point(132, 28);
            this.UnitProjectComboBox.Name = "UnitProjectComboBox";
            this.UnitProjectComboBox.Size = new System.Drawing.Size(100, 20);
            this.UnitProjectComboBox.TabIndex = 23;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(605, 11);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 22;
            this.label6.Text = "顺序号";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(505, 11);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 21;
            this.label5.Text = "分类编码";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(382, 11);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 20;
            this.label4.Text = "子分部工程";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(273, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 19;
            this.label3.Text = "分部工程";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(147, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 18;
            this.label2.Text = "子单位工程";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(51, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 17;
            this.label1.Text = "类型";
            // 
            // LeiXingComboBox
            // 
            this.LeiXingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LeiXingComboBox.FormattingEnabled = true;
            this.LeiXingComboBox.Location = new System.Drawing.Point(15, 28);
            this.LeiXingComboBox.Name = "LeiXingComboBox";
            this.LeiXingComboBox.Size = new System.Drawing.Size(100, 20);
            this.LeiXingComboBox.TabIndex = 16;
            // 
            // FenLeiTextBox
            // 
            this.FenLeiTextBox.Location = new System.Drawing.Point(485, 27);
            this.FenLeiTextBox.Name = "FenLeiTextBox";
            this.FenLeiTextBox.Size = new System.Drawing.Size(100, 21);
            this.FenLeiTextBox.TabIndex = 30;
            // 
            // ShiZhiXiangNumberDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(664, 101);
            this.Controls.Add(this.FenLeiTextBox);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.SubmitButton);
            this.Controls.Add(this.XuHaoTextBox);
            this.Controls.Add(this.ZhiFenBuComboBox);
            this.Controls.Add(this.FenBuComboBox);
            this.Controls.Add(this.UnitProjectComboBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.LeiXingComboBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShiZhiXiangNumberDialog";
            this.ShowIcon = false;
            this.Text = "选择编号";
            this.Shown += new System.EventHandler(this.JianNumberDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
