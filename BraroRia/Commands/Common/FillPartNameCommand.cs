/*
 * Holds a subset of FillInfoForCreatePrimaryTableCommand's inputs: the cell control, the part
 * name, one project-info delegate and the work-name settings object.
 */
using SyroRex.Bus;
using SyroRex.Delegates;
using BraroRia.BaoYan;

namespace BraroRia.Commands.Common
{
    public class FillPartNameCommand : Command
    {
        public AxCELL50LibU.AxCell Cell { get; set; }
        public string PartName { get; set; }
        public XFunc<string> GetProjectInfoFbfxBuZiName { get; set; }
        public BydWorkNameDataSettings PrimaryWorkNameDataSettingsModel { get; set; }
    }
}
