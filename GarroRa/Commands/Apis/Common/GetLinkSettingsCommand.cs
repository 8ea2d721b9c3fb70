/*
 * A bus command that sends a unit project id; its string-to-string dictionary result stays null
 * until something outside this class assigns it.
 */
using SyroRex.Bus;
using System.Collections.Generic;

namespace GarroRa.Commands.Apis.Common
{
    /// <summary>
    /// 获取资料属性配置
    /// </summary>
    class GetLinkSettingsCommand : Command
    {
        public long UnitProjectId { get; set; }

        public Dictionary<string, string> ReturnLinkAndSettings { get; set; }
    }
}
