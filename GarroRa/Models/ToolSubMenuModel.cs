/*
 * Describes a sub-menu entry as a reduced ToolMenuModel: separator flag, name, image and command,
 * with no key, sizes or further nesting.
 */
namespace GarroRa.Models
{
    public class ToolSubMenuModel
    {
        public bool IsSeparator { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
        public ClientCommand Command { get; set; }
    }
}
