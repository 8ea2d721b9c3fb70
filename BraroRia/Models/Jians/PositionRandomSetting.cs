/*
 * A RandomSetting tied to one cell position, with no added logic.
 */
using NortaNia.Models;

namespace BraroRia.Models.Jians
{
    public class PositionRandomSetting : RandomSetting
    {
        public CellPosition Position { get; set; }
    }
}
