/*
 * Edits one cell of a grid control as a project-division-subdivision code. On Shown it builds
 * project candidates from the cell's current text, a stored variable and the constructor's project
 * text. It restores division and subdivision from stored variables or from the first four
 * characters of tableNumber, and only then wires the division box to rebuild the subdivision list.
 * Submit runs from the OK button or the Enter hook: it requires all three values, stores them as
 * named variables on the cell, writes the dash-joined code, passes the project to the optional
 * callback as its second argument, saves and closes. The division variable key is the same one
 * ShiWithWord2NumberDialog uses.
 */
using System;
using System.Collections.Generic;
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
using SyroRex.Extensions;
using SyroRex.Delegates;

namespace WelvoZo.Forms.NumberSelectors.YunNanFangJian
{
    /// <summary>
    /// 户内（单位工程）分部分项编码选择器
    /// 浙江 -> 云南
    /// 杂项工程的对话框，内便的。
    /// 这个窗口不填几个数据准备在外部的材料种填入便可。
    /// 
    /// </summary>
    public class ZiFenBuNumber2021Dialog : DialogBase
    {
        /// <summary>
        /// Shown reads through _cell and _position to seed the choices, and Submit writes back
        /// through both.
        /// </summary>
        private AxCELL50LibU.AxCell _cell;
        private CellPosition _position;

        /// <summary>
        /// 默认分部code
        /// </summary>
        private string _defaultFenBu;

        /// <summary>
        /// 默认子分部code
        /// </summary>
        private string _defaultZhiFenBu;

        /// <summary>
        /// 单位工程名称
        /// </summary>
        private string _project;

        /// <summary>
        /// 设置外部材料名称的文本
        /// </summary>
        private XAction<string, string> _yunNanMaterialInfoAction;

        private Button button2;
        private Button SubmitButton;
        private ComboBox ZhiFenBuComboBox;
        private ComboBox FenBuComboBox;
        private Label label4;
        private Label label3;
        private ComboBox ProjectComboBox;
        private Label label7;

        public ZiFenBuNumber2021Dialog(AxCELL50LibU.AxCell cell, CellPosition position, string yunNanProject, string tableNumber,
            XAction<string, string> action = null)
        {
            InitializeComponent();
            // tableNumber supplies fallback codes by position: "0103" gives division "01" and
            // subdivision "03", "010" gives only "01", and a one-character value gives neither,
            // leaving both null.
            if (!string.IsNullOrEmpty(tableNumber))
            {
                if (tableNumber.Length >= 2) _defaultFenBu = tableNumber.Substring(0, 2);
                if (tableNumber.Length >= 4) _defaultZhiFenBu = tableNumber.Substring(2, 2);
            }
            _cell = cell;
            _position = position;
            // _project may hold several candidates, one per line; BindProject splits it.
            _project = yunNanProject;
            _yunNanMaterialInfoAction = action;
        }

        /// <summary>
        /// 绑定单位工程
        /// 给出单位工程的写法
        /// </summary>
        private void BindProject()
        {
            // Stays 0, so the first candidate is selected, which is the cell's current project
            // whenever the cell already has one.
            int defaultIndex = 0;

            ProjectComboBox.Items.Clear();
            // The project is the text before the first dash, matching what Submit writes, e.g.
            // "P1-01-03" gives "P1"; a cell without a dash contributes no candidate.
            string currentPositionValue = CellUtils.GetCellString(_cell, _position);
            int dashIndex = string.IsNullOrEmpty(currentPositionValue) ? -1 : currentPositionValue.IndexOf("-");
            string currentPositionProject =
                dashIndex < 0 ? null : currentPositionValue.Substring(0, dashIndex);
            // The project saved on the last submit ranks second.
            string varValue = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_project");
            List<string> concatProjects = new List<string>();

            // 寻找候选项
            // 当前的选项绝对有效，应该进入候选范围
            if (!string.IsNullOrEmpty(currentPositionProject))
                concatProjects.Add(currentPositionProject);

            // 第二是变量
            if (!string.IsNullOrEmpty(varValue))
                concatProjects.Add(varValue);

            //第三是传参
            var defaultProject = this._project?.Split(Environment.NewLine.ToCharArray(),
                                                   StringSplitOptions.RemoveEmptyEntries)
                                               .XFindAll(text => !string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(text.Trim()));
            // Splitting on each newline character with RemoveEmptyEntries turns "A\r\nB" into "A"
            // and "B", and the filter also drops whitespace-only lines such as "  "; a null
            // _project adds nothing.
            if (defaultProject?.Count > 0)
                concatProjects.AddRange(defaultProject);

            // 去重并应用
            concatProjects = concatProjects.XDistinct();
            // Candidates are added in the order built above after XDistinct has run.
            foreach (var concatProject in concatProjects)
            {
                ProjectComboBox.Items.Add(concatProject);
            }

            // 进行选项选择。
            if (ProjectComboBox.Items.Count > 0)
            {
                // ProjectComboBox is editable, so the user can still type a project that is not
                // listed; Submit reads its Text rather than the selection.
                ProjectComboBox.SelectedIndex = defaultIndex;
            }
        }

