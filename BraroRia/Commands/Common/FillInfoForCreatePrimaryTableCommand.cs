/*
 * Command data for building a primary table: a cell control, a fixed part name, three delegates
 * that each yield one project-info string when invoked, and a work-name settings object.
 */
using SyroRex.Bus;
using SyroRex.Delegates;
using BraroRia.BaoYan;

namespace BraroRia.Commands.Common
{
    public class FillInfoForCreatePrimaryTableCommand : Command
    {
        public AxCELL50LibU.AxCell Cell { get; set; }
        public string PartName { get; set; }
        public XFunc<string> GetProjectInfoFbfxName { get; set; }
        public XFunc<string> GetProjectInfoFbfxNumber { get; set; }
        public XFunc<string> GetProjectInfoFbfxBuZiName { get; set; }
        public BydWorkNameDataSettings PrimaryWorkNameDataSettingsModel { get; set; }
    }
}
