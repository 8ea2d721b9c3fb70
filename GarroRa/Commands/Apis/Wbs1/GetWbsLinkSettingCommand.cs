/*
 * Bus command reading the string-to-string link settings for one WbsCode.
 */
using System.Collections.Generic;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Wbs1
{
    internal class GetWbsLinkSettingCommand : Command
    {
        public string WbsCode { get; set; }

        public Dictionary<string, string> ReturnLinkSetting { get; set; }
    }
}
