using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using BraroRia.Models;
using Newtonsoft.Json;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Ioc;
using SyroRex.Logging;
using SyroRex.WebViews;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms.PopUpTips;
using SyroRex.WinForm.Forms.ToastNotifications;
using WelvoZo.Commands.CenterForms;
using WelvoZo.Commands.CenterForms.Cells;
using WelvoZo.Commands.CenterForms.CellSettings;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Identities;
using GarroRa.Commands2.Projects;
using GarroRa.Commands2.Stations;
using GarroRa.Events.Mains;
using GarroRa.Events2.Commons;
using GarroRa.Forms.Common;
using GarroRa.Models;
using GarroRa.Models.ServerCommands;
using GarroRa.Utils;
using AppContext = SyroRex.AppContext;
using PrintCommand = GarroRa.Commands2.Commons.PrintCommand;

namespace GarroRa.Handlers2
{
    /// <summary>
    /// 程序级的命令：提示、弹出网页窗口、退出前检查、切换工程和重启、异常提示、购买窗口、基础数据（Db），
    /// 以及工具栏和心跳(report2)下发的客户端指令。窗口都在主窗体的界面线程上打开。
    /// </summary>
    internal class AppHandlers :
        ICommandHandler<ShowNotifyCommand>,
        ICommandHandler<ShowPopUpWindowsCommand>,
        ICommandHandler<CheckCloseWithTipsCommand>,
        ICommandHandler<CheckCloseWithCelarTokenCommand>,
        ICommandHandler<OpenProjectCommand>,
        ICommandHandler<RestartAppCommand>,
        ICommandHandler<TipsExceptionCommand>,
        ICommandHandler<ShowBuyWindowCommand>,
        ICommandHandler<ShowSwitchProjectCommand>,
        ICommandHandler<GetDbDataCommand>,
        ICommandHandler<GetDbDataVersionCommand>,
        ICommandHandler<ExecuteClientCommand>,
        ICommandHandler<GarroRa.Commands2.Mains.RecordWorkHistoryCommand>
    {
        private readonly Form _mainForm;
        private readonly OpenProjectModel _openData;
        private readonly string _userToken;
        private readonly IContainer _container;
        private readonly Dictionary<string, PopUpWindows> _popUpWindows = new Dictionary<string, PopUpWindows>();
        private DbModel _db = new DbModel
        {
            Links = new List<LinkNodeModel>(),
            BaoYanTables = new List<SystemTableModel>(),
            YuanShiTables = new List<SystemTableModel>(),
            SystemTables = new List<SystemTableModel>(),
        };

        /// <summary>
        /// 程序自己要关闭（重启、切换工程、被登出）时为 true：退出不再询问，也不注销令牌
        /// </summary>
        private bool _closingByApp;

        private ICommandSender _commandSender => _container.GetObject<ICommandSender>();
        private IEventPublisher _eventPublisher => _container.GetObject<IEventPublisher>();
        private ILogFactory _logFactory => _container.GetObject<ILogFactory>();
        private IWebViewFactory _webViewFactory => _container.GetObject<IWebViewFactory>();

        /// <param name="mainForm">主窗体：界面线程、弹窗的拥有者</param>
        /// <param name="openData">工程打开数据</param>
        /// <param name="userToken">启动时的用户令牌，重新打开工程时带上</param>
        public AppHandlers(Form mainForm, OpenProjectModel openData, string userToken)
        {
            _container = AppContext.Container;
            _mainForm = mainForm;
            _openData = openData;
            _userToken = userToken;
        }

        void ICommandHandler<ShowNotifyCommand>.Handle(ShowNotifyCommand command)
        {
            _mainForm.Invoke(() => Notification.ShowNotify(command.Content, command.IconType, command.DurationSecond));
        }

        /// <summary>
        /// 同一 WindowsKey 的窗口只开一个：已开且页面相同时激活（RefreshIfExists 时刷新页面）；页面不同时关掉旧窗口，
        /// 按新页面和标题重开（如再次提交别的表格、换了提交方式）；Exists 时只处理已开的窗口
        /// </summary>
        void ICommandHandler<ShowPopUpWindowsCommand>.Handle(ShowPopUpWindowsCommand command)
        {
            _mainForm.Invoke(() =>
            {
                PopUpWindows window = null;
                if (!string.IsNullOrEmpty(command.WindowsKey))
                {
                    _popUpWindows.TryGetValue(command.WindowsKey, out window);
                }
                if (window != null && !window.IsDisposed)
                {
                    if (command.Exists || Equals(window.Tag, command.Url))
                    {
                        if (command.RefreshIfExists)
                        {
                            window.ReloadPage();
                        }
                        window.Activate();
                        return;
                    }
                    window.Close();
                }
                if (command.Exists)
                {
                    return;
                }
                // 没给宽高时用窗口的默认大小
                bool sized = command.Width > 0 && command.Height > 0;
                window = new PopUpWindows(
                    _webViewFactory,
                    new PopUpWindowsScriptObject(_commandSender, _eventPublisher, _logFactory, command.CustomExtendPageApiFunc),
                    command.Url,
                    command.Title,
                    sized ? command.Width : (int?)null,
                    sized ? command.Height : (int?)null,
                    command.Resizeable,
                    command.Position.HasValue ? (PopUpWindows.Position)(int)command.Position.Value : (PopUpWindows.Position?)null,
                    command.ScrollBarsDisabled,
                    command.IsPercenty,
                    null,
                    form => _popUpWindows.Remove(command.WindowsKey ?? string.Empty),
                    () => _mainForm.Icon);
                window.TopMost = command.TopMost;
                window.Tag = command.Url;
                if (!string.IsNullOrEmpty(command.WindowsKey))
                {
                    _popUpWindows[command.WindowsKey] = window;
                }
                if (command.IsDialog)
                {
                    using (window)
                    {
                        window.ShowDialog(_mainForm);
                    }
                }
                else
                {
                    window.Show();
                }
            });
        }

        void ICommandHandler<CheckCloseWithTipsCommand>.Handle(CheckCloseWithTipsCommand command)
        {
            command.Tips = !_closingByApp;
        }

        /// <summary>
        /// 不记住账号时，退出即注销登录
        /// </summary>
        void ICommandHandler<CheckCloseWithCelarTokenCommand>.Handle(CheckCloseWithCelarTokenCommand command)
        {
            command.ClearToken = !_closingByApp && !_openData.RememberAccount;
        }

        void ICommandHandler<OpenProjectCommand>.Handle(OpenProjectCommand command)
        {
            StartAndClose(command.ProjectId);
        }

        void ICommandHandler<RestartAppCommand>.Handle(RestartAppCommand command)
        {
            StartAndClose(_openData.ProjectId);
        }

        /// <summary>
        /// 业务异常只提示其消息，其余异常记日志后提示
        /// </summary>
        void ICommandHandler<TipsExceptionCommand>.Handle(TipsExceptionCommand command)
        {
            var text = command.Exception is BizException ? command.Exception.Message : "应用程序异常：" + command.Exception?.Message;
            if (!(command.Exception is BizException))
            {
                _logFactory.Create<AppHandlers>().Error(command.Exception);
            }
            _mainForm.Invoke(() => MessageBoxDialog.Show(_mainForm, text, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning));
        }

        void ICommandHandler<ShowBuyWindowCommand>.Handle(ShowBuyWindowCommand command)
        {
            _commandSender.Send(new ShowPopUpWindowsCommand
            {
                WindowsKey = PopUpWindowKeys.Buy,
                Url = _openData.ClientBuyUrl,
                Title = "购买",
                Position = ShowPopUpWindowsCommand.PositionType.Center,
                Resizeable = true,
            });
        }

        void ICommandHandler<ShowSwitchProjectCommand>.Handle(ShowSwitchProjectCommand command)
        {
            _commandSender.Send(new ShowPopUpWindowsCommand
            {
                WindowsKey = PopUpWindowKeys.SwitchProject,
                Url = _openData.SwitchUrl,
                Title = "切换项目",
                Position = ShowPopUpWindowsCommand.PositionType.Center,
                Resizeable = true,
            });
        }

        void ICommandHandler<GetDbDataCommand>.Handle(GetDbDataCommand command)
        {
            command.ReturnData = _db;
        }

        void ICommandHandler<GetDbDataVersionCommand>.Handle(GetDbDataVersionCommand command)
        {
            command.ReturnVersion = _db.Version;
        }

        /// <summary>
        /// 记录操作历史：写入 WorkHistory 日志，参数序列化为 JSON
        /// </summary>
        void ICommandHandler<GarroRa.Commands2.Mains.RecordWorkHistoryCommand>.Handle(GarroRa.Commands2.Mains.RecordWorkHistoryCommand command)
        {
            _logFactory.Create("WorkHistory").Info(command.Type + " " + JsonConvert.SerializeObject(command.Params));
        }

        /// <summary>
        /// 客户端指令（工具栏按钮、心跳下发）：CommandParameter 是参数的 JSON
        /// </summary>
        void ICommandHandler<ExecuteClientCommand>.Handle(ExecuteClientCommand command)
        {
            var code = command.ClientCommand?.CommandCode;
            var parameter = command.ClientCommand?.CommandParameter;
            switch (code)
            {
                case CommandCodes.PopUpWindows:
                    var popUp = Parse<CommandParameters.PopUpWindowsParameter>(parameter);
                    _commandSender.Send(new ShowPopUpWindowsCommand
                    {
                        WindowsKey = popUp.WindowsKey,
                        Width = popUp.Width,
                        Height = popUp.Height,
                        Title = popUp.Title,
                        Url = popUp.Url,
                        TopMost = popUp.TopMost,
                        IsDialog = popUp.IsDialog,
                        Resizeable = popUp.Resizeable,
                        IsPercenty = popUp.IsPercenty,
                        ScrollBarsDisabled = popUp.ScrollBarsDisabled,
                        Position = popUp.Position.HasValue ? (ShowPopUpWindowsCommand.PositionType)(int)popUp.Position.Value : (ShowPopUpWindowsCommand.PositionType?)null,
                        Image = popUp.Image,
                    });
                    break;
                case CommandCodes.BeLogout:
                    var beLogout = Parse<CommandParameters.BeLogoutParameter>(parameter);
                    _closingByApp = true;
                    _mainForm.Invoke(() =>
                    {
                        MessageBoxDialog.Show(_mainForm, beLogout.Message, beLogout.Title ?? "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        _mainForm.Close();
                    });
                    break;
                case CommandCodes.Logout:
                    var logout = Parse<CommandParameters.LogoutParameter>(parameter);
                    _closingByApp = logout.IsForce;
                    _mainForm.Invoke(() => _mainForm.Close());
                    break;
                case CommandCodes.UpdateDb:
                    UpdateDb(Parse<CommandParameters.UpdateDbParameter>(parameter));
                    break;
                case CommandCodes.UpdateSubmitingPendingAmount:
                    _eventPublisher.Publish(new UpdateSubmitingPendingAmountEvent
                    {
                        PendingAmount = Parse<CommandParameters.UpdateSubmitingPendingAmountParameter>(parameter).PendingAmount,
                    });
                    break;
                case CommandCodes.UpdateStationState:
                    var state = Parse<CommandParameters.UpdateStationStateParameter>(parameter);
                    _commandSender.Send(new SaveStationStateCommand
                    {
                        IsLocalPackage = state.IsLocalPackage,
                        IsTrialPackage = state.IsTrialPackage,
                        IsEnterprisePackage = state.IsEnterprisePackage,
                        ExpiredDateTime = state.ExpiredDateTime,
                        AllowExportExcel = state.AllowExportExcel,
                    });
                    break;
                case CommandCodes.OpenUrl:
                    Process.Start(Parse<CommandParameters.OpenUrlParameter>(parameter).Url);
                    break;
                case CommandCodes.SwitchProject:
                    _commandSender.Send(new OpenProjectCommand { ProjectId = Parse<CommandParameters.SwitchProjectParameter>(parameter).ProjectId });
                    break;
                case CommandCodes.ShowSwitchUnitProject:
                    _commandSender.Send(new ShowUnitProjectSelectCommand());
                    break;
                case CommandCodes.SwitchUnitProject:
                    var unitProject = Parse<CommandParameters.SwitchUnitProjectParameter>(parameter);
                    _commandSender.Send(new UpdateUnitProjectPermissionCommand { UnitProjectId = unitProject.UnitProjectId, AllowEdit = unitProject.AllowEdit, AllowDesign = unitProject.AllowDesign });
                    _commandSender.Send(new SetCurrentUnitProjectCommand { Id = unitProject.UnitProjectId, Name = unitProject.UnitProjectName });
                    break;
                case CommandCodes.AppSetting:
                    _mainForm.Invoke(() =>
                    {
                        using (var dialog = new SoftwareSettingDialog(_commandSender, _eventPublisher, _logFactory))
                        {
                            dialog.StartPosition = FormStartPosition.CenterScreen;
                            dialog.ShowDialog(_mainForm);
                        }
                    });
                    break;
                case CommandCodes.BuildYuanShiTable:
                    _commandSender.Send(new ShowBuildYuanShiCommand());
                    break;
                case CommandCodes.BuildBaoYanDan:
                    _commandSender.Send(new ShowBuildBaoYanCommand());
                    break;
                case CommandCodes.BuildCollection:
                    _commandSender.Send(new ShowBuildCollectionCommand());
                    break;
                case CommandCodes.PingDing:
                    _commandSender.Send(new BuildTestCommand());
                    break;
                case CommandCodes.Print:
                    if (CanPrint())
                    {
                        _commandSender.Send(new SaveCellIfOpenCommand());
                        _commandSender.Send(new PrintCommand());
                    }
                    break;
                case CommandCodes.PrintPreview:
                    if (CanPrint())
                    {
                        var qrCodeContent = _commandSender.SendAndGetResult(new GetQrCodeContentCommand { IsPrintModal = true }, m => m.ReturnContent);
                        _commandSender.Send(new SaveCellIfOpenCommand());
                        _commandSender.Send(new PrintViewCommand { QrCodeContent = qrCodeContent });
                    }
                    break;
                case CommandCodes.ExportArchive:
                    _commandSender.Send(new ExportCommand());
                    break;
                case CommandCodes.TableLedger:
                    _commandSender.Send(new ExportSummaryCommand());
                    break;
                case CommandCodes.SelfTableManage:
                    _commandSender.Send(new ShowUserTableMbManagerFormCommand());
                    break;
                case CommandCodes.SelfBaoYanDanManage:
                    _commandSender.Send(new ShowBaoYanDanMbManagerFormCommand());
                    break;
                case CommandCodes.ReloadDatas:
                    _commandSender.Send(new ReloadDataCommand());
                    break;
                case CommandCodes.Refresh:
                    _commandSender.Send(new RefreshDataCommand());
                    break;
                case CommandCodes.BuildRandom:
                    var buildRandom = _mainForm.Invoke(() => BizUtils.ShowRandomDialog(_mainForm, _commandSender));
                    if (buildRandom != null)
                    {
                        _commandSender.Send(buildRandom);
                    }
                    break;
                case CommandCodes.CellSettingOfJian:
                    _commandSender.Send(new ShowJianSettingCommand());
                    break;
                case CommandCodes.CellSettingOfGDJian:
                    var permission = _commandSender.SendAndGetResult(new GetPermissionCommand(), m => m.ReturnPermission);
                    _commandSender.Send(new ShowJianGDSettingCommand { CanManageFormulaVariables = permission.IsManager });
                    break;
                case CommandCodes.CellSettingOfTongFengJian:
                    _commandSender.Send(new ShowJianTFSettingCommand());
                    break;
                case CommandCodes.CellSettingOfGongLuBaoGaoDang:
                    _commandSender.Send(new ShowBaoGaoDangSettingCommand());
                    break;
                case CommandCodes.CellSettingOfGongLuPingDingBiao:
                    _commandSender.Send(new ShowPingDingBiaoSettingCommand());
                    break;
                case CommandCodes.CellSettingOfRandom:
                    _commandSender.Send(new ShowRandomSettngCommand());
                    break;
                case CommandCodes.CellSettingOfMultipleRandom:
                    _commandSender.Send(new ShowMultipleRandomSettingCommand());
                    break;
                case CommandCodes.CellSettingOfAveragePassRate:
                    _commandSender.Send(new ShowHglSettingCommand());
                    break;
                case CommandCodes.CellAdvancePanel:
                    _commandSender.Send(new ShowCellVarManageCommand());
                    break;
                case CommandCodes.ShowSearch:
                case CommandCodes.Search:
                    // 与主窗体的 Ctrl+F 相同：按当前左边的模式打开模板或工序的搜索
                    var leftTab = _commandSender.SendAndGetResult(new GetCurrentLeftTabCommand(), m => m.ReturnCurrentTab);
                    _eventPublisher.Publish(new OpenSearchFormEvent { Mode = leftTab == GetCurrentLeftTabCommand.TabType.Mb ? OpenSearchFormEvent.ViewMode.Mb : OpenSearchFormEvent.ViewMode.Package });
                    break;
                case CommandCodes.Screenshot:
                    _commandSender.Send(new InsertImageFromCutScreenCommand());
                    break;
                case CommandCodes.ShowSpecialChar:
                    _commandSender.Send(new ShowInsertSpecialCharCommand());
                    break;
                case CommandCodes.VideoTutorial:
                    _mainForm.Invoke(() =>
                    {
                        using (var dialog = new NewTeachingDialog())
                        {
                            dialog.StartPosition = FormStartPosition.CenterScreen;
                            dialog.ShowDialog(_mainForm);
                        }
                    });
                    break;
                case CommandCodes.ShowSwitchProject:
                    _commandSender.Send(new ShowSwitchProjectCommand());
                    break;
                case CommandCodes.UnitProjectLinksSimpleSetting:
                    _commandSender.Send(new ShowProjectSettingFormCommand());
                    break;
                case CommandCodes.UnitProjectLinksSetting:
                    _commandSender.Send(new ShowUnitProjectInfoEditCommand());
                    break;
                default:
                    throw new BizException("不支持的指令：" + code);
            }
        }

        /// <summary>
        /// 试用或过期（非本地包）时不能打印，提示后返回 false，与主窗体的打印按钮相同
        /// </summary>
        private bool CanPrint()
        {
            var state = _commandSender.SendAndGetResult(new GetStationStateCommand(), m => m.ReturnState);
            if (state.IsNotLocalAndTrialOrExpired)
            {
                string tips = state.IsTrialPackage ? "试用期间" : "软件过期";
                _mainForm.Invoke(() => new CannotPrintTipsDialog(tips + "不能打印!").ShowDialog());
                return false;
            }
            return true;
        }

        /// <summary>
        /// 下载新版本的基础数据（链接、报验单表、原始记录表、系统表）；不比当前新时不下载
        /// </summary>
        private void UpdateDb(CommandParameters.UpdateDbParameter parameter)
        {
            if (parameter.DbDataVersion <= _db.Version)
            {
                return;
            }
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                var db = JsonConvert.DeserializeObject<DbModel>(client.DownloadString(parameter.DbDataUrl));
                db.Version = parameter.DbDataVersion;
                _db = db;
            }
        }

        /// <summary>
        /// 以 open_project 工程Id 令牌 启动本程序，再关闭当前程序（不询问，不注销令牌）
        /// </summary>
        private void StartAndClose(long projectId)
        {
            var arguments = StartArguments.OpenProject + " " + projectId + " " + _userToken;
            if (Type.GetType("Mono.Runtime") != null)
            {
                Process.Start("mono", "\"" + Application.ExecutablePath + "\" " + arguments);
            }
            else
            {
                Process.Start(Application.ExecutablePath, arguments);
            }
            _closingByApp = true;
            _mainForm.Invoke(() => _mainForm.Close());
        }

        private static T Parse<T>(string parameter) where T : new()
        {
            return string.IsNullOrEmpty(parameter) ? new T() : JsonConvert.DeserializeObject<T>(parameter);
        }

        /// <summary>
        /// 弹出窗口网页的宿主对象：通用调用之外，页面可调用命令给的自定义扩展方法（参数为所在窗口和页面传来的参数）
        /// </summary>
        [ComVisible(true)]
        public class PopUpWindowsScriptObject : CommonWebBrowserScriptObject
        {
            private readonly XFunc<string, Form, string[]> _customExtendPageApiFunc;

            public PopUpWindowsScriptObject(ICommandSender commandSender, IEventPublisher eventPublisher, ILogFactory logFactory, XFunc<string, Form, string[]> customExtendPageApiFunc)
                : base(commandSender, eventPublisher, null, logFactory)
            {
                _customExtendPageApiFunc = customExtendPageApiFunc;
            }

            public string CustomExtendPageApi(params string[] args)
            {
                return _customExtendPageApiFunc?.Invoke(BelongForm, args);
            }
        }
    }
}
