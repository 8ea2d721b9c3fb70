using Newtonsoft.Json;
using SyroRex.Bus;
using SyroRex.Ioc;
using GarroRa.Commands2.Ai;
using GarroRa.Commands2.Commons;
using GarroRa.Utils;
using AppContext = SyroRex.AppContext;

namespace GarroRa.Handlers2
{
    /// <summary>
    /// 表格AI问答：问题（模板节点、资料和单元格内容）交给右边的 AI 网页选项卡，选中该选项卡并调用页面脚本 cellAsk，
    /// 回答由页面给出。没有 AI 选项卡时不做任何事。
    /// </summary>
    internal class AiHandlers :
        ICommandHandler<CellAskCommand>
    {
        private IContainer _container;

        private ICommandSender _commandSender => _container.GetObject<ICommandSender>();

        public AiHandlers()
        {
            _container = AppContext.Container;
        }

        public void Handle(CellAskCommand command)
        {
            _commandSender.Send(new InvokeRightTabPageJsCommand()
            {
                TabKey = RightTabKeys.AiKey,
                JsCommandType = "cellAsk",
                JsCommandData = JsonConvert.SerializeObject(command),
            });
        }
    }
}
