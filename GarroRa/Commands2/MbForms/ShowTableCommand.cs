using SyroRex.Bus;

namespace GarroRa.Commands2.MbForms
{
    /// <summary>
    /// 表格不能显示时，中间区域回到默认页面
    /// </summary>
    internal class ShowTableCommand : Command
    {
    }
}
