/*
 * Builds the unit project form, sets whether it starts in the template tree or the process-package
 * tree, and handles bus commands that replace the primary table's content or open a given
 * information table. Opening a table sends commands to switch unit project and show the owning
 * package or template node. It then polls form fields once per second, up to ten tries, until each
 * switch shows before selecting the tree node. A WebSocket server takes JSON requests, single or
 * as an array, and queues each onto the UI thread with BeginInvoke, passing along the session to
 * reply on. The server is stopped and dropped before each restart and when the form closes.
 */
using System; 
using System.Collections.Generic; 
using System.IO;
using System.Linq; 
using System.Threading;
using System.Windows; 
using System.Windows.Forms;
using Microsoft.Win32; 
using Newtonsoft.Json;
using AxCELL50LibU; 
using NPOI.XSSF.UserModel; 
using NortaNia; 
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Ioc;
using SyroRex.Logging;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.Forms.ToastNotifications;
using SyroRex.WinForm.UserControls;
using BraroRia;
using BraroRia.Commands.Common;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Commons; 
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Identities;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Packages;
using GarroRa.Commands2.Projects;
using GarroRa.Events.Mains; 
using GarroRa.Events.Mbs;
using GarroRa.Events.Packages; 
using GarroRa.Events2.Commons; 
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Models;
using WelvoZo.Commands.CenterForms.Cells;
using SyveNor;
using PrintCommand = GarroRa.Commands2.Commons.PrintCommand;

