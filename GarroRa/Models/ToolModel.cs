/*
 * Holds the toolbar menus and optional default font size and height, which both stay null when
 * unset.
 */
using System.Collections.Generic;

namespace GarroRa.Models
{
    public class ToolModel
    {
        public List<ToolMenuModel> Menus { get; set; }

        /// <summary>
        /// 默认文本大小
        /// </summary>
        public int? FontSize { get; set; }

        /// <summary>
        /// 默认高度
        /// </summary>
        public int? Height { get; set; }
    }
}
