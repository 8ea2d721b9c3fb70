/*
 * A bus command that sends a unit project id with a string-to-string dictionary, the same shape as
 * GetLinkSettingsCommand's result.
 */
using SyroRex.Bus;
using System.Collections.Generic;

namespace GarroRa.Commands.Apis.Common
{
    /// <summary>
    /// 保存资料属性配置
    /// </summary>
    class SaveLinkSettingsCommand : Command
    {
        public long UnitProjectId { get; set; }
        public Dictionary<string, string> LinkAndSettings { get; set; }
    }
}
