/*
 * Shows a small form for building a four-part number (unit project, subdivision, form code and
 * sequence) and writes it into the cell at _position. Nothing is read in the constructor. The
 * Shown handler loads the saved parts from cell variables, then BindProject and BindFenBu fill the
 * two combo boxes. Submit, reached from the OK button or the Enter key, checks each part and
 * normalises the sequence. It then stores the parts back as cell variables, writes the joined
 * number into the cell, calls the optional callback, saves the edit and closes.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Models;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using WelvoZo.Utils;
using WelvoZo.Models;
using SyroRex;

#endregion

namespace WelvoZo.Forms.NumberSelectors.YunNanFangJian
{
    /// <summary>
    /// Builds a number as unit project-subdivision-form code-sequence and keeps each part as a cell
    /// variable.
    /// </summary>
    public class Shi1Number2021Dialog : DialogBase
    {
        private AxCell _cell;
        private CellPosition _position;
        private string _defaultXuhao; //默认序号
        private string _project; //工程名（没有编号时候）
        /// <summary>
        /// Optional. When set, it is invoked once per successful Submit, after the cell text is
        /// written and before SaveEdit.
        /// </summary>
        private XAction<string, string> _yunNanMaterialInfoAction; //云南材料序号处理回掉

        private Button button2;
        private Button SubmitButton;
        private ComboBox FenBuComboBox;
        private Label label3;
        private ComboBox ProjectComboBox;
        private TextBox BianMaTextBox;
        private TextBox XuHaoTextBox;
        private Label label6;
        private Label label5;
        private Label label4;
        private IContainer components = null;

        /// <summary>
        /// Only stores the arguments. The cell is not read until the form is shown, so xuhao serves
        /// as the sequence only when the cell has no saved one.
        /// </summary>
        public Shi1Number2021Dialog(AxCell cell, CellPosition position, string yunNanProject, string xuhao,
            XAction<string, string> action = null)
        {
            InitializeComponent();
            _defaultXuhao = xuhao;
            _cell = cell;
            _position = position;
            _project = yunNanProject;
            _yunNanMaterialInfoAction = action;
        }

        /// <summary>
        /// Fills the editable project box with candidates and selects the first. The user may still
        /// type a different value, since Submit reads the box's Text rather than a selected item.
        /// </summary>
        private void BindProject()
        {
            //可能会含有单位工程信息代码（编辑信息值时）
            const int defaultIndex = 0;
            ProjectComboBox.Items.Clear();
            string originContent = _cell.GetCellString(_position);
            // The unit project prefix is the text before the first '-' in the cell, so
            // "A1-02-T3-005" gives "A1". It is null when the cell is empty or holds no '-'.
            string unitPre =
                string.IsNullOrEmpty(originContent) || originContent.IndexOf("-") < 0 ? null : originContent.Substring(0, originContent.IndexOf("-"));
            //获取单元格保存的编号
            string varProject = _cell.GetStringVarContent("infonum_yn_fj_shi_project");
            //获取组织机构设置的项目
            List<string> projects = new List<string>();
            // Candidates are added as cell prefix, then saved project, then the lines of _project,
            // so index 0 below picks the first of these that exists.
            if (!string.IsNullOrEmpty(unitPre))
            {
                projects.Add(unitPre);
            }

            if (!string.IsNullOrEmpty(varProject))
            {
                projects.Add(varProject);
            }

            // Splitting on '\r' and '\n' separately leaves an empty entry between them, which
            // RemoveEmptyEntries drops. Whitespace-only lines are filtered out too, but kept lines
            // are not trimmed.
            List<string> items = this._project?.Split(Environment.NewLine.ToCharArray(),
                StringSplitOptions.RemoveEmptyEntries).XFindAll(text => !string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(text.Trim()));
            if (items?.Count > 0)
            {
                projects.AddRange(items);
            }

            projects = projects.XDistinct().ToList();

            foreach (string proj in projects)
            {
                ProjectComboBox.Items.Add(proj);
            }

            // With no candidates no index is set, and Submit stops at the unit project check
            // unless the box holds typed text.
            if (ProjectComboBox.Items.Count > 0)
            {
                ProjectComboBox.SelectedIndex = defaultIndex;
            }
        }

        /// <summary>
        /// FenBuComboBox is a drop-down list, so the user can only pick one of these entries. When
        /// the list comes back null or empty the box stays empty, and Submit reports that no
        /// subdivision was chosen.
        /// </summary>
        private void BindFenBu(string selectedCode = null)
        {
            FenBuComboBox.Items.Clear();
            //从户内基础数据中读进来(户内代码，由云南提供)
            List<InfoNum> details = InfoNum.GetYunNanFangJian2021Class();
            if (details?.Count > 0)
            {
                foreach (var item in details)
                {
                    // The item keeps the whole InfoNum as its Tag. The saved code is matched
                    // against that Tag, and Submit reads the code from it.
                    FenBuComboBox.Items.Add(new ComboBoxItem<InfoNum>(item, item.Code + item.Name));
                }

                //根据编码选择分类
                int selectIndex =
                    !string.IsNullOrEmpty(selectedCode)
                        ? FenBuComboBox.GetIndex<ComboBoxItem<InfoNum>>(m => m.Tag.Code == selectedCode)
                        : -1;
                // A missing saved code gives -1, and Math.Max maps any negative index to the first
                // entry, so a non-empty list always ends up with a selection.
                FenBuComboBox.SelectedIndex = Math.Max(selectIndex, 0);
            }
        }

        /// <summary>
        /// Validates in field order, showing a message and focusing the first empty field. The
        /// dialog stays open until all four parts are filled.
        /// </summary>
        private void Submit()
        {
            string unitPre = this.ProjectComboBox.Text;
            string bianMa = this.BianMaTextBox.Text;
            string xuhao = this.XuHaoTextBox.Text;
            ComboBoxItem<InfoNum> selectFenBu = this.FenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            if (string.IsNullOrEmpty(unitPre))
            {
                MessageBoxDialog.Show("请填写单位工程", "提示", MessageBoxButtons.OK);
                this.ProjectComboBox.Focus();
            }
            else if (selectFenBu == null)
            {
                MessageBoxDialog.Show("请选择分部", "提示", MessageBoxButtons.OK);
                this.FenBuComboBox.Focus();
            }

            else if (string.IsNullOrEmpty(bianMa))
            {
                MessageBoxDialog.Show("请填写编码", "提示", MessageBoxButtons.OK);
                this.BianMaTextBox.Focus();
            }
            else if (string.IsNullOrEmpty(xuhao))
            {
                MessageBoxDialog.Show("请填写序号", "提示", MessageBoxButtons.OK);
                this.XuHaoTextBox.Focus();
            }
            else
            {
                //类别或清单项  序号
                if (int.TryParse(xuhao, out int atemp))
                {
                    // Numeric sequences are zero-padded to three digits: "7" becomes "007" and
                    // "1234" stays "1234". Text that is not an integer is kept as typed. The
                    // padded value is also the one saved below.
                    xuhao = atemp.ToString("D3");
                }

                //分部代码
                string fenbu = selectFenBu.Tag.Code;

                // The Shown handler reads these cell variables back, so the dialog reopens with
                // the same parts only if they are written here.
                _cell.SetStringVarContent("infonum_yn_fj_shi_project", unitPre);
                _cell.SetStringVarContent("infonum_yn_fj_shi_bianma", bianMa);
                _cell.SetStringVarContent("infonum_yn_fj_shi_fenbu", fenbu);
                _cell.SetStringVarContent("infonum_yn_fj_shi_xuhao", xuhao);
                //工程名-分部-编码-序号
                string result = unitPre + "-" + fenbu + "-" + bianMa + "-" + xuhao;

                _cell.SetCellString(_position, result);
                // This dialog has no category code, so the callback's first argument is always
                // empty. unitPre is non-empty here after the check above.
                _yunNanMaterialInfoAction?.Invoke("", unitPre ?? "");
                // SaveEdit runs only on this success path, after the cell text, the variables and
                // the callback. A failed check leaves the cell untouched.
                _cell.SaveEdit();
                this.Close();
            }
        }

        /// <summary>
        /// Loads the saved parts, then binds the project list before the text boxes. The
        /// subdivision list is bound last so the saved subdivision code can pick its entry.
        /// </summary>
        private void Shi1Number2021Dialog_Shown(object sender, EventArgs e)
        {
            string bianMa = _cell.GetStringVarContent("infonum_yn_fj_shi_bianma");
            string xuhao = _cell.GetStringVarContent("infonum_yn_fj_shi_xuhao");
            string fenbu = _cell.GetStringVarContent("infonum_yn_fj_shi_fenbu");
            // A saved sequence wins over the default passed to the constructor.
            if (string.IsNullOrEmpty(xuhao))
            {
                xuhao = _defaultXuhao;
            }

            BindProject();

            this.BianMaTextBox.Text = bianMa;
            this.XuHaoTextBox.Text = xuhao;
            BindFenBu(fenbu);
        }

        /// <summary>
        /// The Enter key goes through the same Submit path as the OK button, so the same checks
        /// apply.
        /// </summary>
        protected override void EnterHandler()
        {
            Submit();
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            Submit();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The cancel button carries DialogResult.Cancel, so it closes a modal
        /// dialog without calling Submit. The Shown handler that loads the cell data is wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.button2 = new System.Windows.Forms.Button();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.FenBuComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ProjectComboBox = new System.Windows.Forms.ComboBox();
            this.BianMaTextBox = new System.Windows.Forms.TextBox();
            this.XuHaoTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(293, 77);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 29;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new System.Drawing.Point(211, 77);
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
            this.FenBuComboBox.Location = new System.Drawing.Point(127, 45);
            this.FenBuComboBox.Name = "FenBuComboBox";
            this.FenBuComboBox.Size = new System.Drawing.Size(100, 20);
            this.FenBuComboBox.TabIndex = 24;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(163, 27);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 19;
            this.label3.Text = "分部";
            // 
            // ProjectComboBox
            // 
            this.ProjectComboBox.FormattingEnabled = true;
            this.ProjectComboBox.Location = new System.Drawing.Point(17, 45);
            this.ProjectComboBox.Name = "ProjectComboBox";
            this.ProjectComboBox.Size = new System.Drawing.Size(100, 20);
            this.ProjectComboBox.TabIndex = 44;
            // 
            // BianMaTextBox
            // 
            this.BianMaTextBox.Location = new System.Drawing.Point(237, 45);
            this.BianMaTextBox.Name = "BianMaTextBox";
            this.BianMaTextBox.Size = new System.Drawing.Size(70, 21);
            this.BianMaTextBox.TabIndex = 41;
            // 
            // XuHaoTextBox
            // 
            this.XuHaoTextBox.Location = new System.Drawing.Point(317, 45);
            this.XuHaoTextBox.Name = "XuHaoTextBox";
            this.XuHaoTextBox.Size = new System.Drawing.Size(50, 21);
            this.XuHaoTextBox.TabIndex = 40;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(322, 27);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 39;
            this.label6.Text = "顺序号";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(246, 27);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 38;
            this.label5.Text = "表格编号";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(24, 15);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(95, 24);
            this.label4.TabIndex = 37;
            this.label4.Text = " 单位工程代号：\r\n(工程信息代码)";
            // 
            // Shi1Number2021Dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(388, 111);
            this.Controls.Add(this.ProjectComboBox);
            this.Controls.Add(this.BianMaTextBox);
            this.Controls.Add(this.XuHaoTextBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.SubmitButton);
            this.Controls.Add(this.FenBuComboBox);
            this.Controls.Add(this.label3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Shi1Number2021Dialog";
            this.ShowIcon = false;
            this.Text = "选择编号";
            this.Shown += new System.EventHandler(this.Shi1Number2021Dialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
