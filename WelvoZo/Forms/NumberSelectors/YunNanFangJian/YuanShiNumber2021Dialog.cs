/*
 * Builds one cell's number from a project, a three-level class code (fenbu, zhifenbu, fenxiang)
 * and a sequence number, and keeps each part in a string variable of the cell. The constructor
 * cuts a table code into two-character default codes. When the dialog is shown, saved cell
 * variables win over those defaults, and the four combo boxes are filled top-down, each level from
 * the item selected above it. Submit validates the input, writes the variables and the dash-joined
 * cell text, calls the optional action, saves the cell edit and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    public partial class YuanShiNumber2021Dialog : DialogBase
    {
        /// <summary>
        /// 单元格
        /// </summary>
        private readonly AxCell _cell;
        /// <summary>
        /// 单元格坐标
        /// </summary>
        private readonly CellPosition _position;
        /// <summary>
        /// 默认顺序号（单元格变量中没有时带入）
        /// </summary>
        private readonly string _defaultXuhao;
        /// <summary>
        /// 默认分部（单元格变量中没有时带入）
        /// </summary>
        private readonly string _defaultFenBu;
        /// <summary>
        /// 默认子分部（单元格变量中没有时带入）
        /// </summary>
        private readonly string _defaultZhiFenBu;
        /// <summary>
        /// 默认分项（单元格变量中没有时带入）
        /// </summary>
        private readonly string _defaultFenXiang;
        /// <summary>
        /// 工程
        /// </summary>
        private readonly string _project;
        /// <summary>
        /// 云南方建材料原始编号
        /// </summary>
        private readonly XAction<string, string> _yunNanMaterialInfoAction;

        /// <summary>
        ///     构造
        /// </summary>
        /// <param name="cell">点击的单元格</param>
        /// <param name="position">点击单元格的位置</param>
        /// <param name="yunNanProject">配置的工程（每行一个）</param>
        /// <param name="tableNumber">表中的工程信息代码</param>
        /// <param name="xuhao">顺序号</param>
        /// <param name="action">委托：云南方建材料原始编号</param>
        public YuanShiNumber2021Dialog(AxCell cell, CellPosition position, string yunNanProject,
            string tableNumber, string xuhao, XAction<string, string> action = null)
        {
            InitializeComponent();

            // The table code is read in two-character slices: "010203" gives fenbu "01", zhifenbu
            // "02" and fenxiang "03". A three-character "010" sets only fenbu "01" and leaves the
            // other defaults null. Characters past the sixth are ignored.
            if (!string.IsNullOrEmpty(tableNumber))
            {
                if (tableNumber.Length >= 2) _defaultFenBu = tableNumber.Substring(0, 2);
                if (tableNumber.Length >= 4) _defaultZhiFenBu = tableNumber.Substring(2, 2);
                if (tableNumber.Length >= 6) _defaultFenXiang = tableNumber.Substring(4, 2);
            }

            _defaultXuhao = xuhao;
            _cell = cell;
            _position = position;
            _project = yunNanProject;
            _yunNanMaterialInfoAction = action;
        }

        /// <summary>
        /// 绑定工程
        /// </summary>
        private void BindProject()
        {
            // The selected index stays 0, so the first entry of the final list is chosen. That is
            // the cell's own project prefix when one exists.
            int selectIndex = 0;
            ProjectComboBox.Items.Clear();

            // 获取当前单元格原有的值
            string oldText = CellUtils.GetCellString(_cell, _position);
            // The text before the first dash is taken as the project, so "P1-01-02-03-005" yields
            // "P1". Empty text, or text without a dash, yields null and adds nothing.
            int dashIndex = string.IsNullOrEmpty(oldText) ? -1 : oldText.IndexOf("-");
            string defaultProject = dashIndex < 0 ? null : oldText.Substring(0, dashIndex);
            // 获取自定义变量的值
            string varProject = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_project");

            // Items are added in order of precedence (cell prefix, then stored variable, then
            // configured lines), so the earliest source ends up at index 0.
            List<string> items = new List<string>();//存储项目的列表
            if (!string.IsNullOrEmpty(defaultProject)) items.Add(defaultProject);//先加入单元格的值
            if (!string.IsNullOrEmpty(varProject)) items.Add(varProject);//再加入单元格的变量
            // 最后加入配置文件的值
            List<string> configItems = _project?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries)
                .XFindAll(text => !string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(text.Trim()));
            // Splitting on the separate CR and LF characters leaves empty pieces between "\r\n";
            // RemoveEmptyEntries drops them and the filter drops whitespace-only lines. A null
            // project string gives null here, and this check skips it.
            if (configItems?.Count > 0) items.AddRange(configItems);
            items = items.XDistinct();
            //插入工程
            foreach (string t in items)
            {
                ProjectComboBox.Items.Add(t);
            }
            // The project box is editable rather than a drop-down list, so a typed value not in
            // this list is also accepted by Submit.
            if (ProjectComboBox.Items.Count > 0) ProjectComboBox.SelectedIndex = selectIndex;
        }

        /// <summary>
        /// 绑定编号的分部
        /// </summary>
        /// <param name="selectedCode">选择要选择的代号</param>
        private void BindFenBu(string selectedCode = null)
        {
            // All three levels are cleared because zhifenbu and fenxiang are filled from the fenbu
            // selection.
            FenBuComboBox.Items.Clear();
            ZhiFenBuComboBox.Items.Clear();
            FenXiangComboBox.Items.Clear();

            List<InfoNum> list = InfoNum.GetYunNanFangJian2021Class();
            if (list?.Count > 0)
            {
                foreach (InfoNum item in list)
                {
                    FenBuComboBox.Items.Add(new ComboBoxItem<InfoNum>(item, item.Code + item.Name));
                }
                // With no code the index is -1, and Math.Max turns -1 into 0 so the first fenbu is
                // selected whenever the list has items.
                int index = !string.IsNullOrEmpty(selectedCode)
                    ? ComboBoxUtils.GetIndex<ComboBoxItem<InfoNum>>(FenBuComboBox, m => m.Tag.Code == selectedCode)
                    : -1;
                FenBuComboBox.SelectedIndex = Math.Max(index, 0);
            }
        }

        /// <summary>
        /// 绑定子分部
        /// </summary>
        /// <param name="selectedCode">选择要选择的代号</param>
        private void BindZhiFenBu(string selectedCode = null)
        {
            ZhiFenBuComboBox.Items.Clear();
            FenXiangComboBox.Items.Clear();

            // If no fenbu is selected or it has no subclasses, zhifenbu stays empty, and so does
            // fenxiang below it.
            ComboBoxItem<InfoNum> selectedItem = FenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            if (selectedItem?.Tag?.SubClasses?.Count > 0)
            {
                foreach (InfoNum item in selectedItem.Tag.SubClasses)
                {
                    ZhiFenBuComboBox.Items.Add(new ComboBoxItem<InfoNum>(item, item.Code + item.Name));
                }

                int index = !string.IsNullOrEmpty(selectedCode)
                    ? ComboBoxUtils.GetIndex<ComboBoxItem<InfoNum>>(ZhiFenBuComboBox, m => m.Tag.Code == selectedCode)
                    : -1;
                // Picks the zhifenbu whose Code matches the given code; an index of -1 falls back
                // to the first entry.
                ZhiFenBuComboBox.SelectedIndex = Math.Max(index, 0);
            }
        }

        /// <summary>
        /// 绑定分项
        /// </summary>
        /// <param name="selectedCode">选择要选择的代号</param>
        private void BindFenXiang(string selectedCode = null)
        {
            // Only fenxiang is cleared here, since it is the one level below zhifenbu.
            FenXiangComboBox.Items.Clear();

            ComboBoxItem<InfoNum> selectedItem = ZhiFenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            if (selectedItem?.Tag?.SubClasses?.Count > 0)
            {
                foreach (InfoNum item in selectedItem.Tag.SubClasses)
                {
                    FenXiangComboBox.Items.Add(new ComboBoxItem<InfoNum>(item, item.Code + item.Name));
                }

                int index = !string.IsNullOrEmpty(selectedCode)
                    ? ComboBoxUtils.GetIndex<ComboBoxItem<InfoNum>>(FenXiangComboBox, m => m.Tag.Code == selectedCode)
                    : -1;
                // Picks the fenxiang whose Code matches the given code; an index of -1 falls back
                // to the first entry.
                FenXiangComboBox.SelectedIndex = Math.Max(index, 0);
            }
        }

        /// <summary>
        ///     确认
        /// </summary>
        private void Submit()
        {
            // Checks run top to bottom. The first failure shows a message, focuses that control
            // and returns before anything is written, so the dialog stays open.
            string project = ProjectComboBox.Text;
            ComboBoxItem<InfoNum> fenbuItem = FenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            ComboBoxItem<InfoNum> zhifenbuItem = ZhiFenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            ComboBoxItem<InfoNum> fenxiangItem = FenXiangComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            string xuhao = XuHaoTextBox.Text;

            if (string.IsNullOrEmpty(project))
            {
                MessageBoxDialog.Show("请填写单位工程", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                ProjectComboBox.Focus();
                return;
            }
            if (fenbuItem == null)
            {
                MessageBoxDialog.Show("请选择分部", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                FenBuComboBox.Focus();
                return;
            }
            if (zhifenbuItem == null)
            {
                MessageBoxDialog.Show("请选择子分部", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                ZhiFenBuComboBox.Focus();
                return;
            }
            if (fenxiangItem == null)
            {
                MessageBoxDialog.Show("请选择分项", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                FenXiangComboBox.Focus();
                return;
            }
            if (string.IsNullOrEmpty(xuhao))
            {
                MessageBoxDialog.Show("请填写序号", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                XuHaoTextBox.Focus();
                return;
            }
            else
            {
                int xh;
                // A numeric entry is zero-padded to three digits: "5" becomes "005", "12" becomes
                // "012", "1234" stays "1234" and "-5" becomes "-005". Non-numeric text such as
                // "A1" is kept as typed.
                if (int.TryParse(xuhao, out xh))
                {
                    xuhao = xh.ToString("D3");
                }
            }

            string fenbu = fenbuItem.Tag.Code;
            string zhifenbu = zhifenbuItem.Tag.Code;
            string fenxiang = fenxiangItem.Tag.Code;
            // These variables are what the Shown handler reads on the next opening to restore the
            // same selections.
            CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_project", project);
            CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_fenbu", fenbu);
            CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_zhifenbu", zhifenbu);
            CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_fenxiang", fenxiang);
            CellUtils.SetStringVarContent(_cell, "infonum_yn_fj_shi_xuhao", xuhao);

            //相似名称
            string similarName = string.Format("{0}-{1}-{2}-{3}", project, fenbu, zhifenbu, fenxiang);
            //插入单元格
            CellUtils.SetCellString(_cell, _position, string.Format("{0}-{1}", similarName, xuhao));


            // The action receives an empty first argument and the project. By this point the
            // project is already known to be non-empty.
            _yunNanMaterialInfoAction?.Invoke("", project ?? "");

            // The edit is saved on the cell before the dialog closes.
            _cell.SaveEdit();
            Close();
        }

        private void YuanShiNumber2021Dialog_Shown(object sender, EventArgs e)
        {
            // Stored variables take precedence; each empty one falls back to the default from the
            // constructor's table code or sequence argument.
            string fenbuCode = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_fenbu");
            string zhifenbuCode = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_zhifenbu");
            string fenxiangCode = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_fenxiang");
            string xuhao = CellUtils.GetStringVarContent(_cell, "infonum_yn_fj_shi_xuhao");

            if (string.IsNullOrEmpty(fenbuCode)) fenbuCode = _defaultFenBu;
            if (string.IsNullOrEmpty(zhifenbuCode)) zhifenbuCode = _defaultZhiFenBu;
            if (string.IsNullOrEmpty(fenxiangCode)) fenxiangCode = _defaultFenXiang;
            // Only a stored sequence number is padded here. A default such as "5" shows as typed,
            // and Submit pads it later.
            if (string.IsNullOrEmpty(xuhao)) xuhao = _defaultXuhao;
            else
            {
                int xh;
                if (int.TryParse(xuhao, out xh))
                {
                    xuhao = xh.ToString("D3");
                }
            }
            //绑定工程（项目名称）
            BindProject();
            //绑定分部
            BindFenBu(fenbuCode);
            //绑定子分部
            BindZhiFenBu(zhifenbuCode);
            //绑定分项
            BindFenXiang(fenxiangCode);
            // The text box gets the padded stored number or the raw default.
            XuHaoTextBox.Text = xuhao;

            //分部
            FenBuComboBox.SelectedIndexChanged += (a, b) =>
            {
                BindZhiFenBu();
            };
            //子分部
            ZhiFenBuComboBox.SelectedIndexChanged += (a, b) =>
            {
                BindFenXiang();
            };
        }

        /// <summary>
        /// Enter handling from the base dialog goes through the same Submit as the button.
        /// </summary>
        protected override void EnterHandler()
        {
            Submit();
        }

        /// <summary>
        /// The button is not bound to a DialogResult, so the dialog closes only through Submit's
        /// Close after validation passes.
        /// </summary>
        private void SubmitButton_Click(object sender, EventArgs e)
        {
            Submit();
        }
    }
}
