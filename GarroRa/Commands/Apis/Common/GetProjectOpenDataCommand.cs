/*
 * A bus command that sends a project id and holds an OpenProjectModel result, which this class
 * never sets.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.Common
{
    /// <summary>
    /// 获取项目的打开时默认数据
    /// </summary>
    class GetProjectOpenDataCommand : Command
    {
        public long ProjectId { get; set; }

        public OpenProjectModel ReturnData { get; set; }
    }
}
