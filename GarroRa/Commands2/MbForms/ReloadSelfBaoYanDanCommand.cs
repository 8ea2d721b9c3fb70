/*
 * Data-free bus command; the explicit empty constructor sets nothing.
 */
using SyroRex.Bus;

namespace GarroRa.Commands2.MbForms
{
    /// <summary>
    /// 刷新自定义报验单列表命令
    /// </summary>
    class ReloadSelfBaoYanDanCommand : Command
    {
        public ReloadSelfBaoYanDanCommand()
        {
            
        }
    }
}
