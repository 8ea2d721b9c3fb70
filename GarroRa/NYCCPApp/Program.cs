using System;
using System.Collections.Generic;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using BraroRia.Handlers;
using BraroRia.Models;
using GarroRa.Commands.Apis.Common;
using GarroRa.Commands.Links;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Identities;
using GarroRa.Commands2.Projects;
using GarroRa.Commands2.Stations;
using GarroRa.Forms;
using GarroRa.Handlers;
using GarroRa.Handlers.Apis;
using GarroRa.Handlers2;
using GarroRa.Models;
using GarroRa.Utils;
using NortaNia;
using SyroRex.Bus;
using SyroRex.Bus.Impls;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WebViews;
using WelvoZo.Forms.Centers;

namespace NYCCPApp
{
    /// <summary>
    /// 程序的启动：建容器和总线，登录（令牌和工程Id取自启动参数或配置），取工程打开数据，注册处理者，
    /// 设置工程状态，建界面并运行主窗体；运行时按心跳间隔向服务端报告（report2），执行服务端下发的指令。
    /// 工程接口地址取自配置 projectApiUrl（登录前的 ClientProjectApiUrlBase），程序中没有固定地址。
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// 启动参数：open_project 工程Id 令牌；或网页启动的 nyccp://open_project?projectId=工程Id&amp;token=令牌；
        /// 没有参数时取配置 projectId、token
        /// </summary>
        public static void Main(string[] args, IWebViewFactory webViewFactory, bool isIE)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            OpenProjectModel openData;
            var mainForm = Setup(args, webViewFactory, isIE, ConfigUtils.GetConfig, out openData);
            var commandSender = SyroRex.AppContext.Container.GetObject<ICommandSender>();
            // 界面线程上未处理的异常交给提示异常命令
            Application.ThreadException += (sender, e) => commandSender.Send(new TipsExceptionCommand { Exception = e.Exception });
            // 主窗体显示后开始心跳，下发的指令要在主窗体上打开窗口
            var heartbeatInterval = openData.HeartbeatInterval;
            mainForm.Shown += (sender, e) => StartHeartbeat(commandSender, heartbeatInterval);
            Application.Run(mainForm);
        }

        /// <summary>
        /// 启动中除消息循环外的一切：返回已接好处理者的主窗体（未显示）。getConfig 按键读配置
        /// </summary>
        internal static MainForm Setup(string[] args, IWebViewFactory webViewFactory, bool isIE, XFunc<string, string> getConfig, out OpenProjectModel openData)
        {
            var container = new SpringContainer();
            var bus = new InProcessBus();
            container.RegisterSignleton<ICommandSender, InProcessBus>(bus);
            container.RegisterSignleton<IEventPublisher, InProcessBus>(bus);
            container.RegisterSignleton<ILogFactory, NLogLogFactory>(new NLogLogFactory());
            container.RegisterSignleton<IWebViewFactory, IWebViewFactory>(webViewFactory);
            SyroRex.AppContext.Container = container;

            // 登录：用启动参数或配置中的令牌打开工程
            long projectId;
            string token;
            ReadStartArguments(args, getConfig, out projectId, out token);
            var clientProjectApiUrlBase = getConfig("projectApiUrl");
            bus.Register(new ApiHandlers(clientProjectApiUrlBase + "/" + projectId + "/", token, projectId));
            openData = bus.SendAndGetResult(new GetProjectOpenDataCommand { ProjectId = projectId }, m => m.ReturnData);
            var data = openData;

            RegisterHandlers(bus, data);

            // 工程状态
            var unitProjects = data.UnitProjects ?? new List<OpenProjectModel.UnitProjectModel>();
            bus.Send(new SetProjectCommand
            {
                ProjectId = data.ProjectId,
                ProjectName = data.ProjectName,
                UnitProjects = unitProjects.Mapping(m => new UnitProjectModel { Id = m.Id, Name = m.Name }),
                Province = data.Province,
                Professions = data.Professions,
            });
            bus.Send(new UpdatePermissionCommand { IsManager = data.IsManager });
            foreach (var unitProject in unitProjects)
            {
                bus.Send(new UpdateUnitProjectPermissionCommand { UnitProjectId = unitProject.Id, AllowEdit = unitProject.AllowEdit, AllowDesign = unitProject.AllowDesign });
            }
            if (data.DefaultUnitProject != null)
            {
                bus.Send(new SetCurrentUnitProjectCommand { Id = data.DefaultUnitProject.Id, Name = data.DefaultUnitProject.Name });
            }
            var state = data.StationState ?? new OpenProjectModel.StationStateModel();
            bus.Send(new SaveStationStateCommand
            {
                IsLocalPackage = state.IsLocalPackage,
                IsTrialPackage = state.IsTrialPackage,
                IsEnterprisePackage = state.IsEnterprisePackage,
                ExpiredDateTime = state.ExpiredDateTime,
                AllowExportExcel = state.AllowExportExcel,
            });

            // 表格控件：注册信息，和建隐藏表格用的界面线程控件
            CellUtils.SetRegisterInfo(data.CellRegistrationCode?.UserName, data.CellRegistrationCode?.Password, data.CellRegistrationCode?.ProductId);
            var uiThreadControl = new Control();
            IntPtr handle = uiThreadControl.Handle;
            CellUtils.SetUIControl(uiThreadControl);

            // 界面
            var centerForm = new CenterForm(data.IsManager, container, GetLinks, code => bus.SendAndGetResult(new GetLinkPathStringCommand { LinkId = code, SplitChar = "→" }, m => m.ReturnPathString));
            bus.Register(centerForm);
            var mbForm = new MbForm(data.CellSettingEnabled, data.CellAiAskEnabled, data.CellAiAskMenuTextFormat);
            bus.Register(mbForm);
            var packageForm = new PackageForm(data.ProjectId, data.IsManager, data.IsTemplate, data.CellAiAskEnabled, data.CellAiAskMenuTextFormat);
            bus.Register(packageForm);
            var unitProjectForm = new UnitProjectForm(data.ProjectId, data.TrialTimes, data.SignV1Enabled, data.InfoSubmitEnabled, data.CellAiAskEnabled, data.CellAiAskMenuTextFormat,
                data.CellSettingEnabled, data.StructedExportEnabled, false, data.Wbs1Enabled);
            bus.Register(unitProjectForm);
            var mainForm = new MainForm(data.SoftName, mbForm, packageForm, unitProjectForm, centerForm, data.Tool ?? new ToolModel(), data.ProjectName, data.LoginUserInfo?.Name,
                data.CellAiAskEnabled, data.CellAiAskMenuTextFormat, data.RightTabs ?? new List<RightTabModel>(), data.LeftSideSize, data.RightSideSize, bus.Register, false);
            bus.Register(mainForm);
            // 子窗体在主窗体显示时逐个嵌入；Mono 同步引发 Shown，先嵌入的窗体在 Shown 中就会经 Invoke 调用后嵌入的窗体，
            // 所以先为它们建好句柄
            foreach (var form in new Form[] { mbForm, packageForm, unitProjectForm, centerForm })
            {
                IntPtr formHandle = form.Handle;
            }
            bus.Register(new MainFormHandlers(mainForm, data.IsManager));
            bus.Register(new AppHandlers(mainForm, data, token));
            return mainForm;
        }

        /// <summary>
        /// 注册各处理者。同一命令有两个处理者时后注册的生效：InfoDataHandlers 在 Wbs1DataHandlers 之后
        /// </summary>
        private static void RegisterHandlers(InProcessBus bus, OpenProjectModel data)
        {
            var projectApiUrl = data.ClientProjectApiUrlBase + "/" + data.ProjectId + "/";
            bus.Register(new ApiHandlers(projectApiUrl, data.Token, data.ProjectId));
            bus.Register(new InfoApiHandlers(projectApiUrl, data.Token, data.ProjectId));
            bus.Register(new TablePackageApiHandlers(projectApiUrl, data.Token, data.ProjectId));
            bus.Register(new WbsApiHandlers(projectApiUrl, data.Token, data.ProjectId));
            bus.Register(new Wbs1ApiHandlers(projectApiUrl, data.Token, data.ProjectId));
            bus.Register(new AppDataHandlers());
            bus.Register(new AppSettingHandlers(data.UserAppSettings));
            bus.Register(new InfoCellHandlers(data.ProjectId));
            bus.Register(new InfoChangedCellHandlers(data.ProjectId));
            bus.Register(new LinkHandlers());
            bus.Register(new MbCellHandlers());
            bus.Register(new PageUrlHandlers(data.ProjectId, data.ClientProjectPageUrlBase));
            bus.Register(new SelfMbCellHandlers());

            bus.Register(new AiHandlers());
            bus.Register(new BaoYanDanHandlers());
            bus.Register(new CheckHandlers());
            bus.Register(new CommonPageUrlHandlers(data.ClientPageUrlBase));
            bus.Register(new IdentityHandlers());
            bus.Register(new LogClearHandlers());
            bus.Register(new MbHandlers());
            bus.Register(new ProjectHandlers());
            bus.Register(new SelfMbHandlers());
            bus.Register(new TablePackageDataHandlers());
            bus.Register(new TemplateFileHandlers());
            bus.Register(new UnitProjectDataHandlers());
            bus.Register(new Wbs1DataHandlers(data.ProjectId));
            bus.Register(new InfoDataHandlers());

            bus.Register(new CollectHandlers());
            bus.Register(new CommonHandlers());
            bus.Register(new GongLuHandlers());
            bus.Register(new JianGDHandlers());
            bus.Register(new JianTFCommandHanlders());
            bus.Register(new JianV41CommandHanlders());
            bus.Register(new LinkCommandHandlers(code => GetLinks().XFind(m => m.Id == code)));
            bus.Register(new OtherHandlers());
            bus.Register(new YuanHandlers());
        }

        private static List<LinkNodeModel> GetLinks()
        {
            var commandSender = SyroRex.AppContext.Container.GetObject<ICommandSender>();
            return commandSender.SendAndGetResult(new GetLinksCommand(), m => m.ReturnLinks) ?? new List<LinkNodeModel>();
        }

        /// <summary>
        /// 工程Id和令牌：open_project 工程Id 令牌；nyccp://open_project?projectId=..&amp;token=..；否则取配置
        /// </summary>
        private static void ReadStartArguments(string[] args, XFunc<string, string> getConfig, out long projectId, out string token)
        {
            string projectIdText = getConfig("projectId");
            token = getConfig("token");
            if (args != null && args.Length >= 3 && args[0] == StartArguments.OpenProject)
            {
                projectIdText = args[1];
                token = args[2];
            }
            else if (args != null && args.Length >= 1 && args[0].StartsWith(StartArguments.WebStartupPrefix, StringComparison.OrdinalIgnoreCase))
            {
                // nyccp://open_project?projectId=1&token=abc（浏览器可能在末尾加 /）
                var parts = args[0].Substring(StartArguments.WebStartupPrefix.Length).Split(new[] { '?' }, 2);
                if (parts[0].Trim('/') == StartArguments.OpenProject && parts.Length == 2)
                {
                    var query = HttpUtility.ParseQueryString(parts[1]);
                    projectIdText = query["projectId"];
                    token = query["token"];
                }
            }
            if (!long.TryParse(projectIdText, out projectId) || string.IsNullOrEmpty(token))
            {
                throw new ArgumentException("缺少工程Id或令牌：启动参数 " + StartArguments.OpenProject + " 工程Id 令牌，或配置 projectId、token");
            }
        }

        /// <summary>
        /// 心跳：每隔 heartbeatInterval 秒报告一次（第一次在启动时），逐条执行服务端下发的指令。间隔不大于0时不报告
        /// </summary>
        private static void StartHeartbeat(ICommandSender commandSender, int heartbeatInterval)
        {
            if (heartbeatInterval <= 0)
            {
                return;
            }
            var log = SyroRex.AppContext.Container.GetObject<ILogFactory>().Create(typeof(Program));
            new Thread(() =>
            {
                var requestIndex = 0;
                while (true)
                {
                    try
                    {
                        var dbDataVersion = commandSender.SendAndGetResult(new GetDbDataVersionCommand(), m => m.ReturnVersion);
                        var clientCommands = commandSender.SendAndGetResult(new Report2Command
                        {
                            RequestIndex = ++requestIndex,
                            DbDataVersion = dbDataVersion,
                            HeartbeatInterval = heartbeatInterval,
                        }, m => m.ReturnCommandInfos);
                        foreach (var clientCommand in clientCommands ?? new List<ClientCommand>())
                        {
                            try
                            {
                                commandSender.Send(new ExecuteClientCommand { ClientCommand = clientCommand });
                            }
                            catch (Exception e)
                            {
                                log.Error("执行服务端指令出错: " + clientCommand.CommandCode, e);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        log.Error("心跳报告出错", e);
                    }
                    Thread.Sleep(heartbeatInterval * 1000);
                }
            }) { IsBackground = true }.Start();
        }
    }
}
