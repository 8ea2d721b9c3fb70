/*
 * Lets the user compose a seven-part number for one worksheet cell, and keeps each part in named
 * worksheet variables so the next opening starts from the last choices. The constructor only
 * stores the cell, position, project list and callback, and splits the table number into level
 * defaults. All reading happens when the dialog is shown: saved variables are loaded, gaps are
 * filled from those defaults, then the project candidates and the three cascading class levels are
 * bound. Submit validates the fields, writes the variables and the joined cell text, runs the
 * optional callback, saves the edit and closes. _cell and _position are shared by the reads at
 * show time and the writes at submit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;
using SyroRex;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Models;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using WelvoZo.Utils;
namespace WelvoZo.Forms.NumberSelectors.YunNanFangJian
{
    /// <summary>
    /// Builds a seven-part dash-joined number in one worksheet cell and remembers each part in
    /// worksheet variables for the next use.
    /// </summary>
    public class FenXiangNumberDialog : DialogBase
    {
        /// <summary>
        /// Worksheet control that both supplies the stored variables and receives the finished
        /// number and the save.
        /// </summary>
        private AxCell _cell;
        /// <summary>
        /// Target cell. BindProject reads its text and Submit overwrites it.
        /// </summary>
        private CellPosition _position;
        /// <summary>
        /// Fallbacks that the Shown handler uses only when the matching worksheet variable is
        /// empty. Null means no fallback.
        /// </summary>
        private string _defaultXuhao;
        private string _defaultFenBu;
        private string _defaultZhiFenBu;
        private string _defaultFenXiang;
        /// <summary>
        /// Default bianma used when the worksheet has none stored.
        /// </summary>
        private const string BIANMA_VAL = "07";
        /// <summary>
        /// Newline-separated project names, split into candidates by BindProject. Null adds no
        /// candidates.
        /// </summary>
        private string _project;
        /// <summary>
        /// Optional callback, run once after a successful submit and before the save.
        /// </summary>
        private XAction<string, string> _yunNanMaterialInfoAction;

        /// <summary>
        /// Its DialogResult is Cancel, so it closes the dialog without any worksheet write.
        /// </summary>
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button SubmitButton;
        private System.Windows.Forms.TextBox XuHaoTextBox;
        private System.Windows.Forms.ComboBox ZhiFenBuComboBox;
        private System.Windows.Forms.ComboBox FenBuComboBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox FenXiangComboBox;
        private System.Windows.Forms.TextBox LeiBieTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox ProjectComboBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox BianMaTextBox;
        private System.Windows.Forms.Label label2;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only stores arguments. Controls are filled later, in the Shown handler, because nothing
        /// is read from the worksheet here.
        /// </summary>
        public FenXiangNumberDialog(AxCell cell, CellPosition position, string tableNumber, string xuhao, string yunNanProject, XAction<string, string> action = null)
        {
            // Must run first so the controls exist and the Shown handler is attached.
            InitializeComponent();
            if (!string.IsNullOrEmpty(tableNumber))
            {
                // The table number holds two characters per level. For example, "010203" gives
                // FenBu "01", ZhiFenBu "02" and FenXiang "03". A shorter number leaves the later
                // levels without a default.
                if (tableNumber.Length >= 2) { _defaultFenBu = tableNumber.Substring(0, 2); }
                // Characters past the sixth are ignored, so "01020304" gives the same defaults as
                // "010203". A five-character "01020" sets FenBu and ZhiFenBu only, since 5 is less
                // than 6.
                if (tableNumber.Length >= 4) { _defaultZhiFenBu = tableNumber.Substring(2, 2); }
                if (tableNumber.Length >= 6) { _defaultFenXiang = tableNumber.Substring(4, 2); }
            }
            // Kept as given. An empty stored xuhao falls back to it at show time.
            _defaultXuhao = xuhao;
            _cell = cell;
            _position = position;
            _project = yunNanProject;
            _yunNanMaterialInfoAction = action;
        }

        /// <summary>
        /// Rebuilds the project box from scratch, so it is safe to call on an already filled box.
        /// </summary>
        private void BindProject()
        {
            // Stays 0, so the highest-priority candidate is always the one preselected.
            var index = 0;
            this.ProjectComboBox.Items.Clear();
            // Reading the current cell lets a number written earlier bring its own project back
            // first.
            var cellText = CellUtils.GetCellString(_cell, _position);
            // The project candidate is the cell text before its first dash. For example,
            // "A1-B-01-02-03-07-5" gives "A1". A cell without a dash adds no candidate.
            var dashIndex = string.IsNullOrEmpty(cellText) ? -1 : cellText.IndexOf("-");
            // A leading dash, as in "-B-01", gives an empty prefix, which the check below skips.
            var projectText = dashIndex < 0 ? null : cellText.Substring(0, dashIndex);
            // Same key that Submit writes, so the last submitted project is offered second.
            var defaultProjectText = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_project");
            var data = new List<string>();
            if (!string.IsNullOrEmpty(projectText)) { data.Add(projectText); }
            if (!string.IsNullOrEmpty(defaultProjectText)) { data.Add(defaultProjectText); }
            // Splitting on each newline character accepts both CRLF and LF separators. Blank and
            // whitespace-only lines are dropped.
            var list = _project?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries)
                .XFindAll(text => !string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(text.Trim()));
            if (list?.Count > 0) { data.AddRange(list); }
            // Candidates come in order: cell prefix, saved project, then the passed list.
            // Duplicates are removed, and the first remaining entry is selected.
            data = data.XDistinct();
            foreach (var project in data) { this.ProjectComboBox.Items.Add(project); }
            // With no candidates the box is left empty with nothing selected. The user must then
            // type a project or Submit stops at the first check.
            if (this.ProjectComboBox.Items.Count > 0) { this.ProjectComboBox.SelectedIndex = index; }
        }

        /// <summary>
        /// Clears all three levels because the lower lists are built from the FenBu selection.
        /// </summary>
        private void BindFenBu(string selectedCode = null)
        {
            this.FenBuComboBox.Items.Clear();
            this.ZhiFenBuComboBox.Items.Clear();
            this.FenXiangComboBox.Items.Clear();
            // If this returns null or an empty list, FenBu stays empty and Submit reports the
            // missing FenBu.
            var data = InfoNum.GetYunNanFangJianClass();
            if (data?.Count > 0)
            {
                // The shown text joins code and name with no separator, for example code "01" and
                // name "X" show as "01X". The InfoNum is kept as Tag so Submit can read its Code.
                foreach (var item in data) { this.FenBuComboBox.Items.Add(new ComboBoxItem<InfoNum>(item, item.Code + item.Name)); }
                var index = string.IsNullOrEmpty(selectedCode) ? -1 : ComboBoxUtils.GetIndex<ComboBoxItem<InfoNum>>(this.FenBuComboBox, m => m.Tag.Code == selectedCode);
                // A null or unmatched code falls back to the first entry.
                this.FenBuComboBox.SelectedIndex = Math.Max(index, 0);
            }
        }

        /// <summary>
        /// Leaves FenBu untouched and rebuilds only the two levels below it from the current FenBu
        /// selection.
        /// </summary>
        private void BindZhiFenBu(string selectedCode = null)
        {
            this.ZhiFenBuComboBox.Items.Clear();
            this.FenXiangComboBox.Items.Clear();
            // If the chosen FenBu has no subclasses, ZhiFenBu and FenXiang stay empty, and Submit
            // then refuses to proceed.
            if (this.FenBuComboBox.SelectedItem is ComboBoxItem<InfoNum> item && item.Tag?.SubClasses?.Count > 0)
            {
                foreach (var m in item.Tag.SubClasses) { this.ZhiFenBuComboBox.Items.Add(new ComboBoxItem<InfoNum>(m, m.Code + m.Name)); }
                var index = string.IsNullOrEmpty(selectedCode) ? -1 : ComboBoxUtils.GetIndex<ComboBoxItem<InfoNum>>(this.ZhiFenBuComboBox, p => p.Tag.Code == selectedCode);
                this.ZhiFenBuComboBox.SelectedIndex = Math.Max(index, 0);
            }
        }

        /// <summary>
        /// Mirrors BindZhiFenBu one level lower. Without a ZhiFenBu selection the FenXiang box
        /// stays empty.
        /// </summary>
        private void BindFenXiang(string selectedCode = null)
        {
            this.FenXiangComboBox.Items.Clear();
            if (this.ZhiFenBuComboBox.SelectedItem is ComboBoxItem<InfoNum> item && item.Tag?.SubClasses?.Count > 0)
            {
                foreach (var m in item.Tag.SubClasses) { this.FenXiangComboBox.Items.Add(new ComboBoxItem<InfoNum>(m, m.Code + m.Name)); }
                var index = string.IsNullOrEmpty(selectedCode) ? -1 : ComboBoxUtils.GetIndex<ComboBoxItem<InfoNum>>(this.FenXiangComboBox, p => p.Tag.Code == selectedCode);
                this.FenXiangComboBox.SelectedIndex = Math.Max(index, 0);
            }
        }

        /// <summary>
        /// Validates first, then writes. A failed check leaves the dialog open, so the user can
        /// correct the field and submit again.
        /// </summary>
        private void Submit()
        {
            // Text is read instead of SelectedItem because the project box also accepts typed
            // values.
            var project = this.ProjectComboBox.Text;
            var leiBie = this.LeiBieTextBox.Text;
            // The as casts give null when a box has no selection, which is what the checks below
            // test.
            var fenBu = this.FenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            var zhiFenBu = this.ZhiFenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            var fenXiang = this.FenXiangComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            var bianMa = this.BianMaTextBox.Text;
            var xuhao = this.XuHaoTextBox.Text;
            // Fields are checked in on-screen order, and only the first missing one is reported
            // and focused. Nothing is written to the worksheet until every check passes.
            if (string.IsNullOrEmpty(project))
            {
                MessageBoxDialog.Show("请填写单位工程", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.ProjectComboBox.Focus();
            }
            else if (string.IsNullOrEmpty(leiBie))
            {
                MessageBoxDialog.Show("请填写类别", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.LeiBieTextBox.Focus();
            }
            else if (fenBu == null)
            {
                MessageBoxDialog.Show("请选择分部", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.FenBuComboBox.Focus();
            }
            else if (zhiFenBu == null)
            {
                MessageBoxDialog.Show("请选择子分部", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.ZhiFenBuComboBox.Focus();
            }
            else if (fenXiang == null)
            {
                MessageBoxDialog.Show("请选择分项", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.FenXiangComboBox.Focus();
            }
            else if (string.IsNullOrEmpty(bianMa))
            {
                MessageBoxDialog.Show("请填写编码", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.BianMaTextBox.Focus();
            }
            else if (string.IsNullOrEmpty(xuhao))
            {
                MessageBoxDialog.Show("请填写序号", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.XuHaoTextBox.Focus();
            }
            else
            {
                // Codes come from the InfoNum tags rather than the shown text, so the names never
                // enter the cell.
                var fenBuCode = fenBu.Tag.Code;
                var zhiprojectCode = zhiFenBu.Tag.Code;
                var fenXiangCode = fenXiang.Tag.Code;
                // These keys must match the ones the Shown handler and BindProject read. Renaming
                // one here stops that part from being restored.
                CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_project", project);
                CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_leibie", leiBie);
                CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_fenbu", fenBuCode);
                CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_zhifenbu", zhiprojectCode);
                CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_fenxiang", fenXiangCode);
                CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_bianma", bianMa);
                CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_xuhao", xuhao);
                // For example, this gives "A1-B-01-02-03-07-5". Parts are not escaped, so a
                // project containing a dash is read back by BindProject only up to that dash.
                var text = project + "-" + leiBie + "-" + fenBuCode + "-" + zhiprojectCode + "-" + fenXiangCode + "-" + bianMa + "-" + xuhao;
                // Overwrites any earlier content of the target cell.
                CellUtils.SetCellString(_cell, _position, text);
                // The first argument is always empty here, and the second carries the chosen
                // project.
                _yunNanMaterialInfoAction?.Invoke("", project ?? "");
                // Save only after both the variables and the cell text have been written, then
                // close the dialog.
                _cell.SaveEdit();
                this.Close();
            }
        }
        /// <summary>
        /// Runs the initial load. The bind calls must come before the cascade handlers are attached
        /// below.
        /// </summary>
        private void JianNumberDialog_Shown(object sender, EventArgs e)
        {
            // Category has no fallback, so it stays blank until a value has been saved once.
            var leiBie = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_leibie");
            var fenBu = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_fenbu");
            var zhiprojectFenBu = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_zhifenbu");
            var fenXiang = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_fenxiang");
            var bianMa = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_bianma");
            var xuhao = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_xuhao");
            // Values saved in the worksheet take precedence, and the table number and xuhao
            // arguments are used only when nothing is stored.
            if (string.IsNullOrEmpty(fenBu)) { fenBu = _defaultFenBu; }
            if (string.IsNullOrEmpty(zhiprojectFenBu)) { zhiprojectFenBu = _defaultZhiFenBu; }
            if (string.IsNullOrEmpty(fenXiang)) { fenXiang = _defaultFenXiang; }
            if (string.IsNullOrEmpty(xuhao)) { xuhao = _defaultXuhao; }
            // When no bianma is stored, "07" is used.
            if (string.IsNullOrEmpty(bianMa)) { bianMa = BIANMA_VAL; }
            // Project is read inside BindProject, which is why it has no variable here.
            BindProject();
            this.LeiBieTextBox.Text = leiBie;
            // Each of these three calls reads the selection made by the one before, so their order
            // cannot change.
            BindFenBu(fenBu);
            BindZhiFenBu(zhiprojectFenBu);
            BindFenXiang(fenXiang);
            this.BianMaTextBox.Text = bianMa;
            this.XuHaoTextBox.Text = xuhao;

            // Attach these only after the first binding so it can restore the saved codes. A later
            // user change in one level clears the levels below it and selects their first entries.
            this.FenBuComboBox.SelectedIndexChanged += (a, b) => { BindZhiFenBu(null); };
            this.ZhiFenBuComboBox.SelectedIndexChanged += (a, b) => { BindFenXiang(null); };
        }

        /// <summary>
        /// The Enter key runs the same validation and write as the confirm button.
        /// </summary>
        protected override void EnterHandler() { Submit(); }
        /// <summary>
        /// Shares Submit with the Enter key, so both paths validate and write the same way.
        /// </summary>
        private void SubmitButton_Click(object sender, System.EventArgs e) { Submit(); }

        /// <summary>
        /// Disposes the designer container when present, then lets the base form release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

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
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.FenXiangComboBox = new System.Windows.Forms.ComboBox();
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
            this.button2.Location = new System.Drawing.Point(615, 68);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 29;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new System.Drawing.Point(534, 68);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(75, 23);
            this.SubmitButton.TabIndex = 28;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // XuHaoTextBox
            // 
            this.XuHaoTextBox.Location = new System.Drawing.Point(640, 27);
            this.XuHaoTextBox.Name = "XuHaoTextBox";
            this.XuHaoTextBox.Size = new System.Drawing.Size(50, 21);
            this.XuHaoTextBox.TabIndex = 27;
            // 
            // ZhiFenBuComboBox
            // 
            this.ZhiFenBuComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ZhiFenBuComboBox.FormattingEnabled = true;
            this.ZhiFenBuComboBox.Location = new System.Drawing.Point(322, 28);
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
            this.label6.Location = new System.Drawing.Point(651, 11);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 12);
            this.label6.TabIndex = 22;
            this.label6.Text = "序号";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(470, 11);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 21;
            this.label5.Text = "分项";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(347, 11);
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
            // FenXiangComboBox
            // 
            this.FenXiangComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FenXiangComboBox.FormattingEnabled = true;
            this.FenXiangComboBox.Location = new System.Drawing.Point(440, 28);
            this.FenXiangComboBox.Name = "FenXiangComboBox";
            this.FenXiangComboBox.Size = new System.Drawing.Size(100, 20);
            this.FenXiangComboBox.TabIndex = 30;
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
            this.BianMaTextBox.Location = new System.Drawing.Point(555, 27);
            this.BianMaTextBox.Name = "BianMaTextBox";
            this.BianMaTextBox.Size = new System.Drawing.Size(70, 21);
            this.BianMaTextBox.TabIndex = 53;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(574, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 52;
            this.label2.Text = "编码";
            // 
            // JianNumberDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(701, 101);
            this.Controls.Add(this.BianMaTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ProjectComboBox);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.LeiBieTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.FenXiangComboBox);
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
            this.Name = "XiangNumberDialog";
            this.ShowIcon = false;
            this.Text = "选择编号";
            this.Shown += new System.EventHandler(this.JianNumberDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
