/*
 * Bus command naming the one WbsCode whose link setting is to be removed.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Wbs1
{
    internal class RemoveWbsLinkSettingCommand : Command
    {
        public string WbsCode { get; set; }
    }
}
