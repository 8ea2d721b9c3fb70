/*
 * Restores the parts of a five-part number from string variables stored in the cell each time the
 * dialog is shown, lets the user edit them, and on submit writes them back along with the joined
 * number. The Shown handler fills the text fields first and then calls BindFenBu, which rebuilds
 * the division list from InfoNum and selects the stored division code. The OK button and the Enter
 * key both run Submit. Submit validates every field before writing anything, then calls the
 * optional callback, saves the cell edit and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelvoZo.Utils;

namespace WelvoZo.Forms.NumberSelectors.YunNanFangJian
{
    /// <summary>
    /// Dialog that builds the archive number "code-leiBie-fenbu-bianMa-xuHao" in one cell. Each
    /// part is also stored as a cell string variable under the "infonum_yn_fj_shi_" prefix.
    /// ShiWithWord1NumberDialog uses the same keys, so values entered in either dialog prefill the
    /// other.
    /// </summary>
    public class Shi2NumberDialog : SyroRex.WinForm.Dialogs.DialogBase
    {
        /// <summary>
        /// The cell control holds both the stored part variables and the target text. Submit writes
        /// to it and then calls SaveEdit on it.
        /// </summary>
        private AxCELL50LibU.AxCell _cell;
        /// <summary>
        /// The one position whose text Submit replaces with the joined number.
        /// </summary>
        private NortaNia.Models.CellPosition _position;
        /// <summary>
        /// Used by the Shown handler only when the stored sequence variable is null or empty.
        /// </summary>
        private string _defaultXuhao;
        private string _code;
        /// <summary>
        /// May be null. Submit calls it after writing the variables and the cell text, and before
        /// SaveEdit.
        /// </summary>
        private SyroRex.Delegates.XAction<string, string> _yunNanMaterialInfoAction;

        /// <summary>
        /// The Cancel button has no click handler and only sets DialogResult.Cancel, so it writes
        /// nothing to the cell.
        /// </summary>
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button SubmitButton;
        /// <summary>
        /// Set to DropDownList, so the user can only pick a listed class. Its items are
        /// ComboBoxItem&lt;InfoNum&gt; entries, which Submit casts back to read the Code.
        /// </summary>
        private System.Windows.Forms.ComboBox FenBuComboBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox LeiBieTextBox;
        /// <summary>
        /// Nothing in this class adds items to it, so it works as a free text field prefilled from
        /// the stored or default code.
        /// </summary>
        private System.Windows.Forms.ComboBox CodeComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox BianMaTextBox;
        private System.Windows.Forms.TextBox XuHaoTextBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// xuhao and yunNanCode are only fallbacks, used when the cell holds no stored sequence or
        /// code. action is optional and is called on a successful submit.
        /// </summary>
        public Shi2NumberDialog(AxCELL50LibU.AxCell cell, NortaNia.Models.CellPosition position, string xuhao, string yunNanCode, SyroRex.Delegates.XAction<string, string> action = null)
        {
            // The constructor only builds the controls. The stored variables are read later in the
            // Shown handler, and the constructor arguments serve only as fallbacks at that point.
            this.InitializeComponent();
            this._defaultXuhao = xuhao;
            this._cell = cell;
            this._position = position;
            this._code = yunNanCode;
            this._yunNanMaterialInfoAction = action;
        }

        /// <summary>
        /// 绑定分部
        /// </summary>
        private void BindFenBu(string selectedCode = null)
        {
            // Rebuilds the list on every call. With a non-empty class list, one entry is always
            // selected. With a null or empty list nothing is selected, and Submit then refuses
            // with the "请选择分部" message.
            var items = this.FenBuComboBox.Items;
            // Clearing first keeps repeated calls from adding the classes twice.
            items.Clear();
            // The class list is fetched anew on every call and not kept in the dialog.
            List<InfoNum> hierarchies = InfoNum.GetYunNanFangJianClass();
            if ((hierarchies != null) && (hierarchies.Count > 0))
            {
                foreach (var item in hierarchies)
                {
                    // The shown text is Code followed directly by Name with no separator. For
                    // example, Code "03" and Name "X" show as "03X".
                    this.FenBuComboBox.Items.Add(new SyroRex.Models.ComboBoxItem<InfoNum>(item, item.Code + item.Name));
                }

                int index;
                if (!string.IsNullOrEmpty(selectedCode))
                {
                    // Matches the stored code against each entry's Tag.Code with exact,
                    // case-sensitive string equality.
                    index = SyroRex.Utils.ComboBoxUtils.GetIndex<SyroRex.Models.ComboBoxItem<InfoNum>>(this.FenBuComboBox, x => x.Tag.Code == selectedCode);
                }
                else
                {
                    index = -1;
                }
                // A negative index falls back to the first entry. This includes the -1 set when no
                // code was passed, so an unknown or missing stored code shows the first class.
                this.FenBuComboBox.SelectedIndex = Math.Max(index, 0);
            }
        }

        /// <summary>
        /// 提交
        /// </summary>
        private void Submit()
        {
            // Fields are checked in on-screen order. The first empty one gets a message and focus,
            // and nothing is written to the cell until every check passes.
            string code = this.CodeComboBox.Text;
            // Texts are used as typed. Only null or empty is rejected below, so a value made of
            // spaces passes and is written as is.
            string leiBie = this.LeiBieTextBox.Text;
            string bianMa = this.BianMaTextBox.Text;
            string xuHao = this.XuHaoTextBox.Text;
            // The as cast gives null when nothing is selected, which happens only when the class
            // list was null or empty.
            var fenbu = this.FenBuComboBox.SelectedItem as SyroRex.Models.ComboBoxItem<InfoNum>;
            if (string.IsNullOrEmpty(code))
            {
                // After each message the method returns with the dialog still open, so the user
                // can fix the field and submit again.
                SyroRex.WinForm.Dialogs.MessageBoxDialog.Show("请填写工程类别代码", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
                this.CodeComboBox.Focus();
                return;
            }
            if (string.IsNullOrEmpty(leiBie))
            {
                SyroRex.WinForm.Dialogs.MessageBoxDialog.Show("请填写类别", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
                this.LeiBieTextBox.Focus();
                return;
            }
            if (fenbu == null)
            {
                SyroRex.WinForm.Dialogs.MessageBoxDialog.Show("请选择分部", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
                this.FenBuComboBox.Focus();
                return;
            }
            if (string.IsNullOrEmpty(bianMa))
            {
                SyroRex.WinForm.Dialogs.MessageBoxDialog.Show("请填写编码", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
                this.BianMaTextBox.Focus();
                return;
            }
            if (string.IsNullOrEmpty(xuHao))
            {
                SyroRex.WinForm.Dialogs.MessageBoxDialog.Show("请填写序号", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
                this.XuHaoTextBox.Focus();
                return;
            }

            // The division is stored and printed by its Code, not by the Code+Name text shown in
            // the list.
            string fenbuCode = fenbu.Tag.Code;
            // All five variables are written on each submit, before the cell text.
            // ShiWithWord1NumberDialog also reads and writes these keys.
            NortaNia.CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_code", code);
            NortaNia.CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_leibie", leiBie);
            NortaNia.CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_fenbu", fenbuCode);
            NortaNia.CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_bianma", bianMa);
            NortaNia.CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_xuhao", xuHao);
            // Parts are joined with '-' and not escaped. For example code "A", leiBie "B", fenbu
            // "03", bianMa "12", xuHao "5" gives "A-B-03-12-5".
            string content = $"{code}-{leiBie}-{fenbuCode}-{bianMa}-{xuHao}";
            // Replaces whatever text the cell at _position held before.
            NortaNia.CellUtils.SetCellString(this._cell, this._position, content);
            // This dialog has no unit project, so the callback always receives an empty second
            // argument.
            _yunNanMaterialInfoAction?.Invoke(code ?? "", "");
            // SaveEdit runs after the callback, once every variable and the cell text are written.
            this._cell.SaveEdit();
            this.Close();
        }

        /// <summary>
        /// Restores the last stored parts. Only the sequence and the code have fallbacks, taken
        /// from the constructor. LeiBie and bianMa stay empty until the user fills them in.
        /// </summary>
        private void JianNumberDialog_Shown(object sender, EventArgs e)
        {
            // Any of these may be null or empty, for example on the first use of the cell. Fields
            // without a fallback then start empty.
            string code = NortaNia.CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_code");
            string leiBie = NortaNia.CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_leibie");
            string bianMa = NortaNia.CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_bianma");
            string xuHao = NortaNia.CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_xuhao");
            string fenbu = NortaNia.CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_fenbu");
            if (string.IsNullOrEmpty(xuHao))
            {
                xuHao = this._defaultXuhao;
            }
            if (string.IsNullOrEmpty(code))
            {
                // The constructor code also applies when the stored variable holds an empty
                // string, not only when it is missing.
                code = this._code;
            }
            this.CodeComboBox.Text = code;
            this.LeiBieTextBox.Text = leiBie;
            this.BianMaTextBox.Text = bianMa;
            this.XuHaoTextBox.Text = xuHao;
            // BindFenBu runs last, so the stored division code is matched against a freshly
            // rebuilt list.
            this.BindFenBu(fenbu);
        }

        /// <summary>
        /// Enter runs the same validation and write as the OK button.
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
            // InitializeComponent never assigns components, so it stays null and only the base
            // disposal runs.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.button2 = new System.Windows.Forms.Button();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.FenBuComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.LeiBieTextBox = new System.Windows.Forms.TextBox();
            this.CodeComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.BianMaTextBox = new System.Windows.Forms.TextBox();
            this.XuHaoTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(381, 65);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 29;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new System.Drawing.Point(300, 65);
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
            this.FenBuComboBox.Location = new System.Drawing.Point(215, 27);
            this.FenBuComboBox.Name = "FenBuComboBox";
            this.FenBuComboBox.Size = new System.Drawing.Size(100, 20);
            this.FenBuComboBox.TabIndex = 24;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(246, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 19;
            this.label3.Text = "分部";
            // 
            // LeiBieTextBox
            // 
            this.LeiBieTextBox.Location = new System.Drawing.Point(128, 26);
            this.LeiBieTextBox.Name = "LeiBieTextBox";
            this.LeiBieTextBox.Size = new System.Drawing.Size(70, 21);
            this.LeiBieTextBox.TabIndex = 45;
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
            this.label1.Location = new System.Drawing.Point(146, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 42;
            this.label1.Text = "类别";
            // 
            // BianMaTextBox
            // 
            this.BianMaTextBox.Location = new System.Drawing.Point(327, 26);
            this.BianMaTextBox.Name = "BianMaTextBox";
            this.BianMaTextBox.Size = new System.Drawing.Size(70, 21);
            this.BianMaTextBox.TabIndex = 41;
            // 
            // XuHaoTextBox
            // 
            this.XuHaoTextBox.Location = new System.Drawing.Point(410, 25);
            this.XuHaoTextBox.Name = "XuHaoTextBox";
            this.XuHaoTextBox.Size = new System.Drawing.Size(50, 21);
            this.XuHaoTextBox.TabIndex = 40;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(419, 9);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 12);
            this.label6.TabIndex = 39;
            this.label6.Text = "序号";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(346, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 38;
            this.label5.Text = "编码";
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
            // Shi2NumberDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(478, 101);
            this.Controls.Add(this.LeiBieTextBox);
            this.Controls.Add(this.CodeComboBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.BianMaTextBox);
            this.Controls.Add(this.XuHaoTextBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.SubmitButton);
            this.Controls.Add(this.FenBuComboBox);
            this.Controls.Add(this.label3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Shi2NumberDialog";
            this.ShowIcon = false;
            this.Text = "选择编号";
            this.Shown += new System.EventHandler(this.JianNumberDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
