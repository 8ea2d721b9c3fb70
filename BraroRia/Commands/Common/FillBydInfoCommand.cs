/*
 * Passes a cell control with ready-built work-name and table-name settings objects instead of
 * delegates, plus a title flag and title text.
 */
using SyroRex.Bus;
using BraroRia.BaoYan;

namespace BraroRia.Commands.Common
{
    public class FillBydInfoCommand : Command
    {
        public AxCELL50LibU.AxCell Cell { get; set; }
        public BydWorkNameDataSettings BydWorkNameDataSettingsModel { get; set; }
        public BydTableNameDataSettings BydTableNameDataSettingsModel { get; set; }
        public bool FillTableTitle { get; set; }
        public string TableTitle { get; set; }
    }
}
