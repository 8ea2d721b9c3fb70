using System.Collections.Generic;
using SyroRex.Delegates;

namespace SyroRex.Models
{
    /// <summary>
    /// 下拉框选项：Tag 为数据，显示文字由 ToString 给出
    /// </summary>
    public class ComboBoxItem<T>
    {
        private readonly string _text;

        public ComboBoxItem(T tag, string text)
        {
            Tag = tag;
            _text = text;
        }

        public T Tag { get; private set; }

        public override string ToString()
        {
            return _text;
        }

        /// <summary>
        /// 按数据列表生成选项列表，getText 给出每项的显示文字
        /// </summary>
        public static List<ComboBoxItem<T>> CreateList(IEnumerable<T> list, XFunc<string, T> getText)
        {
            var items = new List<ComboBoxItem<T>>();
            if (list != null)
            {
                foreach (T item in list)
                {
                    items.Add(new ComboBoxItem<T>(item, getText(item)));
                }
            }
            return items;
        }
    }
}
