/*
 * Bus command carrying print margins (Up, Down, Left, Right) to be saved.
 */
namespace GarroRa.Commands.AppSettings
{
    internal class SavePrintMarginCommand : SyroRex.Bus.Command
    {
        public MarginModel Margin { get; set; }

        /// <summary>
        /// Separate type from GetPrintMarginCommand.MarginModel despite identical members.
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
