/*
 * Bus command whose result maps each outer string key to its own string-to-string map.
 */
using System.Collections.Generic;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Wbs1
{
    internal class GetWbsLinkSettingsCommand : Command
    {
        public Dictionary<string, Dictionary<string, string>> ReturnWbsLinkSettings { get; set; }
    }
}
