/*
 * Data-free bus command with an empty constructor that sets nothing.
 */
using SyroRex.Bus;

namespace GarroRa.Commands2.MbForms
{
    /// <summary>
    /// 刷新自定义目录命令
    /// </summary>
    class ReloadSelfMbCommand : Command
    {
        public ReloadSelfMbCommand()
        {

        }
    }
}
