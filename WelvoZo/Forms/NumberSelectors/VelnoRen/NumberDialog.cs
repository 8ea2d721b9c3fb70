/*
 * Shows a read-only sequence number and an editable code, then writes the two into one cell of the
 * given spreadsheet control. The Submit button and the Enter key both run Submit. Submit checks
 * the code, stores it in the cell document, writes the combined text at the stored position,
 * commits the edit and closes. When the form is first shown, its handler reads the stored code
 * back into the box. The constructor must set the cell before that handler runs, because the
 * handler reads from it.
 */
using NortaNia;
using NortaNia.Models;
using SyroRex.WinForm;
using SyroRex.WinForm.Dialogs;
using System;
using System.Windows.Forms;
using BraroRia.MergeLinks;

namespace WelvoZo.Forms.NumberSelectors.VelnoRen
{
    /// <summary>
    /// Dialog that writes a code entered by the user, followed by the read-only sequence number,
    /// into one cell. The code is saved in the document so the next opening pre-fills it.
    /// </summary>
    public class NumberDialog : SyroRex.WinForm.Dialogs.DialogBase
    {
        /// <summary>
        /// The spreadsheet control that holds the stored code and receives the combined text. Only
        /// the constructor sets it, and both Submit and the Shown handler use it.
        /// </summary>
        private AxCELL50LibU.AxCell _cell = null;
        private CellPosition _position;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button SubmitButton;
        private System.Windows.Forms.TextBox XuHaoTextBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox BianMaTextBox;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The fields are assigned after InitializeComponent because XuHaoTextBox exists only once
        /// that call has created it.
        /// </summary>
        public NumberDialog(AxCELL50LibU.AxCell cell, CellPosition position,string serialNo, SyroRex.Delegates.XAction<string, string> action = null)
        {
            InitializeComponent();

            this._cell = cell;
            this._position = position;
            // The box is read-only, so the value appended in Submit is exactly serialNo.
            this.XuHaoTextBox.Text = serialNo;

        }

        private void Submit()
        {
            var bianma = this.BianMaTextBox.Text;
            var xuhao = this.XuHaoTextBox.Text;

          
           
            // Only the code is checked. The sequence number may be empty, and then the cell gets
            // the bare code.
            if (string.IsNullOrEmpty(bianma))
            {
                MessageBoxDialog.Show("请填写编码", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.BianMaTextBox.Focus();
                return;
            }
            // The code is stored before the cell is written, so the Shown handler can pre-fill it
            // next time.
            CellUtils.SetStringVarContent(this._cell, "infonum_velnoren_bianma", bianma);
            // No separator is inserted: code "ABC" and sequence "003" give "ABC003".
            string text = bianma + xuhao;
            MergeLinkUtils.SetCellString(this._cell, this._position, text);
            // Commits the cell write before the dialog closes.
            _cell.SaveEdit();


            // Reached only on success. A missing code returns early and leaves the dialog open for
            // correction.
            this.Close();
        }


        private void JianNumberDialog_Shown(object sender, EventArgs e)
        {
            // Replaces whatever the box held with the stored code.
            var bianma = CellUtils.GetStringVarContent(this._cell, "infonum_velnoren_bianma");
            this.BianMaTextBox.Text = bianma;
            
        }

        /// <summary>
        /// Enter takes the same validated path as the button.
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
            // The designer container is disposed only on explicit disposal, and only if it exists.
            // The base class runs in every case.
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
            this.label6 = new System.Windows.Forms.Label();
            this.BianMaTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(274, 66);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 29;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new System.Drawing.Point(193, 66);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(75, 23);
            this.SubmitButton.TabIndex = 28;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // XuHaoTextBox
            // 
            this.XuHaoTextBox.Location = new System.Drawing.Point(298, 30);
            this.XuHaoTextBox.Name = "XuHaoTextBox";
            this.XuHaoTextBox.ReadOnly = true;
            this.XuHaoTextBox.Size = new System.Drawing.Size(50, 21);
            this.XuHaoTextBox.TabIndex = 27;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(303, 14);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 22;
            this.label6.Text = "顺序号";
            // 
            // BianMaTextBox
            // 
            this.BianMaTextBox.Location = new System.Drawing.Point(10, 30);
            this.BianMaTextBox.Name = "BianMaTextBox";
            this.BianMaTextBox.Size = new System.Drawing.Size(282, 21);
            this.BianMaTextBox.TabIndex = 53;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 52;
            this.label2.Text = "编码";
            // 
            // NumberDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(356, 106);
            this.Controls.Add(this.BianMaTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.SubmitButton);
            this.Controls.Add(this.XuHaoTextBox);
            this.Controls.Add(this.label6);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NumberDialog";
            this.ShowIcon = false;
            this.Text = "选择编号";
            this.Shown += new System.EventHandler(this.JianNumberDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