        /// <summary>
        /// BindFenBu
        /// </summary>
        /// <param name="selectedCode"></param>
        private void BindFenBu(string selectedCode = null)
        {
            // The subdivision list is cleared too because its items come from the selected
            // division; BindZhiFenBu must run afterwards to refill it.
            FenBuComboBox.Items.Clear();
            // 当分部改变的时候要注意联动清空子分部
            ZhiFenBuComboBox.Items.Clear();
            var shiClasses = InfoNum.GetYunNanFangJian2021Class();
            if (shiClasses?.Count > 0)
            {
                foreach (InfoNum constraction in shiClasses)
                {
                    FenBuComboBox.Items.Add(new ComboBoxItem<InfoNum>(constraction, constraction.Code + constraction.Name));
                }

                int index = !string.IsNullOrEmpty(selectedCode) ? GetIndex<ComboBoxItem<InfoNum>>(FenBuComboBox, m => m.Tag.Code == selectedCode) : -1;
                // A missing or unmatched code falls back to index 0, the first division.
                FenBuComboBox.SelectedIndex = Math.Max(index, 0);
            }
        }

        /// <summary>
        /// 绑定子分部
        /// </summary>
        /// <param name="selectedCode">选中的子分部code</param>
        private void BindZhiFenBu(string selectedCode = null)
        {
            ZhiFenBuComboBox.Items.Clear();
            // Reads the division chosen by BindFenBu or the user, so BindFenBu must have run
            // first; with no division or no SubClasses the list stays empty and Submit asks for a
            // subdivision.
            var fenBuItem = FenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            if (fenBuItem?.Tag?.SubClasses?.Count > 0)
            {
                foreach (InfoNum gongcheng in fenBuItem.Tag.SubClasses)
                {
                    ZhiFenBuComboBox.Items.Add(new ComboBoxItem<InfoNum>(gongcheng, gongcheng.Code + gongcheng.Name));
                }

                int index = !string.IsNullOrEmpty(selectedCode) ? GetIndex<ComboBoxItem<InfoNum>>(ZhiFenBuComboBox, m => m.Tag.Code == selectedCode) : -1;
                // The same fallback as for divisions: a missing or unmatched code selects the
                // first subdivision.
                ZhiFenBuComboBox.SelectedIndex = Math.Max(index, 0);
            }
        }

        /// <summary>
        /// 提交信息
        /// </summary>
        private void Submit()
        {
            string value = ProjectComboBox.Text;
            var fenbuSelectedItem = FenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            var zifenbuSelectedItem = ZhiFenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;

            // Checks stop at the first missing value and focus it; the dialog stays open and
            // nothing is written.
            if (string.IsNullOrEmpty(value))
            {
                MessageBoxDialog.Show("请填写单位工程", "提示", MessageBoxButtons.OK);
                ProjectComboBox.Focus();
                return;
            }
            if (null == fenbuSelectedItem)
            {
                MessageBoxDialog.Show("请选择分部", "提示", MessageBoxButtons.OK);
                FenBuComboBox.Focus();
                return;
            }
            if (null == zifenbuSelectedItem)
            {
                MessageBoxDialog.Show("请选择子分部", "提示", MessageBoxButtons.OK);
                ZhiFenBuComboBox.Focus();
                return;
            }

            var fenbu = fenbuSelectedItem.Tag.Code;
            var zifenbu = zifenbuSelectedItem.Tag.Code;

            // 分项内容保存。
            CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_project", value);
            CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_fenbu", fenbu);
            CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_zhifenbu", zifenbu);

            // E.g. project "P1", division "01" and subdivision "03" give "P1-01-03", which
            // BindProject later cuts at the first dash to get "P1" back.
            string cellValue = $"{value}-{fenbu}-{zifenbu}";
            CellUtils.SetCellString(_cell, _position, cellValue);

            // 引用外部材料名称并记录
            this._yunNanMaterialInfoAction?.Invoke("", value ?? "");
            // The callback has just received an empty first argument and the project as its
            // second; saving follows all writes, then the dialog closes.
            _cell.SaveEdit();
            Close();
        }

