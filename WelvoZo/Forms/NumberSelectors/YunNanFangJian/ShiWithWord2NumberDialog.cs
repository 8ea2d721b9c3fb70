/*
 * Edits one cell of a grid control as a five-part code. When the form is shown, it reads six named
 * string variables stored on the cell control. For the sequence number, word and category code it
 * falls back to the constructor values when they are empty, then fills the inputs and loads the
 * division list from InfoNum. Submit runs from the OK button or the Enter hook: it requires all
 * six inputs, writes them back to the same variables, writes the dash-joined code into the cell at
 * _position, passes the category code to the optional callback, saves the edit and closes. The
 * Cancel button closes through its DialogResult without writing anything.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using NortaNia;
using NortaNia.Models;
using SyroRex;
using SyroRex.Logging;
using SyroRex.Models;
using WelvoZo.Utils;
using System.Linq;
using static SyroRex.Utils.ComboBoxUtils;
using SyroRex.Delegates;

namespace WelvoZo.Forms.NumberSelectors.YunNanFangJian
{
    /// <summary>
    /// 户内（单位工程）分部分项编码选择器
    /// 浙江 -> 云南
    /// 浙江杂质项为A类，这个窗口只取代对应单元格内的东西。
    /// </summary>
    public class ShiWithWord2NumberDialog : DialogBase
    {
        /// <summary>
        /// Both are kept for the dialog's lifetime: Shown reads stored variables from _cell, and
        /// Submit writes variables and text back through _cell at _position.
        /// </summary>
        private AxCELL50LibU.AxCell _cell;
        private CellPosition _position;
        /// <summary>
        /// 默认序号
        /// </summary>
        private string _defaultXuhao;
        /// <summary>
        /// 默认文字
        /// </summary>
        private string _defaultWord;
        /// <summary>
        /// 默认工程类别代码
        /// </summary>
        private string _code;
        /// <summary>
        /// 设置外部材料名称的文本
        /// </summary>
        private XAction<string, string> _yunNanMaterialInfoAction;

        private Button button2;
        private Button SubmitButton;
        private ComboBox FenBuComboBox;
        private Label label3;
        private TextBox LeiBieTextBox;
        private ComboBox CodeComboBox;
        private Label label1;
        private TextBox BianMaTextBox;
        private TextBox XuHaoTextBox;
        private Label label6;
        private Label label5;
        private Label label2;
        private TextBox WordTextBox;
        private Label WordLabel;

        /// <summary>
        /// 必须要求默认值
        /// 原因：但凡其中有一个为空，则无法检索。
        /// 因此，宁可认为他们是一定有值的
        /// </summary>
        /// <param name="word"></param>
        /// <param name="cell"></param>
        /// <param name="position"></param>
        /// <param name="xuhao"></param>
        /// <param name="yunNanCode"></param>
        /// <param name="action"></param>
        public ShiWithWord2NumberDialog(string word, AxCELL50LibU.AxCell cell, CellPosition position, string xuhao, string yunNanCode,
            XAction<string, string> action = null)
        {
            // InitializeComponent must run first because WordLabel is assigned just below; the
            // inputs themselves are filled later in the Shown handler, not here.
            InitializeComponent();
            // The caption over WordTextBox becomes the word passed in, replacing the designer
            // text.
            WordLabel.Text = word;
            _defaultWord = word;
            _defaultXuhao = xuhao;
            _cell = cell;
            _position = position;
            _code = yunNanCode;
            _yunNanMaterialInfoAction = action;
        }

        /// <summary>
        /// BindFenBu
        /// </summary>
        /// <param name="selectedCode"></param>
        private void BindFenBu(string selectedCode = null)
        {
            // Clearing first lets the list be rebuilt without duplicate entries; if InfoNum
            // returns null or an empty list the box stays empty, and Submit later asks for a
            // division.
            FenBuComboBox.Items.Clear();
            var shiClasses = InfoNum.GetYunNanFangJianClass();
            if (shiClasses?.Count > 0)
            {
                foreach (InfoNum constraction in shiClasses)
                {
                    // Each item keeps the InfoNum as its Tag and shows code followed by name, so
                    // code "01" with name "X" displays as "01X".
                    FenBuComboBox.Items.Add(new ComboBoxItem<InfoNum>(constraction, constraction.Code + constraction.Name));
                }

                // With no stored code the index is -1, and Math.Max turns that or any other
                // negative result into 0, so the first division is selected whenever the stored
                // code is missing or not matched.
                int index = !string.IsNullOrEmpty(selectedCode) ? GetIndex<ComboBoxItem<InfoNum>>(FenBuComboBox, m => m.Tag.Code == selectedCode) : -1;
                FenBuComboBox.SelectedIndex = Math.Max(index, 0);
            }
        }

        /// <summary>
        /// 提交信息
        /// </summary>
        private void Submit()
        {
            string gongchengleibiedaima = CodeComboBox.Text;
            string leibie = LeiBieTextBox.Text;
            var fenbuSelectedItem = FenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            string word = WordTextBox.Text;
            string bianma = BianMaTextBox.Text;
            string xuhao = XuHaoTextBox.Text;

            // Checks run in on-screen order and stop at the first empty field, which gets focus;
            // returning leaves the dialog open with nothing written.
            if (string.IsNullOrEmpty(gongchengleibiedaima))
            {
                MessageBoxDialog.Show("请填写工程类别代码", "提示", MessageBoxButtons.OK);
                CodeComboBox.Focus();
                return;
            }
            if (string.IsNullOrEmpty(leibie))
            {
                MessageBoxDialog.Show("请填写类别", "提示", MessageBoxButtons.OK);
                LeiBieTextBox.Focus();
                return;
            }
            if (null == fenbuSelectedItem)
            {
                MessageBoxDialog.Show("请选择分部", "提示", MessageBoxButtons.OK);
                FenBuComboBox.Focus();
                return;
            }
            if (string.IsNullOrEmpty(word))
            {
                MessageBoxDialog.Show("请填写文字", "提示", MessageBoxButtons.OK);
                WordTextBox.Focus();
                return;
            }
            if (string.IsNullOrEmpty(bianma))
            {
                MessageBoxDialog.Show("请填写编码", "提示", MessageBoxButtons.OK);
                BianMaTextBox.Focus();
                return;
            }
            if (string.IsNullOrEmpty(xuhao))
            {
                MessageBoxDialog.Show("请填写序号", "提示", MessageBoxButtons.OK);
                XuHaoTextBox.Focus();
                return;
            }

            // Only the division's Code is stored and placed in the cell; its display name is not
            // kept.
            var fenbu = fenbuSelectedItem.Tag.Code;

            // 分项内容保存。
            CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_code", gongchengleibiedaima);
            // These are the same keys Shown reads, so reopening the dialog on this cell restores
            // what was submitted here.
            CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_leibie", leibie);
            CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_fenbu", fenbu);
            CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_word", word);
            CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_bianma", bianma);
            CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_xuhao", xuhao);

            // Parts are joined with dashes in a fixed order, e.g. code "A1", category "2",
            // division "01", bianma "05" and number "3" give "A1-2-01-05-3"; the word is saved as
            // a variable but not in the cell text.
            string value = $"{gongchengleibiedaima}-{leibie}-{fenbu}-{bianma}-{xuhao}";
            CellUtils.SetCellString(_cell, _position, value);

            // 引用外部材料名称并记录
            this._yunNanMaterialInfoAction?.Invoke(gongchengleibiedaima ?? "", "");
            // The callback has just received the category code as its first argument and an empty
            // second argument; the edit is saved only after variables and cell text are written.
            _cell.SaveEdit();
            Close();
        }

        /// <summary>
        /// 分项工程对话框Shown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void JianNumberDialog_Shown(object sender, EventArgs e)
        {
            string gongchengleibiedaima = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_code");
            string leibie = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_leibie");
            string fenbu = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_fenbu");
            string word = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_word");
            string bianma = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_bianma");
            string xuhao = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_xuhao");

            // Only these three have fallbacks; leibie and bianma stay empty if nothing was stored,
            // and an empty division makes BindFenBu select the first entry.
            if (string.IsNullOrEmpty(xuhao)) xuhao = _defaultXuhao;
            if (string.IsNullOrEmpty(word)) word = _defaultWord;
            if (string.IsNullOrEmpty(gongchengleibiedaima)) gongchengleibiedaima = _code;

            CodeComboBox.Text = gongchengleibiedaima;
            LeiBieTextBox.Text = leibie;
            BindFenBu(fenbu);
            WordTextBox.Text = word;
            BianMaTextBox.Text = bianma;
            XuHaoTextBox.Text = xuhao;
        }

        /// <summary>
        /// 提交按钮被点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SubmitButton_Click(object sender, EventArgs e)
        {
            Submit();
        }

        /// <summary>
        /// Overrides the base hook so it takes the same validation and save path as the OK button.
        /// </summary>
        protected override void EnterHandler()
        {
            Submit();
        }

        #region 组件初始化
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components = null;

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
            this.LeiBieTextBox = new System.Windows.Forms.TextBox();
            this.CodeComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.BianMaTextBox = new System.Windows.Forms.TextBox();
            this.XuHaoTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.WordTextBox = new System.Windows.Forms.TextBox();
            this.WordLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(468, 66);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 29;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new System.Drawing.Point(387, 66);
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
            this.FenBuComboBox.Location = new System.Drawing.Point(218, 28);
            this.FenBuComboBox.Name = "FenBuComboBox";
            this.FenBuComboBox.Size = new System.Drawing.Size(100, 20);
            this.FenBuComboBox.TabIndex = 24;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(249, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 19;
            this.label3.Text = "分部";
            // 
            // LeiBieTextBox
            // 
            this.LeiBieTextBox.Location = new System.Drawing.Point(133, 27);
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
            this.label1.Location = new System.Drawing.Point(151, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 42;
            this.label1.Text = "类别";
            // 
            // BianMaTextBox
            // 
            this.BianMaTextBox.Location = new System.Drawing.Point(411, 27);
            this.BianMaTextBox.Name = "BianMaTextBox";
            this.BianMaTextBox.Size = new System.Drawing.Size(70, 21);
            this.BianMaTextBox.TabIndex = 41;
            // 
            // XuHaoTextBox
            // 
            this.XuHaoTextBox.Location = new System.Drawing.Point(494, 26);
            this.XuHaoTextBox.Name = "XuHaoTextBox";
            this.XuHaoTextBox.Size = new System.Drawing.Size(50, 21);
            this.XuHaoTextBox.TabIndex = 40;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(503, 10);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 12);
            this.label6.TabIndex = 39;
            this.label6.Text = "序号";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(430, 10);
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
            // WordTextBox
            // 
            this.WordTextBox.Location = new System.Drawing.Point(330, 27);
            this.WordTextBox.Name = "WordTextBox";
            this.WordTextBox.Size = new System.Drawing.Size(70, 21);
            this.WordTextBox.TabIndex = 47;
            // 
            // WordLabel
            // 
            this.WordLabel.AutoSize = true;
            this.WordLabel.Location = new System.Drawing.Point(352, 10);
            this.WordLabel.Name = "WordLabel";
            this.WordLabel.Size = new System.Drawing.Size(17, 12);
            this.WordLabel.TabIndex = 46;
            this.WordLabel.Text = "字";
            // 
            // ShiWithWord2NumberDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(563, 101);
            this.Controls.Add(this.WordTextBox);
            this.Controls.Add(this.WordLabel);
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
            this.Name = "ShiWithWord2NumberDialog";
            this.ShowIcon = false;
            this.Text = "选择编号";
            this.Shown += new System.EventHandler(this.JianNumberDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion
    }
}
