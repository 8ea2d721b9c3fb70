/*
 * Shares its class name with the Wbs1Datas CreateInfoCommand but sits in another namespace; it
 * sends a UniteMbNodeModel, an optional example cell info id and a folder name.
 */
using SyroRex.Bus;
using SyroRex.Utils;
using GarroRa.Commands.Apis.Info;
using GarroRa.Models;
using GarroRa.Utils;

namespace GarroRa.Commands2.WbsForms
{
    /// <summary>
    /// 创建过程资料(不创建文件夹)
    /// </summary>
    class CreateInfoCommand : Command
    {
        public UniteMbNodeModel MbNode { get; set; }
        public long? ExampleCellInfoId { get; set; }
        public string WithCreateFolderName { get; set; }
    }
}
