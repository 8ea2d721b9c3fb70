/*
 * Restores the parts of a six-part number, plus a word, from string variables stored in the cell
 * when the dialog is shown. The user edits them, and Submit writes them back along with the joined
 * number. The Shown handler fills the fields, using constructor fallbacks where needed, then calls
 * BindProject and BindFenBu. BindProject gathers project candidates from the current cell text,
 * the stored project variable and the constructor's project lines. BindFenBu rebuilds the division
 * list. Submit is reached from the OK button or Enter; it checks seven fields in on-screen order,
 * writes seven variables and the cell text, calls the optional callback, saves the edit and
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NortaNia;
using SyroRex;
using SyroRex.Extensions;
using SyroRex.Models;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using WelvoZo.Utils;

namespace WelvoZo.Forms.NumberSelectors.YunNanFangJian
{
    /// <summary>
    /// Variant with a unit project and a word field. It shares the "infonum_yn_fj_shi_" variable
    /// keys with Shi2NumberDialog and adds "_project" and "_word".
    /// </summary>
    public class ShiWithWord1NumberDialog : SyroRex.WinForm.Dialogs.DialogBase
    {
        /// <summary>
        /// Holds the stored variables and the target text. Submit writes to it and then calls
        /// SaveEdit.
        /// </summary>
        private AxCELL50LibU.AxCell _cell;
        private NortaNia.Models.CellPosition _position;
        private string _defaultXuhao;
        /// <summary>
        /// The same string as the word label's caption. The Shown handler uses it when no word is
        /// stored.
        /// </summary>
        private string _defaultWord;
        private string _code;
        /// <summary>
        /// A newline-separated project list, possibly null. BindProject splits it into candidates
        /// placed after the ones taken from the cell.
        /// </summary>
        private string _project;
        /// <summary>
        /// May be null. Submit calls it with the code and the project after all writes and before
        /// SaveEdit.
        /// </summary>
        private SyroRex.Delegates.XAction<string, string> _yunNanMaterialInfoAction;

        /// <summary>
        /// The Cancel button has no click handler and only sets DialogResult.Cancel, so it writes
        /// nothing.
        /// </summary>
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button SubmitButton;
        private System.Windows.Forms.ComboBox FenBuComboBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox LeiBieTextBox;
        /// <summary>
        /// Left in the default editable style, so the user may type a project that is not in the
        /// candidate list. Submit reads its Text.
        /// </summary>
        private System.Windows.Forms.ComboBox ProjectComboBox;
        private System.Windows.Forms.ComboBox CodeComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox BianMaTextBox;
        private System.Windows.Forms.TextBox XuHaoTextBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox WordTextBox;
        /// <summary>
        /// The constructor replaces its designer caption with the word argument.
        /// </summary>
        private System.Windows.Forms.Label WordLabel;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// word sets the word label's caption. It is also the default word text when the cell has
        /// no stored word.
        /// </summary>
        public ShiWithWord1NumberDialog(string word, AxCELL50LibU.AxCell cell, NortaNia.Models.CellPosition position, string xuhao, string yunNanCode, string yunNanProject, SyroRex.Delegates.XAction<string, string> action = null)
        {
            // Must run before WordLabel.Text is set, because the label object is created here.
            this.InitializeComponent();
            this.WordLabel.Text = word;
            this._defaultWord = word;
            this._defaultXuhao = xuhao;
            this._cell = cell;
            this._position = position;
            this._code = yunNanCode;
            this._project = yunNanProject;
            this._yunNanMaterialInfoAction = action;

        }
        private void BindProject()
        {
            // The first candidate is always selected. A project read back from the cell text
            // therefore wins over the stored variable and over the constructor list.
            const int selectedIndex = 0;
            // Cleared first so a repeated call does not stack old candidates.
            this.ProjectComboBox.Items.Clear();

            // This reads the code variable stored in the cell, not the text in CodeComboBox. A
            // default code passed to the constructor does not take part in parsing.
            var code = CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_code");
            // The current cell text. An earlier submit in this dialog wrote it as
            // code-project-leiBie-fenbu-bianMa-xuHao.
            string numberContent = CellUtils.GetCellString(this._cell, this._position);
            if (!string.IsNullOrEmpty(code))
            {
                // Replace removes every occurrence of the code followed by '-', not only the
                // leading one. Text written by Shi2NumberDialog, such as "A-B-03-12-5", becomes
                // "B-03-12-5". Its class part "B" is then offered as a project.
                numberContent = numberContent.Replace(code + "-", string.Empty);
            }
            // Takes the segment after "code-" up to the next '-'. For example, code "A" and cell
            // text "A-P1-B-03-12-5" gives "P1".
            var codeByCell = string.IsNullOrEmpty(numberContent) || string.IsNullOrEmpty(code) || numberContent.IndexOf("-") < 0 ? null : numberContent.Substring(0, numberContent.IndexOf("-"));

            // The project stored by the last submit in this dialog. It comes second in the
            // candidate list.
            var project = CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_project");


            // Candidates are added in this order: cell text, stored variable, then constructor
            // lines. The first one ends up selected.
            List<string> items = new List<string>();
            if (!string.IsNullOrEmpty(codeByCell))
            {
                items.Add(codeByCell);
            }
            if (!string.IsNullOrEmpty(project))
            {
                items.Add(project);
            }
            // _project holds one project per line. The split is on CR and LF characters,
            // whitespace-only lines are dropped, and kept lines are not trimmed. For example
            // "P1\r\nP2" gives "P1" and "P2".
            List<string> projects = this._project == null ? null : SyroRex.Extensions.ListExtensions.XFindAll<string>(this._project.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries), text => !string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(text.Trim()));
            // projects is null when _project is null, and this check then adds nothing.
            if (projects?.Count > 0)
            {
                items.AddRange(projects);
            }
            // Collapses duplicates, so a project that is both parsed from the cell and stored
            // appears once.
            items = SyroRex.Extensions.ListExtensions.XDistinct<string>(items);
            foreach (var item in items)
            {
                this.ProjectComboBox.Items.Add(item);
            }
            // With no candidates nothing is selected, and the user must type a project before
            // Submit accepts.
            if (this.ProjectComboBox.Items.Count > 0)
            {
                this.ProjectComboBox.SelectedIndex = selectedIndex;
            }
        }
        /// <summary>
        /// 绑定分部
        /// </summary>
        private void BindFenBu(string selectedCode = null)
        {
            var items = this.FenBuComboBox.Items;
            // Cleared first so repeated calls do not add the classes twice.
            items.Clear();
            List<InfoNum> hierarchies = InfoNum.GetYunNanFangJianClass();
            if ((hierarchies != null) && (hierarchies.Count > 0))
            {
                foreach (var item in hierarchies)
                {
                    // Shown as Code followed directly by Name. Only Tag.Code is stored and
                    // printed.
                    this.FenBuComboBox.Items.Add(new SyroRex.Models.ComboBoxItem<InfoNum>(item, item.Code + item.Name));
                }

                int index;
                if (!string.IsNullOrEmpty(selectedCode))
                {
                    // Uses an exact, case-sensitive match of the stored division code against each
                    // entry's Tag.Code.
                    index = SyroRex.Utils.ComboBoxUtils.GetIndex<SyroRex.Models.ComboBoxItem<InfoNum>>(this.FenBuComboBox, x => x.Tag.Code == selectedCode);
                }
                else
                {
                    index = -1;
                }
                // A negative index, including the -1 used when no code is given, falls back to the
                // first class.
                this.FenBuComboBox.SelectedIndex = Math.Max(index, 0);
            }
        }

        /// <summary>
        /// 提交
        /// </summary>
        private void Submit()
        {
            // Checks run in on-screen order, and the first empty field gets the message and focus.
            // The word is required here even though it is stored only as a variable.
            string code = this.CodeComboBox.Text;
            // Read from the editable combo's text, so a typed project that is not in the list is
            // accepted as is.
            string project = this.ProjectComboBox.Text;
            string leiBie = this.LeiBieTextBox.Text;
            // Null only when BindFenBu found no classes and so selected nothing.
            var fenbu = this.FenBuComboBox.SelectedItem as SyroRex.Models.ComboBoxItem<InfoNum>;
            string word = this.WordTextBox.Text;
            string bianMa = this.BianMaTextBox.Text;
            string xuHao = this.XuHaoTextBox.Text;
            // Only null or empty is rejected in these checks, so values made of spaces pass and
            // are written unchanged.
            if (string.IsNullOrEmpty(code))
            {
                SyroRex.WinForm.Dialogs.MessageBoxDialog.Show("请填写工程类别代码", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
                this.CodeComboBox.Focus();
                return;
            }
            if (string.IsNullOrEmpty(project))
            {
                SyroRex.WinForm.Dialogs.MessageBoxDialog.Show("请填写单位工程", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
                this.ProjectComboBox.Focus();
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
            if (string.IsNullOrEmpty(word))
            {
                SyroRex.WinForm.Dialogs.MessageBoxDialog.Show("请填写文字", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
                this.WordTextBox.Focus();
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

            string fenbuCode = fenbu.Tag.Code;
            // Shi2NumberDialog reads the code, leibie, fenbu, bianma and xuhao keys, so a submit
            // here changes what that dialog prefills.
            CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_code", code);
            // Storing the project lets BindProject offer it again the next time the dialog opens.
            CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_project", project);
            CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_leibie", leiBie);
            CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_fenbu", fenbuCode);
            // The word is kept only as a variable, and the Shown handler restores it from here.
            CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_word", word);
            CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_bianma", bianMa);
            CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_xuhao", xuHao);
            // The word is not part of the cell text. For example code "A", project "P1", leiBie
            // "B", fenbu "03", bianMa "12", xuHao "5" gives "A-P1-B-03-12-5".
            string content = $"{code}-{project}-{leiBie}-{fenbuCode}-{bianMa}-{xuHao}";
            // Replaces the cell's previous text. BindProject parses this text for the project the
            // next time the dialog is shown.
            CellUtils.SetCellString(this._cell, this._position, content);
            // The caller receives both the chosen code and the chosen unit project.
            _yunNanMaterialInfoAction?.Invoke(code ?? "", project ?? "");
            // SaveEdit runs after the callback, once every variable and the cell text are written.
            this._cell.SaveEdit();
            this.Close();
        }

        /// <summary>
        /// Restores the stored parts. The sequence, word and code fall back to the constructor
        /// values. The project comes only from BindProject's candidates.
        /// </summary>
        private void JianNumberDialog_Shown(object sender, EventArgs e)
        {
            // The project variable is not read here. BindProject reads it along with the other
            // sources.
            string code = NortaNia.CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_code");
            string leiBie = NortaNia.CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_leibie");
            string fenbu = NortaNia.CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_fenbu");
            string word = NortaNia.CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_word");
            string bianMa = NortaNia.CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_bianma");
            string xuHao = NortaNia.CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_xuhao");
            if (string.IsNullOrEmpty(xuHao))
            {
                xuHao = this._defaultXuhao;
            }
            // A missing word falls back to the constructor word, which is also the label caption.
            if (string.IsNullOrEmpty(word))
            {
                word = this._defaultWord;
            }
            if (string.IsNullOrEmpty(code))
            {
                code = this._code;
            }
            this.CodeComboBox.Text = code;
            // BindProject parses the cell itself, so setting CodeComboBox.Text before it does not
            // change the candidates.
            this.BindProject();
            this.LeiBieTextBox.Text = leiBie;
            // BindFenBu rebuilds the division list and selects the stored code, or the first class
            // when none matches.
            this.BindFenBu(fenbu);
            this.WordTextBox.Text = word;
            this.BianMaTextBox.Text = bianMa;
            this.XuHaoTextBox.Text = xuHao;
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            this.Submit();
        }

        /// <summary>
        /// Enter submits exactly as the OK button does.
        /// </summary>
        protected override void EnterHandler()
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
            this.ProjectComboBox = new System.Windows.Forms.ComboBox();
            this.CodeComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.BianMaTextBox = new System.Windows.Forms.TextBox();
            this.XuHaoTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.WordTextBox = new System.Windows.Forms.TextBox();
            this.WordLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(586, 66);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 29;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new System.Drawing.Point(505, 66);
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
            this.BianMaTextBox.Location = new System.Drawing.Point(531, 27);
            this.BianMaTextBox.Name = "BianMaTextBox";
            this.BianMaTextBox.Size = new System.Drawing.Size(70, 21);
            this.BianMaTextBox.TabIndex = 41;
            // 
            // XuHaoTextBox
            // 
            this.XuHaoTextBox.Location = new System.Drawing.Point(614, 26);
            this.XuHaoTextBox.Name = "XuHaoTextBox";
            this.XuHaoTextBox.Size = new System.Drawing.Size(50, 21);
            this.XuHaoTextBox.TabIndex = 40;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(623, 10);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 12);
            this.label6.TabIndex = 39;
            this.label6.Text = "序号";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(550, 10);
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
            // WordTextBox
            // 
            this.WordTextBox.Location = new System.Drawing.Point(450, 27);
            this.WordTextBox.Name = "WordTextBox";
            this.WordTextBox.Size = new System.Drawing.Size(70, 21);
            this.WordTextBox.TabIndex = 47;
            // 
            // WordLabel
            // 
            this.WordLabel.AutoSize = true;
            this.WordLabel.Location = new System.Drawing.Point(472, 10);
            this.WordLabel.Name = "WordLabel";
            this.WordLabel.Size = new System.Drawing.Size(17, 12);
            this.WordLabel.TabIndex = 46;
            this.WordLabel.Text = "字";
            // 
            // ShiWithWord1NumberDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(676, 101);
            this.Controls.Add(this.WordTextBox);
            this.Controls.Add(this.WordLabel);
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
            this.Name = "ShiWithWord1NumberDialog";
            this.ShowIcon = false;
            this.Text = "选择编号";
            this.Shown += new System.EventHandler(this.JianNumberDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