namespace GarroRa.Forms
{
    public partial class UnitProjectForm : Form, 
        ICommandHandler<ShowAddTableCommand>,
        ICommandHandler<ShowAddPackageCommand>,
        ICommandHandler<ShowUnitProjectSelectCommand>,
        ICommandHandler<ReloadDataCommand>,
        ICommandHandler<ShowBuildBaoYanCommand>,
        ICommandHandler<ShowBuildYuanShiCommand>,
        ICommandHandler<ShowBuildCollectionCommand>,
        ICommandHandler<TurnViewModeCommand>,
        ICommandHandler<GetInfoMbNodeIdsCommand>,
        ICommandHandler<GetInfoTablePackageIdsCommand>,
        ICommandHandler<PrintCommand>,
        ICommandHandler<GetMbUsedCountCommand>,
        ICommandHandler<GetTablePackageUsedCountCommand>,
        ICommandHandler<RefreshDataCommand>,
        ICommandHandler<ExportCommand>,
        ICommandHandler<RefreshAllTableCommand>,
        ICommandHandler<ShowCurrentNodePropertyEditCommand>,
        ICommandHandler<FastAddTableCommand>,
        ICommandHandler<FastAddPackageCommand>,
        ICommandHandler<ExportSummaryCommand>,
        ICommandHandler<GetInfoModelCommand>,
        ICommandHandler<GetQrCodeContentCommand>,
        ICommandHandler<GetCurrentViewModeCommand>,
        ICommandHandler<QueryInfoPackageCommand>, 
        ICommandHandler<RefreshInfoNodeCommand>, 
        ICommandHandler<ReplacePrimaryTableCellContentCommand>,
        ICommandHandler<OpenUnitProjectInfoCommand>,
        IEventHandler<ChangeUnitProjectEvent>,
        IEventHandler<ChangeMbNodeEvent>,
        IEventHandler<ChangePackageNodeEvent>,
        IEventHandler<OpenUnitProjectEvent>, 
        IEventHandler<RefreshDataEvent>, 
        IEventHandler<UpdateInfoStateEvent>
    {
        #region Fields

        // The constructor always sets these two flags to opposite values. _isPackageMode decides
        // whether OpenUnitProjectInfoCommand tries the package tree before the template tree.
        private bool _isMbViewMode = true;
        private bool _isPackageMode = false;

        // Pending add operations keyed by a long id; the dictionary starts empty for each form
        // instance.
        private Dictionary<long, AddingModel> _addingTasks = new Dictionary<long, AddingModel>();
        #endregion

        #region Constructors

        // Every flag except hideMbMode is copied into a field for later handlers. hideMbMode only
        // picks which tree and toolbar buttons start visible and sets the view-mode flags.
        public UnitProjectForm(
            long projectId,
            int trialTimes,
            bool signV1Enabled,
            bool infoSubmitEnabled,
            bool cellAiAskEnabled,
            string cellAiAskMenuTextFormat,
            bool cellSettingEnabled,
            bool structedExportEnabled,
            bool hideMbMode,
            bool wbs1Enabled
        )
        {
            _container = SyroRex.AppContext.Container;
            _cellSettingEnabled = cellSettingEnabled;

            _structedExportEnabled = structedExportEnabled;
            _wbs1Enabled = wbs1Enabled;

            InitializeComponent();
            _projectId = projectId;

            _signV1Enabled = signV1Enabled;

            _infoSubmitEnabled = infoSubmitEnabled;

            _cellAiAskEnabled = cellAiAskEnabled;
            _cellAiAskMenuTextFormat = cellAiAskMenuTextFormat;
            
            // Asks the bus for the unit project current at construction time. The handlers below
            // test _unitProject, a separate field not assigned here.
            _initUnitProject = _commandSender.SendAndGetResult(
                new GetCurrentUnitProjectCommand(),
                m => m.ReturnUnitProject);

            _trialTimes = trialTimes;
            
            // 设置树形控件的Dock属性，与界面对应
            this.InfoTreeView.Dock = DockStyle.Top;
            this.PackageTreeView.Dock = DockStyle.Fill;
            
            // The refresh button starts disabled; nothing in this constructor enables it.
            this.RefreshToolButton.Enabled = false;

            // Only one tree and its matching buttons end up visible. With hideMbMode only the
            // package tree and its add and search buttons show; otherwise only the template tree
            // and its add-info and add-folder buttons show.
            if (hideMbMode)
            {
                // 仅工序模式
                _isMbViewMode = false;
                _isPackageMode = true;
                this.InfoTreeView.Visible = false;
                this.AddInfoToolButton.Visible = false;
                this.AddFolderToolButton.Visible = false;
                this.PackageTreeView.Visible = true;
                this.AddPackageToolButton.Visible = true;
                this.SearchPackagePartButton.Visible = true;
            }
            else
            {
                _isMbViewMode = true;
                _isPackageMode = false;
                this.InfoTreeView.Visible = true;
                this.AddInfoToolButton.Visible = true;
                this.AddFolderToolButton.Visible = true;
                this.PackageTreeView.Visible = false;
                this.AddPackageToolButton.Visible = false;
                this.SearchPackagePartButton.Visible = false;
            }

            // Wraps FillLinkDefaultContentCommand so callers pass only the cell and whether to
            // fill every linked item. The link value lookup is always this.bat.
            _cellFillProjectDefaultSettingAction = new XAction<AxCell, bool>((cell, allFill) =>
            {
                _commandSender.Send(new FillLinkDefaultContentCommand()
                {
                    Cell = cell,
                    AllFill = allFill,
                    GetLinkFirstValueFunc = this.bat
                });
            });
        }
        #endregion

        #region Methods
// Replaces the content of the cell registered under id "table" with command.CellContent, then
// re-applies default project info and the part name. The guards run in order: no open unit
// project, read-only permission, or an open center node whose Tag is not an InfoModel. Each one
// shows an error toast and stops.
void ICommandHandler<ReplacePrimaryTableCellContentCommand>.Handle(ReplacePrimaryTableCellContentCommand command)
{
            if (_unitProject == null)
            {
                _commandSender.Send(new ShowNotifyCommand()
                {
                    IconType = IconType.Error,
                    Content = "单位工程未打开"
                });
                return;
            }

            var unitProjectPermission = _commandSender.SendAndGetResult(
                new GetUnitProjectPermissionCommand()
                {
                    UnitProjectId = _unitProject.Id
                },
                m => m.ReturnPermission);

            // Read-only is checked before anything touches the cell, so a read-only project is
            // left unchanged.
            if (unitProjectPermission.ReadOnly)
            {
                _commandSender.Send(new ShowNotifyCommand()
                {
                    IconType = IconType.Error,
                    Content = "只读模式，不允许修改"
                });
                return;
            }

            if (_centerFormOpenNode == null || !(_centerFormOpenNode.Tag is InfoModel))
            {
                _commandSender.Send(new ShowNotifyCommand()
                {
                    IconType = IconType.Error,
                    Content = "未打开资料节点"
                });
                return;
            }

            // This cast cannot fail, because the guard above already required the Tag to be an
            // InfoModel.
            var info = (InfoModel)_centerFormOpenNode.Tag;

            var tableCell = _commandSender.SendAndGetResult(
                 new GetCellByIdCommand()
                 {
                     Id = "table"
                 },
                 m => m.ReturnCell);

            // A missing table cell ends the handler silently, without the error toast the earlier
            // guards show.
            if (tableCell == null)
            {
                return;
            }

            // The default info fill (with true) and the part name fill run after SetContent, so
            // they apply to the new content rather than the old.
            tableCell.SetContent(command.CellContent);
            tableCell.SetModified(true);

            this.CellFillDefaultInfo(tableCell, true);

            // The part name written into the table is the title of the info node open in the
            // center form.
            _commandSender.Send(new FillPartNameCommand()
            {
                Cell = tableCell,
                PartName = info.Title
            });
            _commandSender.Send(new ShowNotifyCommand("载入示例完成", IconType.Information));
}
        // Opens a given information table from any loaded unit project inside a loading dialog, in
        // three stages. First it switches unit project if needed, then it finds the info record,
        // then it shows the owning package or template node and selects the table's node. Each
        // wait checks once per second for ten tries, and a timeout or a missing item throws
        // BizException with a message shown as progress text.
        void ICommandHandler<OpenUnitProjectInfoCommand>.Handle(OpenUnitProjectInfoCommand command)
        {
            LoadingTaskForm.Start("打开资料表格", false,
                (progressChanged, customCancelStatusFunc, form) =>
                {
                    // 加载
                    if (_unitProject?.Id != command.UnitProjectId)
                    {
                        // Only unit projects already in the local list can be switched to; an
                        // unknown id throws instead of fetching one.
                        var unitProjects = _commandSender.SendAndGetResult(
                            new GetUnitProjectsCommand(),
                            m => m.ReturnUnitProjects);
                        var unitProject = unitProjects?.XFind(m => m.Id == command.UnitProjectId);
                        if (unitProject == null)
                        {
                            throw new BizException("该资料所属单位工程未加载到本地");
                        }

                        progressChanged($"打开单位工程'{unitProject.Name}'");
                        this._commandSender.Send(new SetCurrentUnitProjectCommand()
                        {
                            Id = unitProject.Id,
                            Name = unitProject.Name
                        });

                        // SetCurrentUnitProjectCommand is sent without a result, so this loop
                        // watches _unitProject. Each try sleeps one second and then compares ids.
                        // After the tenth failed check, about ten seconds in, it throws.
                        int i = 0;
                        while (true)
                        {
                            i++;
                            Thread.Sleep(1000);
                            if (_unitProject?.Id == command.UnitProjectId)
                            {
                                break;
                            }
                            if (i >= 10)
                            {
                                throw new BizException("打开单位工程超时");
                            }
                        }
                    }

                    // 从服务器获取表格
                    progressChanged("查找资料表格");
                    // The info lookup is retried the same way because a null reply may only mean
                    // the record is not there yet. Ten null replies end with the
                    // timeout-or-missing error. The first query runs only after a one-second
                    // sleep.
                    InfoModel info = null;
                    int k = 0;
                    while (true)
                    {
                        k++;
                        Thread.Sleep(1000);
                        info = _commandSender.SendAndGetResult(
                            new GetInfoCommand()
                            {
                                InfoId = command.InfoId
                            },
                            m => m.ReturnInfo);
                        if (info != null)
                        {
                            break;
                        }

                        if (k >= 10)
                        {
                            throw new BizException("查找表格超时或表格不存在");
                        }
                    }

                    // In package mode the package holding this info is tried first. If one exists,
                    // its node is shown and selected and the lambda returns. Otherwise the left
                    // tab switches to templates and the template path below runs.
                    if (_isPackageMode)
                {
                    var packages = this._commandSender.SendAndGetResult(new GetOrLoadPackagesCommand()
                    {
                        UnitProjectId = _unitProject.Id
                    }, m => m.ReturnPackages);
                    // XFind returns the first package with any item pointing at this info. The
                    // search runs over the current unit project, which the first stage made equal
                    // to command.UnitProjectId.
                    var package = packages.XFind(m => m.Items.XAny(m2 => m2.InfoId == info.Id));
                    if (package != null)
                    {
                        bool packageShown = this._commandSender.SendAndGetResult(new ShowPackageNodeCommand()
                        {
                            TablePackageId = package.TablePackageId 
                        }, m => m.ReturnState);
                        // ShowPackageNodeCommand returning false ends the load before any waiting.
                        if (!packageShown)
                        {
                            throw new BizException("表格所属工序节点未打开");
                        }
                    
                        // Waits for _currentTablePackage to reach the requested package, using the
                        // same ten one-second checks.
                        int n = 0;
                        while (true)
                        {
                            n++;
                            System.Threading.Thread.Sleep(1000);
                            if (_currentTablePackage?.Id == package.TablePackageId)
                            {
                                break;
                            }
                            if (n >= 10)
                            {
                                throw new BizException("加载工序资料表格超时");
                            }
                        }
                        // The key comes from GetInfoNodeId, and Find searches all levels because
                        // its second argument is true. The first match is selected.
                        var packageNodes = this.PackageTreeView.Nodes.Find(GetInfoNodeId(info.Id), true);
                        if (packageNodes != null && packageNodes.Length > 0)
                        {
                            var packageInfoNode = packageNodes[0];
                            this.PackageTreeView.SetCurrentNode(packageInfoNode, true);
                            return;
                        }
                        else
                        {
                            throw new BizException("未找到该资料节点");
                        }
                    }
                    else
                    {
                        // With no owning package, the left panel is switched to the template tab
                        // before the template node is shown.
                        this._commandSender.Send(new ShowLeftTabCommand()
                        {
                            Tab = ShowLeftTabCommand.TabType.Mb
                        });
                    }
                }

                    // Template nodes are identified by id together with the OfficialMb flag, so
                    // the wait below compares both fields of _currentMbNode.
                    bool r = this._commandSender.SendAndGetResult(new ShowMbNodeCommand()
                    {
                        MbNodeId = info.MbNodeId,
                        OfficialMb = info.OfficialMb
                    }, m => m.ReturnState);
                    if (!r)
                    {
                        throw new BizException("表格所属模板节点未打开");
                    }

                    int j = 0;
                    while (true)
                    {
                        j++;
                        System.Threading.Thread.Sleep(1000);
                        if (_currentMbNode?.Id == info.MbNodeId
                            && _currentMbNode?.OfficialMb == info.OfficialMb
                        )
                        {
                            break;
                        }
                        if (j >= 10)
                        {
                            throw new BizException("加载模板资料表格超时");
                        }
                    }

                    // Only the template tree is searched here. A missing node throws even though
                    // the template node itself has loaded.
                    var nodes = this.InfoTreeView.Nodes.Find(GetInfoNodeId(info.Id), true);
                    if (nodes != null && nodes.Length > 0)
                    {
                        var infoNode = nodes[0];
                        this.InfoTreeView.SetCurrentNode(infoNode, true);
                    }
                    else
                    {
                        throw new BizException("未找到该资料节点");
                    }
                 },
                null, (ex, form) =>
                {
                }
            );
        }

        // Handles a switchUnitProject WebSocket request on the UI thread and replies on the given
        // session with a result tagged switchUnitProject. It fails for a missing id, for an id not
        // in the local unit project list, or for an exception; otherwise it succeeds with the id.
        private void openUnitProjectWebSocket(long? unitProjectId, WebSocketSession websession)
        {
            if (!unitProjectId.HasValue)
            {
                websession.Send(WebSocketResponse.Failure("switchUnitProject", "缺少 UnitProjectId"));
                return;
            }

            try
            {
                var unitProjects = _commandSender.SendAndGetResult(
                    new GetUnitProjectsCommand(),
                    m => m.ReturnUnitProjects);
                var unitProject = unitProjects?.XFind(m => m.Id == unitProjectId.Value);
                if (unitProject == null)
                {
                    websession.Send(WebSocketResponse.Failure("switchUnitProject", "未找到指定单位工程"));
                    return;
                }
                // The success reply is sent only after OpenUnitProject returns without throwing;
                // true is passed through as is.
                OpenUnitProject(unitProject, true);
                websession.Send(WebSocketResponse.Success("switchUnitProject", string.Format("已切换到单位工程：{0}", unitProject.Id), unitProject.Id));
            }
            catch (Exception ex)
            {
                // The error is logged and its message is sent back, so the socket client learns
                // why the switch failed.
                _log.Error("切换单位工程失败", ex);
                websession.Send(WebSocketResponse.Failure("switchUnitProject", "切换失败：" + ex.Message));
            }
        }

        // 启动服务端
        private void StartService(int port)
        {
            // Starts the WebSocket server on the given port, stopping any previous server first so
            // only one instance is held. Setup or Start failures are only logged, and any
            // exception is logged and swallowed, so the caller never sees a failure.
            var logger = _logFactory.Create("UnitProjectForm"); // 获取日志对象，类型名随意
            try
            {
                StopService();
                _webSocketServer = new WebSocketServer();
                if (!_webSocketServer.Setup(port))
                {
                    logger.Error("WebSocket服务端启动失败！Setup failed.");
                    return;
                }
                // Each message is trimmed only to test its first character. A leading '[' means a
                // JSON array of requests and anything else a single request object; the untrimmed
                // text is what gets deserialized.
                _webSocketServer.NewMessageReceived += (session, message) =>
                {
                    logger.Info("收到客户端消息：" + message);
                    try
                    {
                        string msg = message.Trim();
                        if (msg.StartsWith("["))
                        {
                            // Every array element is read as AddTableWebSocketRequest whatever its
                            // option; each case reads only the fields it needs.
                            var requests = JsonConvert.DeserializeObject<List<AddTableWebSocketRequest>>(message);
                            if (requests != null)
                            {
                                // Requests are not run here. Each is queued with BeginInvoke so
                                // the work runs on the thread that owns the form, in array order.
                                foreach (var request in requests)
                                {
                                    switch (request.option)
                                    {
                                        case "addTable":
                                            this.BeginInvoke(new MethodInvoker(() => {
                                                addTableWebSocket(request.parts, null, request.fillAllProjectInfo, request.folderId, request.info, session);
                                            }));
                                            break;
                                        case "switchUnitProject":
                                            this.BeginInvoke(new System.Windows.Forms.MethodInvoker(() => {
                                                this.openUnitProjectWebSocket(request.unitProjectId, session);
                                            }));
                                            break;
                                        case "openNode":
                                            this.BeginInvoke(new MethodInvoker(() => {
                                                openNodeWebSocket(request.tableId, session);
                                            }));
                                            break;
                                        case "deleteNode":
                                            this.BeginInvoke(new MethodInvoker(() => {
                                                deleteNodeWebSocket(request.tableId, session);
                                            }));
                                            break;
                                        case "addTablePkg":
                                            this.BeginInvoke(new MethodInvoker(() => {
                                                addPackageWebSocket(request.packageId, request.info.UnitProjectId, request.parts, session);
                                            }));
                                            break;
                                        case "openNodePkg":
                                            this.BeginInvoke(new MethodInvoker(() => {
                                                openPackageWebSocket(request.tableId, session);
                                            }));
                                            break;
                                        case "deleteNodePkg":
                                            this.BeginInvoke(new MethodInvoker(() => {
                                                deletePackageWebSocket(request.tableId, session);
                                            }));
                                            break;
                                        // In a batch, unknown options are skipped without a reply
                                        // of their own.
                                        default:
                                            break;
                                    }
                                }
                                // The acknowledgement counts all parsed items, skipped ones
                                // included; a three-item array gives 3. It is sent right after
                                // queuing, before any queued handler has run.
                                session.Send(WebSocketResponse.Success("batch", string.Format("成功解析 {0} 条批量请求", requests.Count), null));
                            }
                        }
                        else
                        {
                            var request = JsonConvert.DeserializeObject<AddTableWebSocketRequest>(message);
                            if (request != null)
                            {
                                switch (request.option)
                                {
                                    case "openNode":
                                        this.BeginInvoke(new MethodInvoker(() => {
                                            openNodeWebSocket(request.tableId, session);
                                        }));
                                        break;
                                    case "switchUnitProject":
                                        this.BeginInvoke(new System.Windows.Forms.MethodInvoker(() => {
                                            openUnitProjectWebSocket(request.unitProjectId, session);
                                        }));
                                        break;
                                    case "deleteNode":
                                        this.BeginInvoke(new MethodInvoker(() => {
                                            deleteNodeWebSocket(request.tableId, session);
                                        }));
                                        break;
                                    case "addTablePkg":
                                        this.BeginInvoke(new MethodInvoker(() => {
                                            addPackageWebSocket(request.packageId, request.info.UnitProjectId, request.parts, session);
                                        }));
                                        break;
                                    case "openNodePkg":
                                        this.BeginInvoke(new MethodInvoker(() => {
                                            openPackageWebSocket(request.tableId, session);
                                        }));
                                        break;
                                    case "deleteNodePkg":
                                        this.BeginInvoke(new MethodInvoker(() => {
                                            deletePackageWebSocket(request.tableId, session);
                                        }));
                                        break;
                                    // For a single request, addTable is also the fallback for any
                                    // unknown or missing option, whereas the batch path ignores
                                    // them.
                                    case "addTable":
                                    default:
                                        this.BeginInvoke(new MethodInvoker(() => {
                                            addTableWebSocket(request.parts, null, request.fillAllProjectInfo, request.folderId, request.info, session);
                                        }));
                                        break;
                                }
                            }
                            else
                            {
                                // A message that deserializes to null, such as the literal JSON
                                // null, gets this failure reply.
                                session.Send(WebSocketResponse.Failure("unknown", "解析失败：消息内容为空或格式不正确"));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Malformed JSON and other exceptions raised before queuing are reported
                        // as an "unknown" failure. Exceptions inside queued handlers happen later
                        // on the UI thread and are not caught here.
                        logger.Error("解析WebSocket消息失败", ex);
                        session.Send(WebSocketResponse.Failure("unknown", "解析失败：" + ex.Message));
                    }
                };
                // Greets every new session with a fixed plain-text message before it sends any
                // request.
                _webSocketServer.NewSessionConnected += (session) =>
                {
                    logger.Info("新客户端连接：" + session.SessionID);
                    session.Send("欢迎连接.NET 2.0 WebSocket服务端！");
                };
                // Start's result is only logged. On failure the server object stays in
                // _webSocketServer until the next StopService.
                if (_webSocketServer.Start())
                {
                    logger.Info($"WebSocket服务端已启动，监听端口：{port}");
                }
                else
                {
                    logger.Error("WebSocket服务端启动失败！Start failed.");
                }
            }
            catch (Exception ex)
            {
                logger.Error("StartService error", ex);
            }
        }

        // 关闭服务端
        private void StopService()
        {
            // Stops and disposes the current server if there is one. Exceptions from either call
            // are ignored and the field is cleared regardless, so repeated calls are harmless and
            // StartService always builds a fresh server.
            if (_webSocketServer != null)
            {
                try
                {
                    _webSocketServer.Stop();
                    _webSocketServer.Dispose();
                }
                catch { }
                _webSocketServer = null;
            }
        }

        // 确保服务在窗体关闭时释放
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The server is stopped before the base logic raises FormClosing, so it is stopped
            // even if a handler then cancels the close.
            StopService();
            base.OnFormClosing(e);
        }
        #region Windows 窗体设计器生成的代码
        // _signatureFormVisible starts true, while the copy and refresh flags below start false.
        private bool _signatureFormVisible = true;
        private bool isCopyBy = false;
        private bool isCopyYs = false;
        private bool isRefresh = false;
        private bool isCopyResourceTable = false;
        // Seeded from the clock's tick count when the form instance is created.
        private long addingFileId = DateTime.Now.Ticks;
        private bool _isShowCurrent = false;
        private List<KeyValuePair<string, Type>> _tableHandlerTypes = null;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only when called with disposing true and the
            // container exists; base.Dispose always runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #endregion
    }
}
