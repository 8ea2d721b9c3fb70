/*
 * Describes one toolbar menu entry with a key, separator flag, name, image, optional width and
 * font size, a ClientCommand and optional sub-menus. Width and FontSize stay null when unset.
 */
using System.Collections.Generic;

namespace GarroRa.Models
{
    public class ToolMenuModel
    {
        public string Key { get; set; }
        public bool IsSeparator { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
        public int? Width { get; set; }
        public int? FontSize { get; set; }
        public ClientCommand Command { get; set; }

        public List<ToolSubMenuModel> SubMenus { get; set; }
    }
}
