/*
 * Bus command saving a string-to-string link settings map under one WbsCode.
 */
using System.Collections.Generic;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Wbs1
{
    internal class SaveWbsLinkSettingCommand : Command
    {
        public string WbsCode { get; set; }

        public Dictionary<string, string> LinkSettings { get; set; }
    }
}
