/*
 * Bus command naming the AxCell whose Yuan check situation is targeted.
 */
using AxCELL50LibU;
using SyroRex.Bus;

namespace BraroRia.Commands.Yuans
{
    public class ClearYuanCheckSituationCommand : Command
    {
        public AxCell Cell { get; set; }
    }
}
