/*
 * Carries a cell control, the project names to act on, delegates that yield attachment-page bytes
 * and a title, decimal counts, a pass-percent start and end, and a failure icon type that defaults
 * to ShanJiaoXing.
 */
using System.Collections.Generic;
using SyroRex.Bus;
using SyroRex.Delegates;
using BraroRia.Formulas;

namespace BraroRia.Commands.JianGDs
{
    public class BuildProjectsRandomValueCommand : Command
    {
        public AxCELL50LibU.AxCell Cell { get; set; }
        public List<string> ProjectNames { get; set; }
        public XFunc<byte[]> GetAttachmentPageCellFunc { get; set; }
        public XFunc<string> GetJianTitleFunc { get; set; }
        public int PassDecimalPoint { get; set; }
        public int RandomDecimalDigits { get; set; }
        public int RandomLess2DecimalDigits { get; set; }
        public int RandomPassPercentStart { get; set; }
        public int RandomPassPercentEnd { get; set; }
        public RandomFailNumberIconType RandomFailNumberIcon { get; set; } = RandomFailNumberIconType.ShanJiaoXing;
    }
}
