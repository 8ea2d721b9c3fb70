using System;
using System.Windows.Forms;
using SyroRex.Utils;

namespace SyroRex.Extensions
{
    public static class ComboBoxExtensions
    {
        /// <summary>
        /// 第一个满足条件的选项的下标，没有时为 -1，见 ComboBoxUtils.GetIndex
        /// </summary>
        public static int GetIndex<TItem>(this ComboBox comboBox, Predicate<TItem> match)
        {
            return ComboBoxUtils.GetIndex(comboBox, match);
        }
    }
}