        /// <summary>
        /// 分项工程对话框Shown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ZiFenBuNumber2021Dialog_Shown(object sender, EventArgs e)
        {
            string fenbu = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_fenbu");
            string zifenbu = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_zhifenbu");

            // Stored codes take precedence over the defaults taken from tableNumber.
            if (string.IsNullOrEmpty(fenbu)) fenbu = _defaultFenBu;
            if (string.IsNullOrEmpty(zifenbu)) zifenbu = _defaultZhiFenBu;

            BindProject();
            BindFenBu(fenbu);
            BindZhiFenBu(zifenbu);

            // Attached only after the initial binding, so restoring the stored division does not
            // trigger a rebuild that would discard the restored subdivision; later user changes
            // reload the subdivisions and select the first.
            FenBuComboBox.SelectedIndexChanged += (a, b) => { BindZhiFenBu(); };
        }

        /// <summary>
        /// Gives the Enter hook the same validation and save path as the OK button.
        /// </summary>
        protected override void EnterHandler()
        {
            Submit();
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
            this.ZhiFenBuComboBox = new System.Windows.Forms.ComboBox();
            this.FenBuComboBox = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ProjectComboBox = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(258, 80);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 29;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // SubmitButton
            // 
            this.SubmitButton.Location = new System.Drawing.Point(176, 80);
            this.SubmitButton.Name = "SubmitButton";
            this.SubmitButton.Size = new System.Drawing.Size(75, 23);
            this.SubmitButton.TabIndex = 28;
            this.SubmitButton.Text = "确定";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
            // 
            // ZhiFenBuComboBox
            // 
            this.ZhiFenBuComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ZhiFenBuComboBox.FormattingEnabled = true;
            this.ZhiFenBuComboBox.Location = new System.Drawing.Point(232, 44);
            this.ZhiFenBuComboBox.Name = "ZhiFenBuComboBox";
            this.ZhiFenBuComboBox.Size = new System.Drawing.Size(100, 20);
            this.ZhiFenBuComboBox.TabIndex = 25;
            // 
            // FenBuComboBox
            // 
            this.FenBuComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FenBuComboBox.FormattingEnabled = true;
            this.FenBuComboBox.Location = new System.Drawing.Point(122, 44);
            this.FenBuComboBox.Name = "FenBuComboBox";
            this.FenBuComboBox.Size = new System.Drawing.Size(100, 20);
            this.FenBuComboBox.TabIndex = 24;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(262, 27);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 20;
            this.label4.Text = "子分部";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(158, 27);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 19;
            this.label3.Text = "分部";
            // 
            // ProjectComboBox
            // 
            this.ProjectComboBox.FormattingEnabled = true;
            this.ProjectComboBox.Location = new System.Drawing.Point(12, 44);
            this.ProjectComboBox.Name = "ProjectComboBox";
            this.ProjectComboBox.Size = new System.Drawing.Size(100, 20);
            this.ProjectComboBox.TabIndex = 51;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(19, 15);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(95, 24);
            this.label7.TabIndex = 50;
            this.label7.Text = " 单位工程代号：\r\n(工程信息代码)";
            // 
            // ZiFenBuNumber2021Dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(347, 117);
            this.Controls.Add(this.ProjectComboBox);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.SubmitButton);
            this.Controls.Add(this.ZhiFenBuComboBox);
            this.Controls.Add(this.FenBuComboBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ZiFenBuNumber2021Dialog";
            this.ShowIcon = false;
            this.Text = "选择编号";
            this.Shown += new System.EventHandler(this.ZiFenBuNumber2021Dialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion
    }
}
