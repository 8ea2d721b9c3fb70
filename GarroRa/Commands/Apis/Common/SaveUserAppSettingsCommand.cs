/*
 * A bus command carrying one string-to-string dictionary of settings; dictionary keys stay unique.
 */
using SyroRex.Bus;
using System.Collections.Generic;

namespace GarroRa.Commands.Apis.Common
{
    /// <summary>
    /// 保存用户偏好设置
    /// </summary>
    class SaveUserAppSettingsCommand : Command
    {
        public Dictionary<string, string> Settings { set; get; }
    }
}
