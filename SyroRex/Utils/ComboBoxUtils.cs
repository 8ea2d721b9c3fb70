using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SyroRex.Models;

namespace SyroRex.Utils
{
    /// <summary>
    /// 下拉框帮助类，选项一般为 ComboBoxItem&lt;T&gt;
    /// </summary>
    public static class ComboBoxUtils
    {
        /// <summary>
        /// 第一个满足条件的选项的下标，没有时为 -1。
        /// 不是扩展方法，using static 导入后可直接调用；扩展写法见 ComboBoxExtensions.GetIndex
        /// </summary>
        public static int GetIndex<TItem>(ComboBox comboBox, Predicate<TItem> match)
        {
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                if (match((TItem)comboBox.Items[i]))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 同 GetIndex&lt;TItem&gt;，但不写选项类型：选项以 dynamic 交给 match
        /// </summary>
        public static int GetIndex(ComboBox comboBox, Predicate<dynamic> match)
        {
            return GetIndex<object>(comboBox, match);
        }

        /// <summary>
        /// 用选项列表替换下拉框的选项（逐个加入 Items，不用 DataSource，
        /// 同一个列表绑定到几个下拉框时它们的选择互不影响）。
        /// selectMatch 不为空时选中第一个满足条件的选项
        /// </summary>
        public static void BindList<T>(ComboBox comboBox, List<ComboBoxItem<T>> list, Predicate<ComboBoxItem<T>> selectMatch)
        {
            comboBox.BeginUpdate();
            try
            {
                comboBox.Items.Clear();
                if (list != null)
                {
                    foreach (var item in list)
                    {
                        comboBox.Items.Add(item);
                    }
                }
            }
            finally
            {
                comboBox.EndUpdate();
            }
            if (selectMatch != null)
            {
                comboBox.SelectedIndex = GetIndex(comboBox, selectMatch);
            }
        }

        /// <summary>
        /// 选中第一个满足条件的选项（选项以 dynamic 交给 match），没有满足的时不选中任何项
        /// </summary>
        public static void SetSelect(ComboBox comboBox, Predicate<dynamic> match)
        {
            comboBox.SelectedIndex = GetIndex(comboBox, match);
        }
    }
}
