/*
 * A dialog for picking a hierarchical item code, stored in and written to an AxCell sheet. When
 * shown, it reads six string variables from the cell and restores the selections from them. The
 * lists cascade from type to FenBu to ZhiFenBu to FenXiang, and the unit project list stands
 * alone. Submit checks that every list has a selection and the sequence number is filled in. It
 * then writes the codes back to those variables, writes a composed number to the cell position,
 * calls SaveEdit on the cell and closes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using NortaNia;
using NortaNia.Models;
using SyroRex.Models;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using AxCELL50LibU;
using WelvoZo.Utils;

namespace WelvoZo.Forms.NumberSelectors.HeBeiShiZheng
{
    public partial class JianNumberDialog : DialogBase
    {
        /// <summary>
        /// The cell is used both ways: its string variables hold the last chosen codes, and it
        /// receives the composed number.
        /// </summary>
        private AxCell _cell;
        /// <summary>
        /// The place where Submit writes the composed number.
        /// </summary>
        private CellPosition _position;
        /// <summary>
        /// The fallback sequence number, used only when the cell holds no stored xuhao.
        /// </summary>
        private string _defaultXuhao;
        public JianNumberDialog(AxCell cell, CellPosition position, string xuhao)
        {
            // The constructor only stores its arguments; nothing is read from the cell until the
            // Shown event.
            InitializeComponent();

            _defaultXuhao = xuhao;
            _cell = cell;
            _position = position;
        }
        #region 绑定下拉菜单
        /* 绑定单位工程下拉菜单 */
        private void BindUnitProject(string selectedCode = null)
        {
            // The list is cleared first so that rebinding never duplicates entries.
            UnitProjectComboBox.Items.Clear();

            var items = InfoNum.GetHeBeiShiZhengUnitProject();
            // If the source is null or empty, the list stays empty and Submit later stops with the
            // unit project prompt.
            if (items?.Count > 0)
            {
                foreach (var item in items)
                {
                    // The display text is the code followed by the name, so code "01" and name
                    // "Foo" show as "01Foo". The InfoNum is kept as the Tag for Submit and for
                    // index lookup.
                    UnitProjectComboBox.Items.Add(new ComboBoxItem<InfoNum>(item, item.Code + item.Name));
                }

                var index = !string.IsNullOrEmpty(selectedCode)
                    ? ComboBoxUtils.GetIndex<ComboBoxItem<InfoNum>>(UnitProjectComboBox, m => m.Tag.Code == selectedCode)
                    : -1;
                // A negative index falls back to the first entry, so an empty selectedCode gives
                // -1 and then 0.
                UnitProjectComboBox.SelectedIndex = Math.Max(index, 0);
            }
        }

        /* 绑定类型下拉菜单 */
        private void BindLeiXing(string selectedCode = null)
        {
            LeiXingComboBox.Items.Clear();

            // The three lower lists are cleared because their contents depend on the selected
            // type. BindFenBu and the later calls refill them.
            FenBuComboBox.Items.Clear();
            ZhiFenBuComboBox.Items.Clear();
            FenXiangComboBox.Items.Clear();

            var items = InfoNum.GetHeBeiShiZhengUnitClass();
            if (items?.Count > 0)
            {
                foreach (var item in items)
                {
                    LeiXingComboBox.Items.Add(new ComboBoxItem<InfoNum>(item, item.Code + item.Name));
                }

                var index = !string.IsNullOrEmpty(selectedCode)
                    ? ComboBoxUtils.GetIndex<ComboBoxItem<InfoNum>>(LeiXingComboBox, m => m.Tag.Code == selectedCode)
                    : -1;
                LeiXingComboBox.SelectedIndex = Math.Max(index, 0);
            }
        }

        /* 绑定分部工程下拉菜单 */
        private void BindFenBu(string selectedCode = null)
        {
            FenBuComboBox.Items.Clear();

            ZhiFenBuComboBox.Items.Clear();
            FenXiangComboBox.Items.Clear();

            // The entries come from the SubClasses of the selected type. With no type selected, or
            // no SubClasses, this list and the lists below it stay empty.
            var leixing = LeiXingComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            if (leixing?.Tag?.SubClasses?.Count > 0)
            {
                foreach (var item in leixing.Tag.SubClasses)
                {
                    FenBuComboBox.Items.Add(new ComboBoxItem<InfoNum>(item, item.Code + item.Name));
                }

                var index = !string.IsNullOrEmpty(selectedCode)
                    ? ComboBoxUtils.GetIndex<ComboBoxItem<InfoNum>>(FenBuComboBox, m => m.Tag.Code == selectedCode)
                    : -1;
                // Once the Shown handlers are attached, this assignment fires BindZhiFenBu with no
                // code, so a user change resets the lower lists to their first entries.
                FenBuComboBox.SelectedIndex = Math.Max(index, 0);
            }
        }

        /* 绑定子分部工程下拉菜单 */
        private void BindZhiFenBu(string selectedCode = null)
        {
            ZhiFenBuComboBox.Items.Clear();
            FenXiangComboBox.Items.Clear();

            var fenbu = FenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            if (fenbu?.Tag?.SubClasses?.Count > 0)
            {
                foreach (var item in fenbu.Tag.SubClasses)
                {
                    ZhiFenBuComboBox.Items.Add(new ComboBoxItem<InfoNum>(item, item.Code + item.Name));
                }

                var index = !string.IsNullOrEmpty(selectedCode)
                    ? ComboBoxUtils.GetIndex<ComboBoxItem<InfoNum>>(ZhiFenBuComboBox, m => m.Tag.Code == selectedCode)
                    : -1;
                ZhiFenBuComboBox.SelectedIndex = Math.Max(index, 0);
            }
        }

        /// <summary>
        /// The deepest level, so there are no child lists to clear.
        /// </summary>
        private void BindFenXiang(string selectedCode = null)
        {
            FenXiangComboBox.Items.Clear();
            var zhifenbu = ZhiFenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            if (zhifenbu?.Tag?.SubClasses?.Count > 0)
            {
                foreach (var item in zhifenbu.Tag.SubClasses)
                {
                    FenXiangComboBox.Items.Add(new ComboBoxItem<InfoNum>(item, item.Code + item.Name));
                }

                var index = !string.IsNullOrEmpty(selectedCode)
                    ? ComboBoxUtils.GetIndex<ComboBoxItem<InfoNum>>(FenXiangComboBox, m => m.Tag.Code == selectedCode)
                    : -1;
                FenXiangComboBox.SelectedIndex = Math.Max(index, 0);
            }
        }
        #endregion
        private void Submit()
        {
            var unitProject = this.UnitProjectComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            var leiXing = this.LeiXingComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            var fenbu = this.FenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            var zhifenbu = this.ZhiFenBuComboBox.SelectedItem as ComboBoxItem<InfoNum>;
            var fenxiang = this.FenXiangComboBox.SelectedItem as ComboBoxItem<InfoNum>;

            var XuHao = this.XuHaoTextBox.Text;

            // The checks run in the order type, unit project, FenBu, ZhiFenBu, FenXiang, then
            // sequence number. The first one missing shows its prompt, focuses its control and
            // ends Submit without writing anything.
            if (leiXing == null)
            {
                MessageBoxDialog.Show("请选择类型", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.LeiXingComboBox.Focus();
                return;
            }

            if (unitProject == null)
            {
                MessageBoxDialog.Show("请选择子单位工程", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.UnitProjectComboBox.Focus();
                return;
            }

            if (fenbu == null)
            {
                MessageBoxDialog.Show("请选择分部工程", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.FenBuComboBox.Focus();
                return;
            }

            if (zhifenbu == null)
            {
                MessageBoxDialog.Show("请选择子分部工程", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.ZhiFenBuComboBox.Focus();
                return;
            }

            if (fenxiang == null)
            {
                MessageBoxDialog.Show("请选择分项工程", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.FenXiangComboBox.Focus();
                return;
            }

            // Only an empty string is rejected, so whitespace or non-numeric text is accepted as
            // it is.
            if (string.IsNullOrEmpty(XuHao)) {
                MessageBoxDialog.Show("请填写序号", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.XuHaoTextBox.Focus();
                return;
            }

            /* 组合成要写入到cell里的内容 */
            string lxStr = leiXing.Tag.Code;
            string unitProjectStr = unitProject.Tag.Code;
            string fenbuStr = fenbu.Tag.Code;
            string zhifenbuStr = zhifenbu.Tag.Code;
            string fenxiangStr = fenxiang.Tag.Code;

            // Each code is saved under a fixed variable name. The Shown handler reads the same six
            // names to restore the selections next time.
            CellUtils.SetStringVarContent(_cell, "infonum_hb_sz_j_leixing", lxStr);
            CellUtils.SetStringVarContent(_cell, "infonum_hb_sz_j_unitproject", unitProjectStr);
            CellUtils.SetStringVarContent(_cell, "infonum_hb_sz_j_fenbu", fenbuStr);
            CellUtils.SetStringVarContent(_cell, "infonum_hb_sz_j_zhifenbu", zhifenbuStr);
            CellUtils.SetStringVarContent(_cell, "infonum_hb_sz_j_fenxiang", fenxiangStr);
            CellUtils.SetStringVarContent(_cell, "infonum_hb_sz_j_xuhao", XuHao);

            // The type code is stored but not part of the cell text. Unit project "A", FenBu "01",
            // ZhiFenBu "02", FenXiang "03" and sequence "5" give "A010203-5".
            string content = unitProjectStr + fenbuStr + zhifenbuStr + fenxiangStr + '-' + XuHao;
            CellUtils.SetCellString(_cell, _position, content);
            // SaveEdit is called only after the variables and the cell string are all set.
            _cell.SaveEdit();

            Close();
        }

        private void JianNumberDialog_Shown(object sender, EventArgs e)
        {
            /* 类型 */
            var leixing = CellUtils.GetStringVarContent(_cell, "infonum_hb_sz_j_leixing");

            /* 子单位工程 */
            var unitProject = CellUtils.GetStringVarContent(_cell, "infonum_hb_sz_j_unitproject");

            /* 分部 */
            var fenbu = CellUtils.GetStringVarContent(_cell, "infonum_hb_sz_j_fenbu");

            /* 子分部 */
            var zhifenbu = CellUtils.GetStringVarContent(_cell, "infonum_hb_sz_j_zhifenbu");

            /* 分项 */
            var fenxiang = CellUtils.GetStringVarContent(_cell, "infonum_hb_sz_j_fenxiang");

            /* 序号 */
            var xuhao = CellUtils.GetStringVarContent(_cell, "infonum_hb_sz_j_xuhao");
            // A sequence number stored in the cell wins over the value passed to the constructor.
            if (string.IsNullOrEmpty(xuhao))
            {
                xuhao = _defaultXuhao;
            }
            XuHaoTextBox.Text = xuhao;

            /* 绑定下拉菜单 */
            BindUnitProject(unitProject);
            // Each Bind call reads its parent list's SelectedItem, so these calls must stay in
            // parent-to-child order.
            BindLeiXing(leixing);
            BindFenBu(fenbu);
            BindZhiFenBu(zhifenbu);
            BindFenXiang(fenxiang);

            /* 事件处理 */
            LeiXingComboBox.SelectedIndexChanged += (a, b) =>
            {
                /* 绑定分部 */
                BindFenBu();
            };
            // The handlers are attached only after the initial binding. Attached earlier, each
            // SelectedIndex assignment during restoring would trigger extra rebinds with no code.
            FenBuComboBox.SelectedIndexChanged += (a, b) =>
            {
                /* 绑定子分部 */
                BindZhiFenBu();
            };

            ZhiFenBuComboBox.SelectedIndexChanged += (a, b) =>
            {
                /* 绑定分项 */
                BindFenXiang();
            };
        }
        #region 事件处理
        protected override void EnterHandler()
        {
            // The base dialog's enter handling goes through the same validation and write path as
            // the OK button.
            Submit();
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            Submit();
        }
        #endregion
    }
}
