/*
 * Bus command with no inputs; ReturnLinkSetting is a string-to-string map.
 */
using System.Collections.Generic;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Wbs1
{
    internal class GetDefaultLinkSettingCommand : Command
    {
        public Dictionary<string, string> ReturnLinkSetting { get; set; }
    }
}
