/*
 * Bus command looking up a config entry by SjbCode into returnModel.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.Sjbconfig
{
    internal class GetSjbconfigCommand : Command
    {
        public string SjbCode { get; set; }

        public SjbconfigModel returnModel { get; set; }
    }
}
