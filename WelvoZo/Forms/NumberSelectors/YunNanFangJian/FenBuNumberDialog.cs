/*
 * A dialog that builds a five-part, dash-joined number and writes it into one cell of a
 * spreadsheet control. When the dialog is shown, the parts saved in the control's string variables
 * are read back, constructor defaults fill any gaps, and the controls are populated. BindProject
 * also recovers a project name by parsing the cell's current text. Submit checks every field,
 * saves the parts to the variables, and writes the joined text to the cell. It then calls the
 * optional callback, commits the edit and closes the dialog.
 */
using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Models;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using WelvoZo.Utils;
using System;
using System.Windows.Forms;

namespace WelvoZo.Forms.NumberSelectors.YunNanFangJian
{
    /// <summary>
    /// Builds a document number of the form code-project-category-subdivision-serial and writes it
    /// into one cell. The parts are kept in spreadsheet variables so the dialog can refill itself
    /// next time.
    /// </summary>
    public class FenBuNumberDialog : DialogBase
    {
        /// <summary>
        /// The spreadsheet control that holds both the variables and the target cell; _position
        /// picks the cell that is read in BindProject and written in Submit.
        /// </summary>
        private AxCell _cell;
        private CellPosition _position;
        private string _defaultXuhao;
        /// <summary>
        /// Stays null unless the table number had at least two characters. It is used in the Shown
        /// handler only when no sub-division is stored.
        /// </summary>
        private string _defaultFenBu;
        /// <summary>
        /// The serial code used when none is stored.
        /// </summary>
        private const string BIANMA_VAL = "01";
        /// <summary>
        /// Used as the code only when the variable is empty. _project holds newline-separated
        /// project candidates, which are listed after the parsed and stored ones.
        /// </summary>
        private string _code;
        private string _project;
        /// <summary>
        /// May be null. It receives the code and project after the cell text is set and before
        /// SaveEdit.
        /// </summary>
        private XAction<string, string> _yunNanMaterialInfoAction;

        private Button button2;
        private Button SubmitButton;
        private ComboBox FenBuComboBox;
        private Label label3;
        private TextBox LeiBieTextBox;
        private Label label1;
        private ComboBox ProjectComboBox;
        private Label label7;
        private TextBox BianMaTextBox;
        private Label label2;
        private ComboBox CodeComboBox;
        private Label label4;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The constructor only keeps its inputs. Nothing is read from the cell until the Shown
        /// handler runs.
        /// </summary>
        public FenBuNumberDialog(
            AxCell cell, CellPosition position, 
            string tableNumber, string xuhao, string yunNanCode,string yunNanProject, XAction<string, string> action = null)
        {
            this.InitializeComponent();
            if (!string.IsNullOrEmpty(tableNumber) && tableNumber.Length >= 2)
            {
                // Only the first two characters of the table number are used as the default
                // sub-division, e.g. "0312" gives "03". Shorter or empty input leaves no default.
                this._defaultFenBu = tableNumber.Substring(0, 2);
            }
            this._defaultXuhao = xuhao;
            this._cell = cell;
            this._position = position;
            _code = yunNanCode;
            _project = yunNanProject;
            _yunNanMaterialInfoAction = action;
        }

        /// <summary>
        /// Rebuilds the project list from scratch, so calling it again leaves no stale entries. It
        /// reads the stored code variable, not CodeComboBox, so a code supplied only through the
        /// constructor never lets p1 be parsed.
        /// </summary>
        private void BindProject()
        {
            int index = 0;
            ProjectComboBox.Items.Clear();

            var code = CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_code");
            var projectVal = CellUtils.GetCellString(this._cell, this._position);

            if (!string.IsNullOrEmpty(code))
            {
                // This strips the stored code and its dash from the cell text. For a code "A" and
                // cell "A-B-C-03-01", the text left is "B-C-03-01".
                projectVal = projectVal.Replace(code + "-", string.Empty);
            }
         
            var dashIndex = !string.IsNullOrEmpty(projectVal) ? projectVal.IndexOf("-") : -1;
            // The project is the text before the next dash, so "B" in the example. Nothing is
            // taken unless a stored code exists and a dash remains. A project that itself contains
            // "-" comes back cut short.
            var p1 = (!string.IsNullOrEmpty(projectVal) && !string.IsNullOrEmpty(code) && dashIndex >= 0)
                ? projectVal.Substring(0, dashIndex)
                : null;
            // The project saved by the last successful Submit.
            var p2 = CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_project");
          
            var tmp = new System.Collections.Generic.List<string>();
            if (!string.IsNullOrEmpty(p1)) tmp.Add(p1);
            if (!string.IsNullOrEmpty(p2)) tmp.Add(p2);

            // Splitting on CR and LF separately turns "\r\n" into an empty entry, which
            // RemoveEmptyEntries drops. Lines that are only whitespace are filtered out too.
            var p3 = _project?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries)
                .XFindAll(text => !string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(text.Trim()));
            if (p3?.Count > 0) 
            {
                tmp.AddRange(p3);
            }
            // Order gives priority: the project parsed from the cell, then the stored project,
            // then the supplied list. Duplicates are removed, and index 0 selects the first.
            tmp = tmp.XDistinct();

