using System.Runtime.InteropServices;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using SyroRex.Bus;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WebViews;
using GarroRa.Commands2.Commons;
using GarroRa.Models;

namespace GarroRa.Utils
{
    /// <summary>
    /// 网页的通用宿主对象（window.external）：页面通过它读取当前显示的内容、切换或刷新右边选项卡、
    /// 调用右边页面的脚本、执行客户端指令。各调用都转成总线上的命令。
    /// </summary>
    [ComVisible(true)]
    public class CommonWebBrowserScriptObject : WebBrowserScriptExecuter
    {
        private readonly ICommandSender _commandSender;
        private readonly IEventPublisher _eventPublisher;
        private readonly ILog _log;

        /// <summary>
        /// 返回给页面的数据：属性名为 camelCase，和页面传来的数据（ServerJsDataUtils）一致
        /// </summary>
        private static readonly JsonSerializerSettings _pageJsonSettings = new JsonSerializerSettings()
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver()
        };

        /// <param name="webView">所在的网页视图；为空时由 IWebView.BindHostObject 设置</param>
        public CommonWebBrowserScriptObject(ICommandSender commandSender, IEventPublisher eventPublisher, Form form, ILogFactory logFactory = null, IWebView webView = null)
            : base(form)
        {
            _commandSender = commandSender;
            _eventPublisher = eventPublisher;
            _log = logFactory?.Create<CommonWebBrowserScriptObject>();
            if (webView != null)
            {
                SetWebView(webView);
            }
        }

        /// <param name="log">记录页面调用出错的日志；为空时用 logFactory 创建</param>
        public CommonWebBrowserScriptObject(IWebView webView, ICommandSender commandSender, IEventPublisher eventPublisher, Form form, ILogFactory logFactory, ILog log = null)
            : this(commandSender, eventPublisher, form, logFactory, webView)
        {
            if (log != null)
            {
                _log = log;
            }
        }

        /// <summary>
        /// 当前显示的单位工程、模板节点和表格（JSON），没有时各项为 null
        /// </summary>
        public string GetCurrentShowInfo()
        {
            var showInfo = _commandSender.SendAndGetResult<GetCurrentShowInfoCommand.ShowInfoModel, GetCurrentShowInfoCommand>(new GetCurrentShowInfoCommand(), m => m.ReturnInfo);
            return JsonConvert.SerializeObject(showInfo, _pageJsonSettings);
        }

        /// <summary>
        /// 切换到右边 key 对应的选项卡
        /// </summary>
        public void ShowRightTab(string key)
        {
            _commandSender.Send(new ShowRightTabCommand() { Key = key });
        }

        /// <summary>
        /// 重新加载右边 key 对应的网页选项卡
        /// </summary>
        public void ReloadRightTabPage(string key)
        {
            _commandSender.Send(new ReloadRightTabPageCommand() { Key = key });
        }

        /// <summary>
        /// 切换到右边 tabKey 对应的选项卡，并调用其页面的脚本
        /// </summary>
        public void InvokeRightTabPageJs(string tabKey, string jsCommandType, string jsCommandData)
        {
            _commandSender.Send(new InvokeRightTabPageJsCommand()
            {
                TabKey = tabKey,
                JsCommandType = jsCommandType,
                JsCommandData = jsCommandData
            });
        }

        /// <summary>
        /// 执行客户端指令，指令代码见 Models.ServerCommands.CommandCodes。出错时记日志后抛给页面
        /// </summary>
        public void ExecuteClientCommand(string commandCode, string commandParameter)
        {
            try
            {
                _commandSender.Send(new ExecuteClientCommand()
                {
                    ClientCommand = new ClientCommand()
                    {
                        CommandCode = commandCode,
                        CommandParameter = commandParameter
                    }
                });
            }
            catch (System.Exception ex)
            {
                _log?.Error(ex);
                throw;
            }
        }
    }
}
