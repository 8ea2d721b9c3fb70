/*
 * Hosts the application's main window: the constructor stores the injected sub-forms, sizing and
 * toolbar settings, and the Shown handler embeds the tree form, the center form, the
 * parameter-design form and each configured right-hand tab form as borderless child controls.
 * Shown also sizes the splitters, builds the toolbar menus, opens the start page and only then
 * publishes MainFormShowedEvent. After that the form acts as a command and event handler: bus
 * messages open or detach the parameter-design tab, reload, select or run script in keyed right
 * tabs, rewrite the title, and reload pages registered for unit project, template node or info
 * node changes. The current unit project, template node and info id are shared state, written by
 * the event handlers and read back by GetCurrentShowInfoCommand. Handlers that touch controls go
 * through Invoke, and the key dictionaries are empty until Shown has run.
 */
using SyroRex;
using AppContext = SyroRex.AppContext;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.WebViews;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using WelvoZo.Commands.CenterForms;
using WelvoZo.Commands.CenterForms.CellSettings;
using GarroRa.Commands;
using GarroRa.Commands.Apis.Common;
using GarroRa.Commands.InfoChangedCells;
using GarroRa.Commands.PageUrls;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Identities;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Projects;
using GarroRa.Commands2.Stations;
using GarroRa.Events;
using GarroRa.Events.Lis;
using GarroRa.Events2.Commons;
using GarroRa.Events2.Stations;
using GarroRa.Forms;
using GarroRa.Forms2;
using GarroRa.Forms2.Common;
using MbForm = GarroRa.Forms2.MbForm;
using GarroRa.Models;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarroRa.FormWbs1
{
    public partial class MainForm : Form,
        ICommandHandler<ShowGongLuBaoGaoDangParameterDesignFormCommand>,
        ICommandHandler<ShowGongLuTwoPingDingBiaoParameterDesignFormCommand>,
        ICommandHandler<ShowGongLuFenBuPingDingBiaoParameterDesignFormCommand>,
        ICommandHandler<CloseParameterDesignFormCommand>,
        ICommandHandler<GetCurrentShowInfoCommand>,
        ICommandHandler<ReloadRightTabPageCommand>,
        ICommandHandler<ShowRightTabCommand>,
        ICommandHandler<InvokeRightTabPageJsCommand>,
        IEventHandler<StationStateChangeEvent>,
        IEventHandler<OpenUnitProjectEvent>,
        IEventHandler<ShowTableEvent>,
        IEventHandler<LoadLiEvent>
    {
        private string _softName;
        /// <summary>
        /// Holds the center and tree forms; FormClosing closes each non-null, undisposed entry
        /// before the process exits.
        /// </summary>
        private List<Form> _inlucdeForms;
        private string _projectName;
        /// <summary>
        /// Lives inside GongLuTabPage for the form's lifetime; the page is detached from Tab2 after
        /// Shown and re-added by the three show commands.
        /// </summary>
        private ParameterDesignForm _gongLuForm;
        private ToolModel _tool;
        private string _loginUser;
        private UnitProjectModel _unitProject;
        /// <summary>
        /// Forms collects every right-tab form created in Shown, alongside the two forms passed to
        /// the constructor.
        /// </summary>
        private SubForms _subForms;
        /// <summary>
        /// Called with each LiForm and MbForm right after it is created; TabPageForm instances are
        /// not passed to it.
        /// </summary>
        private Action<object> _handlerRegister;
        /// <summary>
        /// Ordered tab configuration, read in Shown to build the right-hand tabs and by the
        /// LoadLiEvent handler to find the Example tab.
        /// </summary>
        private List<RightTabModel> _rightTabs;
        /// <summary>
        /// WidthPercentage is a share of the primary monitor's maximized width, clamped by the
        /// optional MaxWidth and MinWidth in Shown.
        /// </summary>
        private SideSizeModel _leftSideSize;
        private SideSizeModel _rightSideSize;
        /// <summary>
        /// Last template node seen in ShowTableEvent; compared by Id and OfficialMb so dependent
        /// pages reload only on a real change.
        /// </summary>
        private UniteMbNodeModel _currentMbNode;
        /// <summary>
        /// Last info id seen in ShowTableEvent; null when the shown table has no info.
        /// </summary>
        private long? _currentInfoId;
        private bool _cellAiAskEnabled;
        private string _cellAiAskMenuTextFormat;
        private SyroRex.Ioc.IContainer _container;

        public MainForm(string softName, Form wbsForm, Form centerForm, ParameterDesignForm gongLuForm, string projectName, string loginUser, bool cellAiAskEnabled, string cellAiAskMenuTextFormat, ToolModel tool, List<RightTabModel> rightTabs, SideSizeModel leftSideSize, SideSizeModel rightSideSize, Action<object> handlerRegister)
        {
            _softName = softName;
            // Must be assigned before anything touches _commandSender or the other service
            // properties, because they resolve through this container.
            _container = AppContext.Container;
            _handlerRegister = handlerRegister;
            _rightTabs = rightTabs;
            // A null size setting falls back to 20 percent with no Min or Max clamp.
            _leftSideSize = leftSideSize ?? new SideSizeModel() { WidthPercentage = 20 };
            _rightSideSize = rightSideSize ?? new SideSizeModel() { WidthPercentage = 20 };
            // Controls exist only after this call, so the menu item and button changes below must
            // come after it.
            InitializeComponent();
            Icon = Icon.ExtractAssociatedIcon(PathUtils.GetIconFilePath());
            _subForms = new SubForms()
            {
                wbsForm = wbsForm,
                centerForm = centerForm,
                Forms = new List<Form>()
            };
            _projectName = projectName;
            _loginUser = loginUser;
            _cellAiAskEnabled = cellAiAskEnabled;
            _cellAiAskMenuTextFormat = cellAiAskMenuTextFormat;
            _gongLuForm = gongLuForm;
            _tool = tool;

            // The list is built from the raw arguments, so a null form is stored and later skipped
            // by the closing loop.
            _inlucdeForms = new List<Form>()
            {
                centerForm,
                wbsForm,
            };

            // A null permission model counts as not a manager: the hidden-engineering item is
            // hidden and the self-built template button is disabled.
            var permissionModel = _commandSender.SendAndGetResult<PermissionModel, GetPermissionCommand>(m => m.ReturnPermission);
            HiddenEngineeringSettingsMenuItem.Visible = permissionModel != null && permissionModel.IsManager;
            SelfMbManageToolButton.Enabled = permissionModel != null && permissionModel.IsManager;
        }
        private void HiddenEngineeringSettingsMenuItem_Click(object sender, EventArgs e)
        {
            // Permission is checked again at click time, so the command is sent only if the user
            // is still a manager when the item is clicked.
            var permissionModel = _commandSender.SendAndGetResult<PermissionModel, GetPermissionCommand>(m => m.ReturnPermission);
            if (permissionModel == null || !permissionModel.IsManager) return;
            _commandSender.Send(new ShowHiddenEngineeringConfigCommand());
        }


        /// <summary>
        /// These properties resolve from the container on every access instead of caching the
        /// result, and _log asks the factory for a logger each time it is read.
        /// </summary>
        private ICommandSender _commandSender { get => _container.GetObject<ICommandSender>(); }
        private IEventPublisher _eventPublisher { get => _container.GetObject<IEventPublisher>(); }
        private ILogFactory _logFactory { get => _container.GetObject<ILogFactory>(); }
        private ILog _log { get => _logFactory.Create<MainForm>(); }
        private IWebViewFactory _webViewFactory { get => _container.GetObject<IWebViewFactory>(); }

        private string GetFormTitle()
        {
            var currentSoftVersion = "4.3.0.4";
            var permissionModel = _commandSender.SendAndGetResult<PermissionModel, GetPermissionCommand>(m => m.ReturnPermission);
            var powerText = string.Empty;
            // Managers get the administrator tag whether or not a unit project is open. Other
            // users get edit or view depending on AllowEdit for the current unit project, and an
            // empty tag when none is open.
            if (permissionModel.IsManager)
            {
                powerText = "[管理员]";
            }
            else
            {
                if (_unitProject != null)
                {
                    var unitPermissionModel = _commandSender.SendAndGetResult<UnitProjectPermissionModel, GetUnitProjectPermissionCommand>(new GetUnitProjectPermissionCommand()
                    {
                        UnitProjectId = _unitProject.Id
                    }, m => m.ReturnPermission);
                    if (unitPermissionModel.AllowEdit)
                    {
                        powerText = "[编制]";
                    }
                    else
                    {
                        powerText = "[查看]";
                    }
                }
            }
            var state = _commandSender.SendAndGetResult<GetStationStateCommand.StateModel, GetStationStateCommand>(m => m.ReturnState);

            var result = _projectName + "-" + _softName + "V" + currentSoftVersion + " 登录人:" + _loginUser;
            // Trial packages show only the trial note, local packages get no licence note, and
            // every other package is checked for expiry.
            if (state.IsTrialPackage)
            {
                result += " (试用)";
            }
            else if (!state.IsLocalPackage)
            {
                if (state.IsExpired)
                {
                    result += " (已过期)";
                }
                else if ((state.ExpiredDateTime - DateTime.Now).TotalDays <= 10)
                {
                    result += " (即将到期)";
                }
                else
                {
                    result += " (至" + state.ExpiredDateTime.ToString("yyyy/MM/dd") + ")";
                }
            }
            result += " 权限:" + powerText;
            return result;
        }
        /// <summary>
        /// Goes through Invoke because the station and unit-project event handlers call it; Invoke
        /// needs the window handle, which exists once Shown has fired.
        /// </summary>
        private void UpdateFormTitle()
        {
            this.Invoke(() => {
                this.Text = GetFormTitle();
            });
        }
        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Read before the title is built so that a user who is not a manager gets a permission
            // tag on the first title.
            _unitProject = _commandSender.SendAndGetResult<UnitProjectModel, GetCurrentUnitProjectCommand>(m => m.ReturnUnitProject);

            //运行主窗口
            _subForms.wbsForm.TopLevel = false;
            _subForms.wbsForm.FormBorderStyle = FormBorderStyle.None;
            _subForms.wbsForm.Dock = DockStyle.Fill;
            WbsTabPage.Controls.Add(_subForms.wbsForm);
            _subForms.wbsForm.Show();

            _subForms.centerForm.TopLevel = false;
            _subForms.centerForm.FormBorderStyle = FormBorderStyle.None;
            _subForms.centerForm.Dock = DockStyle.Fill;
            MainSplitContainer2.Panel1.Controls.Add(_subForms.centerForm);
            _subForms.centerForm.Show();

            // Clears the designer's tab pages so that Tab2 shows only the configured tabs;
            // GongLuTabPage is added back only by the show commands.
            foreach (TabPage x in Tab2.TabPages)
            {
                Tab2.TabPages.Remove(x);
            }
            // Each configured tab is turned into a form, then a TabPage is created to host it.
            // Unknown tab types hit continue and get no page at all.
            foreach (var model in _rightTabs)
            {
                Form form = null;
                switch (model.TabType)
                {
                    case RightTabType.Page:
                        {
                            // Only Page tabs can be reloaded, either through the three change
                            // lists or by key through ReloadRightTabPageCommand.
                            var pageForm = new TabPageForm(model.Url, _commandSender, _eventPublisher, _webViewFactory);
                            _subForms.Forms.Add(pageForm);
                            if (model.PageRefreshOnInfoNodeChanged)
                            {
                                _infoNodeChangeRelateTabForms.Add(pageForm);
                            }
                            if (model.PageRefreshOnMbNodeChanged)
                            {
                                _mbNodeChangeRelateTabForms.Add(pageForm);
                            }
                            if (model.PageRefreshOnUnitProjectChanged)
                            {
                                _unitProjectChangeRelateTabForms.Add(pageForm);
                            }
                            // An empty key makes the tab unreachable by key; with duplicate keys
                            // the first tab wins and later ones cannot be addressed by key.
                            if (!string.IsNullOrEmpty(model.Key) && !_rightTabPageForms.ContainsKey(model.Key))
                            {
                                _rightTabPageForms.Add(model.Key, pageForm);
                            }
                            form = pageForm;
                        }
                        break;
                    case RightTabType.Example:
                        {
                            var liForm = new LiForm(_commandSender, _eventPublisher, _logFactory);
                            _subForms.Forms.Add(liForm);
                            // Handed to the registration callback, and not to the reload lists, so
                            // it cannot be reached by ReloadRightTabPageCommand or
                            // InvokeRightTabPageJsCommand.
                            _handlerRegister(liForm);

                            form = liForm;
                        }
                        break;
                    case RightTabType.MbTree:
                        {
                            var mbForm = new MbForm(_commandSender, _eventPublisher, _logFactory, _webViewFactory, _cellAiAskEnabled, _cellAiAskMenuTextFormat);
                            _subForms.Forms.Add(mbForm);
                            _handlerRegister(mbForm);

                            form = mbForm;
                        }
                        break;
                    default:
                        continue;
                }
                var tabPage = new TabPage { Text = model.Name };
                Tab2.TabPages.Add(tabPage);
                // Every tab type with a key is recorded here, so ShowRightTabCommand and the
                // LoadLiEvent handler can find it; only Page tabs also appear in
                // _rightTabPageForms.
                if (!string.IsNullOrEmpty(model.Key) && !_rightTabPages.ContainsKey(model.Key))
                {
                    _rightTabPages.Add(model.Key, tabPage);
                }
                form.TopLevel = false;
                form.FormBorderStyle = FormBorderStyle.None;
                form.Dock = DockStyle.Fill;
                tabPage.Controls.Add(form);
                form.Show();
            }

            // The form stays parented to GongLuTabPage after the page is removed from Tab2, so
            // re-adding the page shows the same form instance again.
            _gongLuForm.TopLevel = false;
            _gongLuForm.FormBorderStyle = FormBorderStyle.None;
            _gongLuForm.Dock = DockStyle.Fill;
            GongLuTabPage.Controls.Add(_gongLuForm);
            _gongLuForm.Show();
            Tab2.TabPages.Remove(GongLuTabPage);

            LeftTab1.Dock = DockStyle.Fill;
            UpdateFormTitle();

            // Replaces the designer's splitter width of 13 and its fixed positions with docking,
            // so the widths computed below apply to the full client area.
            MainSplitContainer1.SplitterWidth = 10;
            MainSplitContainer2.SplitterWidth = 10;
            MainSplitContainer1.Dock = DockStyle.Fill;
            MainSplitContainer2.Dock = DockStyle.Fill;

            // Integer arithmetic: at 1920 pixels wide and 20 percent this gives 384; at 1366 it
            // gives 27320 / 100 = 273. MaxWidth is applied first, then MinWidth, so MinWidth wins
            // when the two conflict.
            var leftSideWidth = SystemInformation.PrimaryMonitorMaximizedWindowSize.Width * _leftSideSize.WidthPercentage / 100;
            if (_leftSideSize.MaxWidth.HasValue && leftSideWidth > _leftSideSize.MaxWidth.Value)
            {
                leftSideWidth = _leftSideSize.MaxWidth.Value;
            }
            if (_leftSideSize.MinWidth.HasValue && leftSideWidth < _leftSideSize.MinWidth.Value)
            {
                leftSideWidth = _leftSideSize.MinWidth.Value;
            }
            MainSplitContainer1.SplitterDistance = leftSideWidth;

            var rightSideWidth = SystemInformation.PrimaryMonitorMaximizedWindowSize.Width * _rightSideSize.WidthPercentage / 100;
            if (_rightSideSize.MaxWidth.HasValue && rightSideWidth > _rightSideSize.MaxWidth.Value)
            {
                rightSideWidth = _rightSideSize.MaxWidth.Value;
            }
            if (_rightSideSize.MinWidth.HasValue && rightSideWidth < _rightSideSize.MinWidth.Value)
            {
                rightSideWidth = _rightSideSize.MinWidth.Value;
            }
            // SplitterDistance is measured from the left edge, so the right panel's width is taken
            // from the far end. A 1500-pixel container with a 10-pixel splitter and a 384-pixel
            // side gives 1106.
            MainSplitContainer2.SplitterDistance = MainSplitContainer2.Width - MainSplitContainer2.SplitterWidth - rightSideWidth;
            // A configured height resizes the toolbar panel; otherwise the designer's height of 75
            // stays.
            if (_tool.Height.HasValue)
            {
                panel1.Height = _tool.Height.Value;
            }
            TopTool.Dock = DockStyle.Fill;
            // Toolbar items come from _tool.Menus and are built at run time.
            ToolStripItemUtils.LoadToolMenus(this, _commandSender, TopTool, _tool.Menus, _tool.FontSize);
            // Opens the start page in the center area, with its URL fetched from the bus and a
            // script object bound to this form.
            _commandSender.Send(new OpenInfoCommand()
            {
                Infos = new List<OpenInfoCommand.InfoModel>()
                {
                    new OpenInfoCommand.PageInfoModel()
                    {
                        Title = "云上资料",
                        Url=_commandSender.SendAndGetResult<string, GetCenterPageCommand>(m => m.ReturnUrl),
                        WebBrowserScriptObject =new CommonWebBrowserScriptObject(_commandSender, _eventPublisher, this),
                        WebViewFactory = _webViewFactory
                    }
                }
            });

            // Published only after every child form and tab is in place, so handlers of this event
            // can rely on the right-tab dictionaries being filled.
            _eventPublisher.Publish(new MainFormShowedEvent());
            Activate();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Sent before the confirmation prompt, so it still runs when the user cancels the
            // close.
            _commandSender.Send(new GarroRa.Commands.Apis.InfoVersions.UpdateInfoVersionUserCommand());
            var checkTips = _commandSender.SendAndGetResult<bool, CheckCloseWithTipsCommand>(m => m.Tips);
            // When the close-with-tips check is off, the prompt, the save and the sync wait are
            // all skipped and closing goes straight to the token check.
            if (checkTips)
            {
                {
                    var result = MessageBoxDialog.Show(this, "确定要退出软件？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.None);
                    if (result == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                {
                    // Saves an open cell only after the user has confirmed the exit.
                    _commandSender.Send(new SaveCellIfOpenCommand());
                }
                {
                    var uploadAmount = _commandSender.SendAndGetResult<int, GetFileCountCommand>(m => m.ReturnAmount);
                    if (uploadAmount > 0)
                    {
                        // Polls the pending file count every 200 ms and updates the progress text.
                        // An exception waits a second and retries, and the loop ends when the
                        // count reaches zero or the wait is cancelled.
                        LoadingTaskForm.Start(string.Format("{0}份资料正在同步，请稍等...", uploadAmount), true, (progressReport, checkCancel, f) => {
                            while (true)
                            {
                                if (checkCancel())
                                {
                                    break;
                                }
                                try
                                {
                                    var tempAmount = _commandSender.SendAndGetResult<int, GetFileCountCommand>(m => m.ReturnAmount);

                                    if (tempAmount > 0)
                                    {
                                        progressReport(string.Format("{0}份资料正在同步，请稍等...", tempAmount));
                                        System.Threading.Thread.Sleep(200);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                catch (Exception)
                                {
                                    System.Threading.Thread.Sleep(1000);
                                }
                            }
                        }, f => { }, null, null, null, 300, null);
                    }
                }
            }
            // A failing logout is swallowed so that the close still goes ahead.
            var clearToken = _commandSender.SendAndGetResult<bool, CheckCloseWithCelarTokenCommand>(m => m.ClearToken);
            if (clearToken)
            {
                try
                {
                    _commandSender.Send(new LogoutCommand());
                }
                catch (Exception)
                {
                }
            }
            foreach (var childForm in _inlucdeForms)
            {
                if (childForm != null && !childForm.IsDisposed)
                {
                    childForm.Close();
                }
            }
            // Ends the whole process with code 0, so the embedded forms and any other windows
            // close with it.
            Environment.Exit(0);
        }

        private void TopToolExitButton_Click(object sender, EventArgs e)
        {
            // Goes through Close so that MainForm_FormClosing runs its prompt, sync wait and
            // logout steps.
            this.Close();
        }

        #region 接口事件
        /// <summary>
        /// Attaches the parameter-design page, selects it, and opens a report-sheet cell in it.
        /// Only this handler also expands the right panel when it is collapsed.
        /// </summary>
        void ICommandHandler<ShowGongLuBaoGaoDangParameterDesignFormCommand>.Handle(ShowGongLuBaoGaoDangParameterDesignFormCommand command)
        {
            this.Invoke(() => {
                Tab2.TabPages.Add(GongLuTabPage);
                Tab2.SelectedIndex = Tab2.TabPages.IndexOf(GongLuTabPage);
                _gongLuForm.OpenBaoGaoDang(command.Cell, command.Info, command.FillInfoAction);

                if (MainSplitContainer2.IsCollapse)
                {
                    MainSplitContainer2.IsCollapse = false;
                }
            });
        }

        /// <summary>
        /// Same attach-and-select steps as the report-sheet handler, opening an evaluation table
        /// with its WBS node and table data; the right panel's collapse state is left unchanged.
        /// </summary>
        void ICommandHandler<ShowGongLuTwoPingDingBiaoParameterDesignFormCommand>.Handle(ShowGongLuTwoPingDingBiaoParameterDesignFormCommand command)
        {
            this.Invoke(() => {
                Tab2.TabPages.Add(GongLuTabPage);
                Tab2.SelectedIndex = Tab2.TabPages.IndexOf(GongLuTabPage);
                _gongLuForm.OpenPingDingBiao(command.Cell, command.WbsNode, command.ProjectId, command.TableNumber, command.TableName, command.FillInfoAction);
            });
        }

        void ICommandHandler<ShowGongLuFenBuPingDingBiaoParameterDesignFormCommand>.Handle(ShowGongLuFenBuPingDingBiaoParameterDesignFormCommand command)
        {
            this.Invoke(() => {
                Tab2.TabPages.Add(GongLuTabPage);
                Tab2.SelectedIndex = Tab2.TabPages.IndexOf(GongLuTabPage);
                _gongLuForm.OpenFenBuPingDingBiao(command.Cell, command.WbsNode, command.ProjectId, command.TableNumber, command.TableName, command.FillInfoAction);
            });
        }

        /// <summary>
        /// Detaches the page but leaves the form inside it, ready for the next show command.
        /// </summary>
        void ICommandHandler<CloseParameterDesignFormCommand>.Handle(CloseParameterDesignFormCommand command)
        {
            this.Invoke(() => {
                Tab2.TabPages.Remove(GongLuTabPage);
            });
        }
        /// <summary>
        /// Station state drives the licence note, so the title is rebuilt whenever that state
        /// changes.
        /// </summary>
        void IEventHandler<StationStateChangeEvent>.Handle(StationStateChangeEvent @event)
        {
            UpdateFormTitle();
        }
        void IEventHandler<OpenUnitProjectEvent>.Handle(OpenUnitProjectEvent @event)
        {
            // The model is built from the event's id and name instead of being queried, so the
            // next title query asks for edit permission on this id.
            _unitProject = new UnitProjectModel() { Id = @event.UnitProjectId, Name = @event.UnitProjectName };
            UpdateFormTitle();
            if (_unitProjectChangeRelateTabForms.Count > 0)
            {
                this.Invoke(() => {
                    foreach (var tabPageForm in _unitProjectChangeRelateTabForms)
                    {
                        // Each reload has its own try, so a page that throws does not stop the
                        // remaining pages from reloading.
                        try
                        {
                            tabPageForm.ReloadPage();
                        }
                        catch (Exception)
                        {
                        }
                    }
                });
            }
        }
        /// <summary>
        /// Filled in Shown from each Page tab's refresh flags; one form can appear in several
        /// lists.
        /// </summary>
        private List<TabPageForm> _mbNodeChangeRelateTabForms = new List<TabPageForm>();
        private List<TabPageForm> _infoNodeChangeRelateTabForms = new List<TabPageForm>();
        private List<TabPageForm> _unitProjectChangeRelateTabForms = new List<TabPageForm>();
        private void ChangeMbNode(UniteMbNodeModel mbNode)
        {
            // The check is null-safe on both sides: null to null reloads nothing, and the same Id
            // with a different OfficialMb counts as a new node.
            if (_currentMbNode?.Id != mbNode?.Id || _currentMbNode?.OfficialMb != mbNode?.OfficialMb)
            {
                _currentMbNode = mbNode;
                if (_mbNodeChangeRelateTabForms.Count > 0)
                {
                    this.Invoke(() => {
                        foreach (var tabPageForm in _mbNodeChangeRelateTabForms)
                        {
                            try
                            {
                                tabPageForm.ReloadPage();
                            }
                            catch (Exception)
                            {
                            }
                        }
                    });
                }
            }
        }
        private void ChangeInfoNode(long? infoId)
        {
            // Nullable comparison, so moving between a table with an info and one without still
            // triggers reloads.
            if (_currentInfoId != infoId)
            {
                _currentInfoId = infoId;

                if (_infoNodeChangeRelateTabForms.Count > 0)
                {
                    this.Invoke(() => {
                        foreach (var tabPageForm in _infoNodeChangeRelateTabForms)
                        {
                            try
                            {
                                tabPageForm.ReloadPage();
                            }
                            catch (Exception)
                            {
                            }
                        }
                    });
                }
            }
        }
        void IEventHandler<ShowTableEvent>.Handle(ShowTableEvent @event)
        {
            UniteMbNodeModel mbNode;
            // The node is looked up only when both the id and the official flag are present;
            // otherwise the current node becomes null.
            if (@event.MbNodeId.HasValue && @event.OfficialMb.HasValue)
            {
                mbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand()
                {
                    MbNodeId = @event.MbNodeId.Value,
                    OfficialMb = @event.OfficialMb.Value,
                }, m => m.ReturnInfo);
            }
            else
            {
                mbNode = null;
            }

            // The template node is updated before the info id, so template-dependent pages reload
            // first.
            ChangeMbNode(mbNode);
            ChangeInfoNode(@event.InfoId);
        }

        void IEventHandler<LoadLiEvent>.Handle(LoadLiEvent @event)
        {
            // Uses the first Example tab in the configuration. A missing tab, a null key or an
            // unknown key leaves the title unchanged.
            var setting = _rightTabs.XFind(m => m.TabType == RightTabType.Example);
            if (setting == null)
            {
                return;
            }
            var liTabName = setting.Name;
            TabPage tabPage = null;
            if (setting.Key != null) _rightTabPages.TryGetValue(setting.Key, out tabPage);
            if (tabPage != null)
            {
                this.Invoke(() => {
                    // A count of 3 with the name "X" gives "X(3)"; a count of zero or less
                    // restores the plain name.
                    tabPage.Text = @event.LiAmount > 0 ? string.Format("{0}({1})", liTabName, @event.LiAmount) : liTabName;
                });
            }
        }

        void ICommandHandler<GetCurrentShowInfoCommand>.Handle(GetCurrentShowInfoCommand command)
        {
            InfoModel info;
            if (_currentInfoId != null)
            {
                // The info is fetched again on every request, while the unit project and template
                // node are returned as cached.
                info = _commandSender.SendAndGetResult<InfoModel, GetInfoCommand>(new GetInfoCommand()
                {
                    InfoId = _currentInfoId.Value,
                }, m => m.ReturnInfo);
            }
            else
            {
                info = null;
            }
            command.ReturnInfo = new GetCurrentShowInfoCommand.ShowInfoModel()
            {
                UnitProject = _unitProject,
                MbNode = _currentMbNode,
                Info = info,
            };
        }
        /// <summary>
        /// Both maps are keyed by RightTabModel.Key and filled only in Shown, so commands sent
        /// before then find nothing.
        /// </summary>
        Dictionary<string, TabPageForm> _rightTabPageForms = new Dictionary<string, TabPageForm>();
        Dictionary<string, TabPage> _rightTabPages = new Dictionary<string, TabPage>();
        void ICommandHandler<ReloadRightTabPageCommand>.Handle(ReloadRightTabPageCommand command)
        {

            // An unknown key, or a key that belongs to a tab that is not a Page tab, is ignored
            // without error.
            if (_rightTabPageForms.TryGetValue(command.Key, out var form))
            {
                this.Invoke(() => {
                    form.ReloadPage();
                });
            }
        }
        void ICommandHandler<ShowRightTabCommand>.Handle(ShowRightTabCommand command)
        {
            if (_rightTabPages.TryGetValue(command.Key, out var tabPage))
            {
                this.Invoke(() => {
                    Tab2.SelectTab(tabPage);
                });
            }
        }

        void ICommandHandler<InvokeRightTabPageJsCommand>.Handle(InvokeRightTabPageJsCommand command)
        {
            // Selecting the tab and running the script are independent, so a keyed tab that is not
            // a Page tab is selected but gets no script call.
            if (_rightTabPages.TryGetValue(command.TabKey, out var tabPage))
            {
                this.Invoke(() => {
                    Tab2.SelectTab(tabPage);
                });
            }
            if (_rightTabPageForms.TryGetValue(command.TabKey, out var tabPageForm))
            {
                this.Invoke(() => {
                    tabPageForm.InvokeJs(command.JsCommandType, command.JsCommandData);
                });
            }
        }
        #endregion

        /// <summary>
        /// Groups the two forms passed to the constructor with the list of right-tab forms built in
        /// Shown.
        /// </summary>
        private class SubForms
        {
            public Form wbsForm { get; set; }
            public Form centerForm { get; set; }
            public List<Form> Forms { get; set; }
        }
    }
}
