/*
 * A bus command that builds a folder from a wbs code, a UniteMbNodeModel node, a name and a sort
 * number, and returns a FolderModel.
 */
using SyroRex.Bus;
using GarroRa.Commands.Apis.Info;
using GarroRa.Models;

namespace GarroRa.Commands2.Wbs1Datas
{
    /// <summary>
    /// 创建目录
    /// </summary>
    class CreateFolderCommand : Command
    {
        public string wbsCode { get; set; }
        public UniteMbNodeModel MbNode { get; set; }
        public string Name { get; set; }
        public int SortNo { get; set; }
        public FolderModel ReturnFolder { get; set; }
    }
}
