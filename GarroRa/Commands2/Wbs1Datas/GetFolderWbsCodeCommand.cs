/*
 * The single-result counterpart of GetFolderByWbsCommand: one WBS code goes in and one
 * WbsNodeFolder comes out.
 */
using SyroRex.Bus;
using GarroRa.Models.Wbs1;

namespace GarroRa.Commands2.Wbs1Datas
{
    /// <summary>
    /// 根据wbs编码获取目录
    /// </summary>
    class GetFolderWbsCodeCommand : Command
    {
        public string WbsCode { get; set; }

        public WbsNodeFolder ReturnFolder { get; set; }
    }
}
