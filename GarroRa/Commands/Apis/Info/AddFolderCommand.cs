/*
 * A bus command with the inputs for a new folder and a long ReturnId result.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.Info
{
    class AddFolderCommand : Command
    {
        public bool OfficialMb { set; get; }
        public long MbNodeId { get; set; }
        public long UnitProjectId { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Defaults to 0 when the caller leaves it unset; ReturnId does the same.
        /// </summary>
        public int SortNo { get; set; }
        // 命令执行结果···来自服务端的返回结果
        public long ReturnId { get; set; }
    }
}
