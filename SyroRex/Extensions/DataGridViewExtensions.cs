using System.Windows.Forms;
using SyroRex.Utils;

namespace SyroRex.Extensions
{
    public static class DataGridViewExtensions
    {
        /// <summary>
        /// 选中单元格中的第一个，没有选中时为 null
        /// </summary>
        public static DataGridViewCell GetFirstOrDefault(this DataGridViewSelectedCellCollection source)
        {
            return (DataGridViewCell)CollectionUtils.GetFirstOrDefault(source);
        }
    }
}