            foreach (var val in tmp)
            {
                this.ProjectComboBox.Items.Add(val);
            }
            // When all three sources are empty, nothing is selected and the text stays empty, so
            // Submit stops at the project check unless the user types one.
            if (this.ProjectComboBox.Items.Count > 0)
            {
                this.ProjectComboBox.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Fills the sub-division list from InfoNum.GetYunNanFangJianClass. Each item shows Code
        /// followed by Name and carries the InfoNum as its tag. A null or empty list leaves the box
        /// empty with no selection, so Submit stops at the sub-division check.
        /// </summary>
        private void BindFenBu(string selectedCode=null)
        {
            this.FenBuComboBox.Items.Clear();
            var list = InfoNum.GetYunNanFangJianClass();
            if (list?.Count > 0)
            {
                foreach (var num in list)
                {
                    this.FenBuComboBox.Items.Add(new ComboBoxItem<InfoNum>(num, num.Code + num.Name));
                }

                // The match is on the tag's Code, not the shown text. For example, "03" selects
                // the item whose Code is "03".
                var selectedIndex = !string.IsNullOrEmpty(selectedCode)
                      ? ComboBoxUtils.GetIndex<ComboBoxItem<InfoNum>>(
                            this.FenBuComboBox,
                            m => m.Tag.Code == selectedCode)
                      : -1;
                // With no matching or given code, the first sub-division is selected.
                this.FenBuComboBox.SelectedIndex = Math.Max(selectedIndex, 0);
            }
        }

        /// <summary>
        /// Reads all five inputs and validates them. On success it saves the variables, writes the
        /// cell, calls the callback, saves and closes. Any failure returns with the dialog still
        /// open and nothing written.
        /// </summary>
        private void Submit()
        {
            // Code and project come from Text, so typed values that are not in the lists are
            // accepted.
            string selectedCode = this.CodeComboBox.Text;
            string selectedProject = this.ProjectComboBox.Text;
            string leibie = this.LeiBieTextBox.Text;
            ComboBoxItem<InfoNum> selectedFenBuItem = this.FenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            string bianma = this.BianMaTextBox.Text;

            // Fields are checked left to right, and the first empty one gets focus. Only empty
            // text is rejected; whitespace passes.
            if (string.IsNullOrEmpty(selectedCode))
            {
                MessageBoxDialog.Show("请填写工程类别代码", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.CodeComboBox.Focus();
                return;
            }
            else if (string.IsNullOrEmpty(selectedProject))
            {
                MessageBoxDialog.Show("请填写单位工程", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.ProjectComboBox.Focus();
                return;
            }
            else if (string.IsNullOrEmpty(leibie))
            {
                MessageBoxDialog.Show("请填写类别", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.LeiBieTextBox.Focus();
                return;
            }
            else if (null == selectedFenBuItem)
            {
                MessageBoxDialog.Show("请选择分部", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.FenBuComboBox.Focus();
                return;
            }
            else if (string.IsNullOrEmpty(bianma))
            {
                MessageBoxDialog.Show("请填写编码", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.BianMaTextBox.Focus();
                return;
            }
            // The tag's Code is used rather than the shown text, so the cell gets only the code
            // part.
            string selectedFenBu = selectedFenBuItem.Tag.Code;
            // The parts are stored before the cell is written, so the Shown handler can restore
            // them.
            CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_code", selectedCode);
            CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_project", selectedProject);
            CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_leibie", leibie);
            CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_fenbu", selectedFenBu);
            CellUtils.SetStringVarContent(this._cell, "infonum_yn_fj_shi_bianma", bianma);
            // For example "A-B-C-03-01".
            var val = selectedCode + "-" + selectedProject + "-" + leibie + "-" + selectedFenBu + "-" + bianma;
            CellUtils.SetCellString(this._cell, this._position, val);
            _yunNanMaterialInfoAction?.Invoke(selectedCode??"",selectedProject??"");

            // SaveEdit runs after the callback, so the callback sees the new cell text before it
            // is committed.
            this._cell.SaveEdit();
            this.Close();
        }


        /// <summary>
        /// Wired to Shown in InitializeComponent. The variables are resolved first, so BindFenBu
        /// receives the final sub-division code and the serial box gets its fallback.
        /// </summary>
        private void JianNumberDialog_Shown(object sender, EventArgs e)
        {
            var selectedCode = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_code");
            var leibie = CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_leibie");
            string selectedFenBu = CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_fenbu");
            string bianma = CellUtils.GetStringVarContent(this._cell, "infonum_yn_fj_shi_bianma");
            // Stored values take precedence over constructor defaults. The serial code falls back
            // to "01".
            if (string.IsNullOrEmpty(selectedFenBu)) selectedFenBu = _defaultFenBu;
            if (string.IsNullOrEmpty(bianma))
            {
                bianma = BIANMA_VAL;
            }
            if(string.IsNullOrEmpty(selectedCode)) selectedCode = _code;
            this.CodeComboBox.Text = selectedCode;
            BindProject();
           // The category has no fallback and stays empty until it has been stored once.
           this.LeiBieTextBox.Text = leibie;
            BindFenBu(selectedFenBu);
            this.BianMaTextBox.Text = bianma;
        }

        /// <summary>
        /// Enter submits the same way as the OK button.
        /// </summary>
        protected override void EnterHandler()
        {
            Submit();
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            this.Submit();
        }

        /// <summary>
        /// Disposes the designer container when present, then the base dialog.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls. The cancel button only sets DialogResult.Cancel,
        /// while the submit button is wired to SubmitButton_Click. FenBuComboBox is a DropDownList,
        /// so only listed sub-divisions can be picked; the code and project boxes allow free text.
        /// The Shown handler is attached here, so the fields are filled on first display.
        /// </summary>
        private void InitializeComponent()
        {
            this.button2 = new Button();
            this.SubmitButton = new Button();
            this.FenBuComboBox = new ComboBox();
            this.label3 = new Label();
            this.LeiBieTextBox = new TextBox();
            this.label1 = new Label();
            this.ProjectComboBox = new ComboBox();
            this.label7 = new Label();
            this.BianMaTextBox = new TextBox();
            this.label2 = new Label();
            this.CodeComboBox = new ComboBox();
            this.label4 = new Label();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(424, 68);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 29;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new System.Drawing.Point(343, 68);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(75, 23);
            this.SubmitButton.TabIndex = 28;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new EventHandler(this.SubmitButton_Click);
            // 
            // FenBuComboBox
            // 
            this.FenBuComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.FenBuComboBox.FormattingEnabled = true;
            this.FenBuComboBox.Location = new System.Drawing.Point(321, 28);
            this.FenBuComboBox.Name = "FenBuComboBox";
            this.FenBuComboBox.Size = new System.Drawing.Size(100, 20);
            this.FenBuComboBox.TabIndex = 24;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(354, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 19;
            this.label3.Text = "分部";
            // 
            // LeiBieTextBox
            // 
            this.LeiBieTextBox.Location = new System.Drawing.Point(240, 28);
            this.LeiBieTextBox.Name = "LeiBieTextBox";
            this.LeiBieTextBox.Size = new System.Drawing.Size(70, 21);
            this.LeiBieTextBox.TabIndex = 49;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(258, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 47;
            this.label1.Text = "类别";
            // 
            // ProjectComboBox
            // 
            this.ProjectComboBox.FormattingEnabled = true;
            this.ProjectComboBox.Location = new System.Drawing.Point(130, 29);
            this.ProjectComboBox.Name = "ProjectComboBox";
            this.ProjectComboBox.Size = new System.Drawing.Size(100, 20);
            this.ProjectComboBox.TabIndex = 51;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(151, 12);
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
            // CodeComboBox
            // 
            this.CodeComboBox.FormattingEnabled = true;
            this.CodeComboBox.Location = new System.Drawing.Point(19, 29);
            this.CodeComboBox.Name = "CodeComboBox";
            this.CodeComboBox.Size = new System.Drawing.Size(100, 20);
            this.CodeComboBox.TabIndex = 55;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(31, 13);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 12);
            this.label4.TabIndex = 54;
            this.label4.Text = "工程类别代码";
            // 
            // FenBuNumberDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(518, 101);
            this.Controls.Add(this.CodeComboBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.BianMaTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ProjectComboBox);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.LeiBieTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.SubmitButton);
            this.Controls.Add(this.FenBuComboBox);
            this.Controls.Add(this.label3);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FenBuNumberDialog";
            this.ShowIcon = false;
            this.Text = "选择编号";
            this.Shown += new EventHandler(this.JianNumberDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
