/*
 * Bus command returning print margins as four ints in ReturnInfo.
 */
namespace GarroRa.Commands.AppSettings
{
    internal class GetPrintMarginCommand : SyroRex.Bus.Command
    {
        public MarginModel ReturnInfo { get; set; }

        /// <summary>
        /// Same shape as SavePrintMarginCommand.MarginModel, but a separate type.
        /// </summary>
        public class MarginModel
        {
            public int Up { get; set; }
            public int Down { get; set; }
            public int Left { get; set; }
            public int Right { get; set; }
        }
    }
}
