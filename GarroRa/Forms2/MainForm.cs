/*
 * Main application window that embeds other forms into a three-pane layout and reacts to commands
 * and events on a message bus. The left pane holds the WBS form and the middle pane holds the
 * center form. The right tab strip is built from a list of RightTabModel entries, plus a
 * parameter-design tab that is shown on demand. The constructor stores its inputs and sets
 * permission-gated menu state. MainForm_Shown must then run to embed the child forms, build the
 * tabs, size the splitters, load the toolbar and open the center page. Shared state (_unitProject,
 * _currentMbNode, _currentInfoId) decides which page tabs reload when handlers see a change, and
 * closing ends the whole process.
 */
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Ioc;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WebViews;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.UserControls;
using WelvoZo.Commands.CenterForms;
using WelvoZo.Commands.CenterForms.CellSettings;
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
using GarroRa.Events.Lis;
using GarroRa.Events2.Commons;
using GarroRa.Events2.Stations;
using GarroRa.Forms;
using GarroRa.Forms2.Common;
using GarroRa.Models;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using PathUtils = GarroRa.Utils.PathUtils;

namespace GarroRa.Forms2
{
    public class MainForm : Form
        , ICommandHandler<ShowGongLuBaoGaoDangParameterDesignFormCommand>
        , ICommandHandler<ShowGongLuPingDingBiaoParameterDesignFormCommand>
        , ICommandHandler<CloseParameterDesignFormCommand>
        , ICommandHandler<GetCurrentShowInfoCommand>
        , ICommandHandler<ReloadRightTabPageCommand>
        , ICommandHandler<ShowRightTabCommand>
        , ICommandHandler<InvokeRightTabPageJsCommand>
        , IEventHandler<StationStateChangeEvent>
        , IEventHandler<OpenUnitProjectEvent>
        , IEventHandler<ShowTableEvent>
        , IEventHandler<LoadLiEvent>
    {
        #region 属性

        /// <summary>
        /// Each bus and service property resolves from _container on every read, so _container must
        /// be assigned before any of them is used; the constructor does this first.
        /// </summary>
        private ICommandSender _commandSender
        {
            get { return _container.GetObject<ICommandSender>(); }
        }
        private IEventPublisher _eventPublisher
        {
            get { return _container.GetObject<IEventPublisher>(); }
        }
        private ILogFactory _logFactory
        {
            get { return _container.GetObject<ILogFactory>(); }
        }
        /// <summary>
        /// A logger is created through the factory on each read rather than stored.
        /// </summary>
        private ILog _log
        {
            get { return _logFactory.Create<MainForm>(); }
        }
        private IWebViewFactory _webViewFactory
        {
            get { return _container.GetObject<IWebViewFactory>(); }
        }

        private string _softName;
        /// <summary>
        /// Forms that FormClosing closes before the process exits; the constructor fills it with
        /// the center and WBS forms only.
        /// </summary>
        private List<Form> _inlucdeForms;
        private string _projectName;
        /// <summary>
        /// Parameter-design form hosted inside GongLuTabPage; that tab joins the right strip only
        /// while a ShowGongLu... command has it open.
        /// </summary>
        private ParameterDesignForm _gongLuForm;
        private ToolModel _tool;
        private string _loginUser;
        /// <summary>
        /// Null until MainForm_Shown queries it or an OpenUnitProjectEvent arrives; while null,
        /// GetFormTitle leaves out the unit name and gives non-managers an empty permission text.
        /// </summary>
        private UnitProjectModel _unitProject;
        private SubForms _subForms;
        /// <summary>
        /// Callback supplied by the creator; MainForm_Shown passes it each LiForm and MbForm right
        /// after constructing them.
        /// </summary>
        private Action<object> _handlerRegister;
        /// <summary>
        /// Descriptions of the right tabs; their order is the tab order, and MainForm_Shown
        /// enumerates the list, so it must not be null.
        /// </summary>
        private List<RightTabModel> _rightTabs;
        /// <summary>
        /// Width settings for the two side panes; when the constructor receives null, it uses a 20
        /// percent width with no bounds.
        /// </summary>
        private SideSizeModel _leftSideSize;
        private SideSizeModel _rightSideSize;
        /// <summary>
        /// Last shown template node and info id; ChangeMbNode and ChangeInfoNode compare against
        /// them so that pages reload only on a real change, and GetCurrentShowInfoCommand reports
        /// them.
        /// </summary>
        private UniteMbNodeModel _currentMbNode;
        private long? _currentInfoId;
        private bool _cellAiAskEnabled;
        private string _cellAiAskMenuTextFormat;
        private SyroRex.Ioc.IContainer _container;

        #endregion

        #region 方法

        private string GetFormTitle()
        {
            var version = "4.3.0.4".ToString();
            var permission = _commandSender.SendAndGetResult(new GetPermissionCommand(), m => m.ReturnPermission);
            string permissionText = string.Empty;
            if (permission.IsManager)
            {
                permissionText = "[管理员]";
            }
            else
            {
                if (_unitProject != null)
                {
                    var unitPermission = _commandSender.SendAndGetResult(new GetUnitProjectPermissionCommand { UnitProjectId = _unitProject.Id }, m => m.ReturnPermission);
                    if (unitPermission.AllowEdit)
                    {
                        permissionText = "[编制]";
                    }
                    else
                    {
                        permissionText = "[查看]";
                    }
                }
            }
            // The station state is read on every rebuild, so the licence suffix follows
            // StationStateChangeEvent.
            var stateInfo = _commandSender.SendAndGetResult(new GetStationStateCommand(), m => m.ReturnState);

            var sb = _projectName;
            if (_unitProject != null)
            {
                sb += "-" + _unitProject.Name;
            }
            sb += "-" + _softName + "V" + version + " 登录人:" + _loginUser;

            // Trial wins over all other states, and a local package gets no licence suffix at all.
            if (stateInfo.IsTrialPackage)
            {
                sb += " (试用)";
            }
            else if (!stateInfo.IsLocalPackage)
            {
                if (stateInfo.IsExpired)
                {
                    sb += " (已过期)";
                }
                else if ((stateInfo.ExpiredDateTime - DateTime.Now).TotalDays <= 10)
                {
                    sb += " (即将到期)";
                }
                else
                {
                    sb += " (至" + stateInfo.ExpiredDateTime.ToString("yyyy/MM/dd") + ")";
                }
            }

            sb += " 权限:" + permissionText;

            return sb;
        }

        /// <summary>
        /// The caption is set through this.Invoke so that callers on bus threads can refresh it;
        /// GetFormTitle itself sends several commands, all inside that call.
        /// </summary>
        private void UpdateFormTitle()
        {
            this.Invoke(() =>
            {
                this.Text = GetFormTitle();
            });
        }

        /// <summary>
        /// One-time layout after the window first appears. The unit project is fetched before
        /// UpdateFormTitle further down, so the first caption already carries its permission text.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            _unitProject = _commandSender.SendAndGetResult(new GetCurrentUnitProjectCommand(), m => m.ReturnUnitProject);

            // A Form can only sit inside another control once TopLevel is false; removing the
            // border and docking to Fill make it look like a pane.
            _subForms.wbsForm.TopLevel = false;
            _subForms.wbsForm.FormBorderStyle = FormBorderStyle.None;
            _subForms.wbsForm.Dock = DockStyle.Fill;
            this.WbsTabPage.Controls.Add(_subForms.wbsForm);
            _subForms.wbsForm.Show();

            _subForms.centerForm.TopLevel = false;
            _subForms.centerForm.FormBorderStyle = FormBorderStyle.None;
            _subForms.centerForm.Dock = DockStyle.Fill;
            this.MainSplitContainer2.Panel1.Controls.Add(_subForms.centerForm);
            _subForms.centerForm.Show();

            // Designer-made pages are removed so the strip holds only tabs built from _rightTabs.
            // GongLuTabPage keeps its reference and is added back by the ShowGongLu... handlers.
            foreach (TabPage page in this.Tab2.TabPages)
            {
                this.Tab2.TabPages.Remove(page);
            }
            // Each entry becomes one hosted form and one tab page. TabType values other than Page,
            // Example and MbTree produce form = null and are skipped, with no tab created.
            foreach (var info in _rightTabs)
            {
                Form form;
                switch (info.TabType)
                {
                    case RightTabType.Page:
                        {
                            // Page tabs are web pages; each PageRefreshOn... flag adds the same
                            // form to the matching reload list, so one form can be in several
                            // lists.
                            form = new TabPageForm(info.Url,
                                _commandSender,
                                _eventPublisher,
                                _webViewFactory);
                            _subForms.Forms.Add(form);
                            if (info.PageRefreshOnInfoNodeChanged)
                            {
                                _infoNodeChangeRelateTabForms.Add((TabPageForm)form);
                            }
                            if (info.PageRefreshOnMbNodeChanged)
                            {
                                _mbNodeChangeRelateTabForms.Add((TabPageForm)form);
                            }
                            if (info.PageRefreshOnUnitProjectChanged)
                            {
                                _unitProjectChangeRelateTabForms.Add((TabPageForm)form);
                            }
                            // Only the first entry with a given key becomes addressable by
                            // ReloadRightTabPage and InvokeRightTabPageJs; later duplicates still
                            // get a tab but cannot be reached by key.
                            if (!string.IsNullOrEmpty(info.Key) && !_rightTabPageForms.ContainsKey(info.Key))
                            {
                                _rightTabPageForms.Add(info.Key, (TabPageForm)form);
                            }
                        }
                        break;
                    case RightTabType.Example:
                        {
                            form = new LiForm(_commandSender, _eventPublisher, _logFactory);
                            _subForms.Forms.Add(form);

                            // LiForm and MbForm go through the creator's callback; Page forms do
                            // not.
                            _handlerRegister(form);
                        }
                        break;
                    case RightTabType.MbTree:
                        {
                            form = new MbForm(
                                _commandSender,
                                _eventPublisher,
                                _logFactory,
                                _webViewFactory,
                                _cellAiAskEnabled,
                                _cellAiAskMenuTextFormat
                                );
                            _subForms.Forms.Add(form);

                            _handlerRegister(form);
                        }
                        break;
                    default:
                        form = null;
                        break;
                }
                if (form == null)
                {
                    continue;
                }

                var tabPage = new TabPage { Text = info.Name };
                this.Tab2.TabPages.Add(tabPage);
                // Any created tab with a key, whatever its type, can be selected through
                // ShowRightTabCommand; the same first-key-wins rule applies.
                if (!string.IsNullOrEmpty(info.Key) && !_rightTabPages.ContainsKey(info.Key))
                {
                    _rightTabPages.Add(info.Key, tabPage);
                }

                form.TopLevel = false;
                form.FormBorderStyle = FormBorderStyle.None;
                form.Dock = DockStyle.Fill;
                tabPage.Controls.Add(form);
                form.Show();
            }

            // The parameter-design form is embedded now, but its tab is kept out of the strip
            // until a command asks for it.
            _gongLuForm.TopLevel = false;
            _gongLuForm.FormBorderStyle = FormBorderStyle.None;
            _gongLuForm.Dock = DockStyle.Fill;
            this.GongLuTabPage.Controls.Add(_gongLuForm);
            _gongLuForm.Show();

            this.Tab2.TabPages.Remove(GongLuTabPage);

            this.LeftTab1.Dock = DockStyle.Fill;

            UpdateFormTitle();

            // Splitter widths are set before the distances below, because the right-pane
            // calculation subtracts SplitterWidth.
            this.MainSplitContainer1.SplitterWidth = 10;
            this.MainSplitContainer2.SplitterWidth = 10;
            this.MainSplitContainer1.Dock = DockStyle.Fill;
            this.MainSplitContainer2.Dock = DockStyle.Fill;

            // Integer math on the primary monitor's maximized width, clamped by MaxWidth first and
            // then MinWidth, so MinWidth wins if the two conflict. Example: 1366 * 15 / 100 = 204
            // after truncation, and with MinWidth 250 the result becomes 250.
            var leftWidth = SystemInformation.PrimaryMonitorMaximizedWindowSize.Width * _leftSideSize.WidthPercentage / 100;
            if (_leftSideSize.MaxWidth.HasValue && leftWidth > _leftSideSize.MaxWidth.Value)
            {
                leftWidth = _leftSideSize.MaxWidth.Value;
            }
            if (_leftSideSize.MinWidth.HasValue && leftWidth < _leftSideSize.MinWidth.Value)
            {
                leftWidth = _leftSideSize.MinWidth.Value;
            }
            this.MainSplitContainer1.SplitterDistance = leftWidth;

            var rightWidth = SystemInformation.PrimaryMonitorMaximizedWindowSize.Width * _rightSideSize.WidthPercentage / 100;
            if (_rightSideSize.MaxWidth.HasValue && rightWidth > _rightSideSize.MaxWidth.Value)
            {
                rightWidth = _rightSideSize.MaxWidth.Value;
            }
            if (_rightSideSize.MinWidth.HasValue && rightWidth < _rightSideSize.MinWidth.Value)
            {
                rightWidth = _rightSideSize.MinWidth.Value;
            }
            // The right pane is Panel2, but SplitterDistance is measured from the left. A
            // 1500-wide container with a 10-wide splitter and a right width of 384 gives 1500 - 10
            // - 384 = 1106.
            this.MainSplitContainer2.SplitterDistance = (this.MainSplitContainer2.Width - MainSplitContainer2.SplitterWidth) - rightWidth;

            // An optional toolbar height overrides the designer height of the top panel; toolbar
            // items are then built from _tool.Menus at _tool.FontSize.
            if (_tool.Height.HasValue)
            {
                panel1.Height = _tool.Height.Value;
            }
            this.TopTool.Dock = DockStyle.Fill;
            ToolStripItemUtils.LoadToolMenus(this, _commandSender,
                TopTool,
                _tool.Menus, _tool.FontSize);

            // Opens the center page in the middle pane; its URL comes from GetCenterPageCommand,
            // and the script object gets this form plus the bus.
            _commandSender.Send(new OpenInfoCommand
            {
                Infos = new List<OpenInfoCommand.InfoModel>
                {
                    new OpenInfoCommand.PageInfoModel
                    {
                        Title = "云上资料",
                        Url = _commandSender.SendAndGetResult(new GetCenterPageCommand(), m => m.ReturnUrl),
                        WebBrowserScriptObject=new CommonWebBrowserScriptObject(_commandSender,_eventPublisher,this),
                        WebViewFactory = _webViewFactory
                    }
                }
            });

            // Published last, so subscribers see the window with all panes, tabs and the toolbar
            // in place.
            _eventPublisher.Publish(new MainFormShowedEvent());

            this.Activate();
        }

        /// <summary>
        /// Closing sequence. When CheckCloseWithTipsCommand asks for it, the user confirms, the
        /// open cell is saved, and pending file sync is waited on. The token may then be cleared,
        /// included forms are closed, and the process exits. Cancelling the confirmation is the
        /// only path that keeps the window open.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            bool hasTip = _commandSender.SendAndGetResult(new CheckCloseWithTipsCommand(), m => m.Tips);

            if (hasTip)
            {
                if (MessageBoxDialog.Show(this, "确定要退出软件？", "提示", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }

                _commandSender.Send(new SaveCellIfOpenCommand());

                var count = _commandSender.SendAndGetResult(new GetFileCountCommand(), m => m.ReturnAmount);
                if (count > 0)
                {
                    // The polling loop re-reads the pending count every 200 ms and stops when the
                    // count reaches 0 or the user cancels. A failed read waits 1 s and tries
                    // again, so errors never end the wait by themselves.
                    LoadingTaskForm.Start($"{count}份资料正在同步，请稍等...", true,
                        (progressReport, checkCancel, form) =>
                        {
                            while (true)
                            {
                                if (checkCancel())
                                {
                                    return;
                                }

                                try
                                {
                                    var cnt = _commandSender.SendAndGetResult(new GetFileCountCommand(), m => m.ReturnAmount);
                                    if (cnt <= 0)
                                    {
                                        return;
                                    }

                                    progressReport.Invoke($"{cnt}份资料正在同步，请稍等...");

                                    Thread.Sleep(200);
                                }
                                catch (Exception)
                                {
                                    Thread.Sleep(1000);
                                }
                            }
                        },
                        f =>
                        {
                        });
                }
            }

            // The token check runs whether or not the confirmation path above ran; errors from
            // LogoutCommand are ignored so that exit still goes ahead.
            var needClearToken = _commandSender.SendAndGetResult(new CheckCloseWithCelarTokenCommand(), m => m.ClearToken);

            if (needClearToken) //退出清除tokens
            {
                try
                {
                    _commandSender.Send(new LogoutCommand());
                }
                catch (Exception)
                {
                }
            }

            // Only forms still alive are closed; null entries and disposed forms are skipped.
            foreach (var form in _inlucdeForms)
            {
                if (form != null && !form.IsDisposed)
                {
                    form.Close();
                }
            }
            // Ends the whole process with code 0 at this point instead of returning to the normal
            // close path.
            Environment.Exit(0);
        }

        /// <summary>
        /// Close raises FormClosing, so the exit button goes through the same confirmation, sync
        /// wait and process exit.
        /// </summary>
        private void TopToolExitButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Adds the parameter tab, selects it and opens the 报告单 content in _gongLuForm. If the
        /// right pane is collapsed, it is expanded so the tab can be seen.
        /// </summary>
        void ICommandHandler<ShowGongLuBaoGaoDangParameterDesignFormCommand>.Handle(ShowGongLuBaoGaoDangParameterDesignFormCommand command)
        {
            this.Invoke(() =>
            {
                this.Tab2.TabPages.Add(GongLuTabPage);
                this.Tab2.SelectedIndex = this.Tab2.TabPages.IndexOf(GongLuTabPage);

                this._gongLuForm.OpenBaoGaoDang(command.Cell, command.Info, command.FillInfoAction);

                if (this.MainSplitContainer2.IsCollapse)
                {
                    this.MainSplitContainer2.IsCollapse = false;
                }
            });
        }

        /// <summary>
        /// Same as the 报告单 handler but opens the 评定表 content with the WBS node and unit project id;
        /// the right pane's collapse state is left unchanged.
        /// </summary>
        void ICommandHandler<ShowGongLuPingDingBiaoParameterDesignFormCommand>.Handle(ShowGongLuPingDingBiaoParameterDesignFormCommand command)
        {
            this.Invoke(() =>
            {
                this.Tab2.TabPages.Add(GongLuTabPage);
                this.Tab2.SelectedIndex = this.Tab2.TabPages.IndexOf(GongLuTabPage);

                this._gongLuForm.OpenPingDingBiao(command.Cell, command.WbsNode, command.UnitProjectId, command.FillInfoAction);
            });
        }

        /// <summary>
        /// Only the tab is taken out of the strip; _gongLuForm stays inside GongLuTabPage for the
        /// next show command.
        /// </summary>
        void ICommandHandler<CloseParameterDesignFormCommand>.Handle(CloseParameterDesignFormCommand command)
        {
            this.Invoke(() =>
            {
                this.Tab2.TabPages.Remove(GongLuTabPage);
            });
        }

        /// <summary>
        /// The licence suffix in the caption depends on station state, so the caption is rebuilt.
        /// </summary>
        void IEventHandler<StationStateChangeEvent>.Handle(StationStateChangeEvent @event)
        {
            UpdateFormTitle();
        }

        /// <summary>
        /// Stores only Id and Name from the event, rebuilds the caption (which re-reads the unit
        /// permission with the new Id), and reloads every page flagged
        /// PageRefreshOnUnitProjectChanged. Unlike the node handlers, it reloads even when the id
        /// has not changed.
        /// </summary>
        void IEventHandler<OpenUnitProjectEvent>.Handle(OpenUnitProjectEvent @event)
        {
            _unitProject = new UnitProjectModel { Id = @event.UnitProjectId, Name = @event.UnitProjectName };
            UpdateFormTitle();

            if (_unitProjectChangeRelateTabForms.Count > 0)
            {
                this.Invoke(() =>
                {
                    foreach (var form in _unitProjectChangeRelateTabForms)
                    {
                        // A failing reload is ignored so that the remaining pages still reload.
                        try
                        {
                            form.ReloadPage();
                        }
                        catch (Exception)
                        {
                        }
                    }
                });
            }
        }

        /// <summary>
        /// The template node is looked up only when both MbNodeId and OfficialMb are present;
        /// otherwise null is passed, which counts as a change if a node was shown before. The
        /// template node is handled before the info node.
        /// </summary>
        void IEventHandler<ShowTableEvent>.Handle(ShowTableEvent @event)
        {
            UniteMbNodeModel mbNode = null;
            if (@event.MbNodeId.HasValue && @event.OfficialMb.HasValue)
            {
                mbNode = _commandSender.SendAndGetResult(new GetUniteMbNodeCommand
                {
                    MbNodeId = @event.MbNodeId.Value,
                    OfficialMb = @event.OfficialMb.Value
                }, m => m.ReturnInfo);
            }
            ChangeMbNode(mbNode);

            ChangeInfoNode(@event.InfoId);
        }

        /// <summary>
        /// Two nodes count as different when either Id or OfficialMb differs. For example, Id 5
        /// with OfficialMb true versus Id 5 with false is a change, while null versus null is not.
        /// State is updated only on a change, and then every page flagged for template changes
        /// reloads.
        /// </summary>
        private void ChangeMbNode(UniteMbNodeModel mbNode)
        {
            var current = _currentMbNode?.Id;
            var newId = mbNode?.Id;

            if (current != newId
                || _currentMbNode?.OfficialMb != mbNode?.OfficialMb)
            {
                _currentMbNode = mbNode;

                if (_mbNodeChangeRelateTabForms.Count > 0)
                {
                    this.Invoke(() =>
                    {
                        foreach (var form in _mbNodeChangeRelateTabForms)
                        {
                            try
                            {
                                form.ReloadPage();
                            }
                            catch (Exception)
                            {
                            }
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Compares nullable ids: 3 to null is a change, and null to null is not. A change stores
        /// the id and reloads each page flagged for info changes.
        /// </summary>
        private void ChangeInfoNode(long? infoId)
        {
            if (_currentInfoId != infoId)
            {
                _currentInfoId = infoId;
                if (_infoNodeChangeRelateTabForms.Count > 0)
                {
                    this.Invoke(() =>
                    {
                        foreach (var form in _infoNodeChangeRelateTabForms)
                        {
                            try
                            {
                                form.ReloadPage();
                            }
                            catch (Exception)
                            {
                            }
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Filled only in MainForm_Shown from the PageRefreshOn... flags; handlers that run before
        /// then find them empty and reload nothing.
        /// </summary>
        private List<TabPageForm> _mbNodeChangeRelateTabForms = new List<TabPageForm>();
        private List<TabPageForm> _infoNodeChangeRelateTabForms = new List<TabPageForm>();
        private List<TabPageForm> _unitProjectChangeRelateTabForms = new List<TabPageForm>();

        /// <summary>
        /// Shows the count in the title of the first Example tab, for example name "X" with amount
        /// 3 gives "X(3)", and 0 or less shows the plain name. Without a key, that tab cannot be
        /// found, and the handler returns.
        /// </summary>
        void IEventHandler<LoadLiEvent>.Handle(LoadLiEvent @event)
        {
            var liTab = _rightTabs.XFind(m => m.TabType == RightTabType.Example);
            if (liTab == null || string.IsNullOrEmpty(liTab.Key))
            {
                return;
            }

            var title = liTab.Name;
            _rightTabPages.TryGetValue(liTab.Key, out var liTabPage);
            if (liTabPage != null)
            {
                this.Invoke(() =>
                {
                    liTabPage.Text = @event.LiAmount > 0
? string.Format("{0}({1})", title, @event.LiAmount)
: title;
                });
            }
        }

        /// <summary>
        /// Returns the current snapshot. Info is fetched fresh by id, or is null when no info is
        /// shown; UnitProject may be the Id/Name-only model built from OpenUnitProjectEvent.
        /// </summary>
        void ICommandHandler<GetCurrentShowInfoCommand>.Handle(GetCurrentShowInfoCommand command)
        {
            InfoModel info;
            if (_currentInfoId.HasValue)
            {
                info = _commandSender.SendAndGetResult(new GetInfoCommand { InfoId = _currentInfoId.Value }, m => m.ReturnInfo);
            }
            else
            {
                info = null;
            }

            command.ReturnInfo = new GetCurrentShowInfoCommand.ShowInfoModel
            {
                UnitProject = _unitProject,
                MbNode = _currentMbNode,
                Info = info
            };
        }

        /// <summary>
        /// Key lookups for right tabs: the first map holds only Page-type forms, and the second
        /// holds every created tab page with a key.
        /// </summary>
        private Dictionary<string, TabPageForm> _rightTabPageForms = new Dictionary<string, TabPageForm>();
        private Dictionary<string, TabPage> _rightTabPages = new Dictionary<string, TabPage>();

        /// <summary>
        /// An unknown key is ignored without an error.
        /// </summary>
        void ICommandHandler<ReloadRightTabPageCommand>.Handle(ReloadRightTabPageCommand command)
        {
            if (_rightTabPageForms.TryGetValue(command.Key, out var form))
            {
                this.Invoke(() =>
                {
                    form.ReloadPage();
                });
            }
        }

        void ICommandHandler<ShowRightTabCommand>.Handle(ShowRightTabCommand command)
        {
            if (_rightTabPages.TryGetValue(command.Key, out var tabPage))
            {
                this.Invoke(() =>
                {
                    Tab2.SelectTab(tabPage);
                });
            }
        }

        /// <summary>
        /// Selection and script call are independent: a key that names a non-Page tab still selects
        /// it but runs no script, and each step runs in its own Invoke.
        /// </summary>
        void ICommandHandler<InvokeRightTabPageJsCommand>.Handle(InvokeRightTabPageJsCommand command)
        {
            if (_rightTabPages.TryGetValue(command.TabKey, out var tabPage))
            {
                this.Invoke(() =>
                {
                    Tab2.SelectTab(tabPage);
                });
            }
            if (_rightTabPageForms.TryGetValue(command.TabKey, out var form))
            {
                this.Invoke(() =>
                {
                    form.InvokeJs(command.JsCommandType, command.JsCommandData);
                });
            }
        }

        /// <summary>
        /// Permission is checked again at click time, because the menu item's visibility was set
        /// only once, in the constructor.
        /// </summary>
        private void HiddenEngineeringSettingsMenuItem_Click(object sender, EventArgs e)
        {
            var permission = _commandSender.SendAndGetResult(new GetPermissionCommand(), m => m.ReturnPermission);
            if (permission is null || !permission.IsManager) return;
            _commandSender.Send(new ShowHiddenEngineeringConfigCommand());
        }
        #endregion

        #region
        /// <summary>
        /// The container must be set before _commandSender is read for the permission query at the
        /// end. InitializeComponent has to run before any control field is touched. A null
        /// permission both hides the hidden-engineering menu item and disables the self-built
        /// template button.
        /// </summary>
        public MainForm(string softName, Form wbsForm, Form centerForm, ParameterDesignForm gongLuForm, string projectName, string loginUser, bool cellAiAskEnabled, string cellAiAskMenuTextFormat, ToolModel tool, List<RightTabModel> rightTabs, SideSizeModel leftSideSize, SideSizeModel rightSideSize, Action<object> handlerRegister)
        {
            _softName = softName;
            _container = SyroRex.AppContext.Container;
            _handlerRegister = handlerRegister;
            _rightTabs = rightTabs;
            _leftSideSize = leftSideSize ?? new SideSizeModel { WidthPercentage = 20 };
            _rightSideSize = rightSideSize ?? new SideSizeModel { WidthPercentage = 20 };

            this.InitializeComponent();
            Icon = Icon.ExtractAssociatedIcon(PathUtils.GetIconFilePath());

            _subForms = new SubForms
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
            _inlucdeForms = new List<Form>
            {
                centerForm,
                wbsForm,
            };

            var permission = _commandSender.SendAndGetResult(new GetPermissionCommand(), m => m.ReturnPermission);

            this.HiddenEngineeringSettingsMenuItem.Visible = permission != null && permission.IsManager;
            this.SelfMbManageToolButton.Enabled = permission != null && permission.IsManager;
        }
        #endregion

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Designer component container; Dispose releases it together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: toolbar, two nested split containers, the left WBS tab and the right
        /// tab pages. It wires Shown and FormClosing, plus one menu Click handler, and
        /// MainForm_Shown later replaces most of the sizes and tab pages set here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.TopTool = new System.Windows.Forms.ToolStrip();
            this.TopToolProjectInfoButton = new System.Windows.Forms.ToolStripButton();
            this.ChangeProjectMenu = new System.Windows.Forms.ToolStripButton();
            this.AppSettingTopMenu = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.SearchButton = new System.Windows.Forms.ToolStripButton();
            this.SelfMbManageToolButton = new System.Windows.Forms.ToolStripButton();
            this.TopToolYuanShiButton = new System.Windows.Forms.ToolStripButton();
            this.TopToolBaoYanButton = new System.Windows.Forms.ToolStripButton();
            this.TopToolCollectButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.CellSettingToolButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.JianCellSettingToolButton = new System.Windows.Forms.ToolStripMenuItem();
            this.JianTFCellSettingToolButton = new System.Windows.Forms.ToolStripMenuItem();
            this.GongLuBaoGaoDangCellSettingToolButton = new System.Windows.Forms.ToolStripMenuItem();
            this.GongLuPingDingBiaoCellSettingToolButton = new System.Windows.Forms.ToolStripMenuItem();
            this.RandomSettingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RandomSetting2MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PZHGLSettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HiddenEngineeringSettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CellVarManagerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TopMenuOfSystemOfDefaultProjectInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.TopToolRandomButton = new System.Windows.Forms.ToolStripButton();
            this.TopToolTestButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.CutImageToolButton = new System.Windows.Forms.ToolStripButton();
            this.InsertCharToolButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.TopToolPrintButton = new System.Windows.Forms.ToolStripButton();
            this.TopToolPrintPreviewButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.GotoHeLiiToolButton = new System.Windows.Forms.ToolStripButton();
            this.GotoLzzxButton = new System.Windows.Forms.ToolStripButton();
            this.ElectronicRecordButton = new System.Windows.Forms.ToolStripButton();
            this.GotoCloudToolButton = new System.Windows.Forms.ToolStripButton();
            this.GotoChartsButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ChmTopMenu = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnService = new System.Windows.Forms.ToolStripMenuItem();
            this.btnChm = new System.Windows.Forms.ToolStripMenuItem();
            this.btnVideo = new System.Windows.Forms.ToolStripMenuItem();
            this.BuyTopMenu = new System.Windows.Forms.ToolStripButton();
            this.ServiceTopMenu = new System.Windows.Forms.ToolStripButton();
            this.TopToolExitButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.MainSplitContainer1 = new SyroRex.WinForm.UserControls.SplitContainer();
            this.LeftTab1 = new System.Windows.Forms.TabControl();
            this.WbsTabPage = new System.Windows.Forms.TabPage();
            this.MainSplitContainer2 = new SyroRex.WinForm.UserControls.SplitContainer();
            this.Tab2 = new System.Windows.Forms.TabControl();
            this.MbTabPage = new System.Windows.Forms.TabPage();
            this.GuiFanTabPage = new System.Windows.Forms.TabPage();
            this.GongLuTabPage = new System.Windows.Forms.TabPage();
            this.GptTabPage = new System.Windows.Forms.TabPage();
            this.RemarkTabPage = new System.Windows.Forms.TabPage();
            this.panel1.SuspendLayout();
            this.TopTool.SuspendLayout();
            this.panel2.SuspendLayout();
            this.MainSplitContainer1.Panel1.SuspendLayout();
            this.MainSplitContainer1.Panel2.SuspendLayout();
            this.MainSplitContainer1.SuspendLayout();
            this.LeftTab1.SuspendLayout();
            this.MainSplitContainer2.Panel2.SuspendLayout();
            this.MainSplitContainer2.SuspendLayout();
            this.Tab2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.TopTool);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1630, 75);
            this.panel1.TabIndex = 3;
            // 
            // TopTool
            // 
            this.TopTool.AutoSize = false;
            this.TopTool.Dock = System.Windows.Forms.DockStyle.None;
            this.TopTool.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.TopTool.ImageScalingSize = new System.Drawing.Size(30, 30);
            this.TopTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TopToolProjectInfoButton,
            this.ChangeProjectMenu,
            this.AppSettingTopMenu,
            this.toolStripSeparator2,
            this.SearchButton,
            this.SelfMbManageToolButton,
            this.TopToolYuanShiButton,
            this.TopToolBaoYanButton,
            this.TopToolCollectButton,
            this.toolStripSeparator8,
            this.CellSettingToolButton,
            this.TopToolRandomButton,
            this.TopToolTestButton,
            this.toolStripSeparator9,
            this.CutImageToolButton,
            this.InsertCharToolButton,
            this.toolStripSeparator7,
            this.TopToolPrintButton,
            this.TopToolPrintPreviewButton,
            this.toolStripSeparator6,
            this.GotoHeLiiToolButton,
            this.GotoLzzxButton,
            this.ElectronicRecordButton,
            this.GotoCloudToolButton,
            this.GotoChartsButton,
            this.toolStripSeparator1,
            this.ChmTopMenu,
            this.BuyTopMenu,
            this.ServiceTopMenu,
            this.TopToolExitButton,
            this.toolStripButton1});
            this.TopTool.Location = new System.Drawing.Point(0, 0);
            this.TopTool.Name = "TopTool";
            this.TopTool.Padding = new System.Windows.Forms.Padding(7, 6, 7, 0);
            this.TopTool.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.TopTool.Size = new System.Drawing.Size(1636, 75);
            this.TopTool.TabIndex = 21;
            this.TopTool.Text = "保存";
            // 
            // TopToolProjectInfoButton
            // 
            this.TopToolProjectInfoButton.Image = ((System.Drawing.Image)(resources.GetObject("TopToolProjectInfoButton.Image")));
            this.TopToolProjectInfoButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolProjectInfoButton.Name = "TopToolProjectInfoButton";
            this.TopToolProjectInfoButton.Size = new System.Drawing.Size(73, 66);
            this.TopToolProjectInfoButton.Text = "工程概况";
            this.TopToolProjectInfoButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // ChangeProjectMenu
            // 
            this.ChangeProjectMenu.Image = ((System.Drawing.Image)(resources.GetObject("ChangeProjectMenu.Image")));
            this.ChangeProjectMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ChangeProjectMenu.Name = "ChangeProjectMenu";
            this.ChangeProjectMenu.Size = new System.Drawing.Size(73, 66);
            this.ChangeProjectMenu.Text = "切换项目";
            this.ChangeProjectMenu.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // AppSettingTopMenu
            // 
            this.AppSettingTopMenu.Image = ((System.Drawing.Image)(resources.GetObject("AppSettingTopMenu.Image")));
            this.AppSettingTopMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AppSettingTopMenu.Name = "AppSettingTopMenu";
            this.AppSettingTopMenu.Size = new System.Drawing.Size(73, 66);
            this.AppSettingTopMenu.Text = "软件设置";
            this.AppSettingTopMenu.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 69);
            // 
            // SearchButton
            // 
            this.SearchButton.Image = NYCCPApp.Properties.Resources.search;
            this.SearchButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SearchButton.Name = "SearchButton";
            this.SearchButton.Size = new System.Drawing.Size(43, 66);
            this.SearchButton.Text = "查找";
            this.SearchButton.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.SearchButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.SearchButton.Visible = false;
            // 
            // SelfMbManageToolButton
            // 
            this.SelfMbManageToolButton.Image = ((System.Drawing.Image)(resources.GetObject("SelfMbManageToolButton.Image")));
            this.SelfMbManageToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SelfMbManageToolButton.Name = "SelfMbManageToolButton";
            this.SelfMbManageToolButton.Size = new System.Drawing.Size(73, 66);
            this.SelfMbManageToolButton.Text = "自建模板";
            this.SelfMbManageToolButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.SelfMbManageToolButton.ToolTipText = "自建模板";
            this.SelfMbManageToolButton.Visible = false;
            // 
            // TopToolYuanShiButton
            // 
            this.TopToolYuanShiButton.Image = ((System.Drawing.Image)(resources.GetObject("TopToolYuanShiButton.Image")));
            this.TopToolYuanShiButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolYuanShiButton.Name = "TopToolYuanShiButton";
            this.TopToolYuanShiButton.Size = new System.Drawing.Size(73, 66);
            this.TopToolYuanShiButton.Text = "原始记录";
            this.TopToolYuanShiButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // TopToolBaoYanButton
            // 
            this.TopToolBaoYanButton.Image = ((System.Drawing.Image)(resources.GetObject("TopToolBaoYanButton.Image")));
            this.TopToolBaoYanButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolBaoYanButton.Name = "TopToolBaoYanButton";
            this.TopToolBaoYanButton.Size = new System.Drawing.Size(58, 66);
            this.TopToolBaoYanButton.Text = "报验单";
            this.TopToolBaoYanButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // TopToolCollectButton
            // 
            this.TopToolCollectButton.Image = ((System.Drawing.Image)(resources.GetObject("TopToolCollectButton.Image")));
            this.TopToolCollectButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolCollectButton.Name = "TopToolCollectButton";
            this.TopToolCollectButton.Size = new System.Drawing.Size(43, 66);
            this.TopToolCollectButton.Text = "汇总";
            this.TopToolCollectButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 69);
            // 
            // CellSettingToolButton
            // 
            this.CellSettingToolButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.JianCellSettingToolButton,
            this.JianTFCellSettingToolButton,
            this.GongLuBaoGaoDangCellSettingToolButton,
            this.GongLuPingDingBiaoCellSettingToolButton,
            this.RandomSettingMenuItem,
            this.RandomSetting2MenuItem,
            this.PZHGLSettingsMenuItem,
            this.HiddenEngineeringSettingsMenuItem,
            this.CellVarManagerMenuItem,
            this.TopMenuOfSystemOfDefaultProjectInfo});
            this.CellSettingToolButton.Image = ((System.Drawing.Image)(resources.GetObject("CellSettingToolButton.Image")));
            this.CellSettingToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CellSettingToolButton.Name = "CellSettingToolButton";
            this.CellSettingToolButton.ShowDropDownArrow = false;
            this.CellSettingToolButton.Size = new System.Drawing.Size(73, 66);
            this.CellSettingToolButton.Text = "参数设置";
            this.CellSettingToolButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // JianCellSettingToolButton
            // 
            this.JianCellSettingToolButton.Image = NYCCPApp.Properties.Resources.edit;
            this.JianCellSettingToolButton.Name = "JianCellSettingToolButton";
            this.JianCellSettingToolButton.Size = new System.Drawing.Size(242, 26);
            this.JianCellSettingToolButton.Text = "检验批设置";
            // 
            // JianTFCellSettingToolButton
            // 
            this.JianTFCellSettingToolButton.Name = "JianTFCellSettingToolButton";
            this.JianTFCellSettingToolButton.Size = new System.Drawing.Size(242, 26);
            this.JianTFCellSettingToolButton.Text = "通风与空调检验批设置";
            // 
            // GongLuBaoGaoDangCellSettingToolButton
            // 
            this.GongLuBaoGaoDangCellSettingToolButton.Name = "GongLuBaoGaoDangCellSettingToolButton";
            this.GongLuBaoGaoDangCellSettingToolButton.Size = new System.Drawing.Size(242, 26);
            this.GongLuBaoGaoDangCellSettingToolButton.Text = "公路报告单设置";
            // 
            // GongLuPingDingBiaoCellSettingToolButton
            // 
            this.GongLuPingDingBiaoCellSettingToolButton.Name = "GongLuPingDingBiaoCellSettingToolButton";
            this.GongLuPingDingBiaoCellSettingToolButton.Size = new System.Drawing.Size(242, 26);
            this.GongLuPingDingBiaoCellSettingToolButton.Text = "公路评定表设置";
            // 
            // RandomSettingMenuItem
            // 
            this.RandomSettingMenuItem.Name = "RandomSettingMenuItem";
            this.RandomSettingMenuItem.Size = new System.Drawing.Size(242, 26);
            this.RandomSettingMenuItem.Text = "示例数设置";
            // 
            // RandomSetting2MenuItem
            // 
            this.RandomSetting2MenuItem.Name = "RandomSetting2MenuItem";
            this.RandomSetting2MenuItem.Size = new System.Drawing.Size(242, 26);
            this.RandomSetting2MenuItem.Text = "多组示例数设置";
            // 
            // PZHGLSettingsMenuItem
            // 
            this.PZHGLSettingsMenuItem.Name = "PZHGLSettingsMenuItem";
            this.PZHGLSettingsMenuItem.Size = new System.Drawing.Size(242, 26);
            this.PZHGLSettingsMenuItem.Text = "平均合格率设置";
            // 
            // HiddenEngineeringSettingsMenuItem
            // 
            this.HiddenEngineeringSettingsMenuItem.Name = "HiddenEngineeringSettingsMenuItem";
            this.HiddenEngineeringSettingsMenuItem.Size = new System.Drawing.Size(242, 26);
            this.HiddenEngineeringSettingsMenuItem.Text = "隐蔽工程设置";
            this.HiddenEngineeringSettingsMenuItem.Click += new System.EventHandler(this.HiddenEngineeringSettingsMenuItem_Click);
            // 
            // CellVarManagerMenuItem
            // 
            this.CellVarManagerMenuItem.Name = "CellVarManagerMenuItem";
            this.CellVarManagerMenuItem.Size = new System.Drawing.Size(242, 26);
            this.CellVarManagerMenuItem.Text = "Cell变量查看";
            // 
            // TopMenuOfSystemOfDefaultProjectInfo
            // 
            this.TopMenuOfSystemOfDefaultProjectInfo.Name = "TopMenuOfSystemOfDefaultProjectInfo";
            this.TopMenuOfSystemOfDefaultProjectInfo.Size = new System.Drawing.Size(242, 26);
            this.TopMenuOfSystemOfDefaultProjectInfo.Text = "工程信息";
            // 
            // TopToolRandomButton
            // 
            this.TopToolRandomButton.Image = ((System.Drawing.Image)(resources.GetObject("TopToolRandomButton.Image")));
            this.TopToolRandomButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolRandomButton.Name = "TopToolRandomButton";
            this.TopToolRandomButton.Size = new System.Drawing.Size(58, 66);
            this.TopToolRandomButton.Text = "示例数";
            this.TopToolRandomButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // TopToolTestButton
            // 
            this.TopToolTestButton.Image = ((System.Drawing.Image)(resources.GetObject("TopToolTestButton.Image")));
            this.TopToolTestButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolTestButton.Name = "TopToolTestButton";
            this.TopToolTestButton.Size = new System.Drawing.Size(43, 66);
            this.TopToolTestButton.Text = "评定";
            this.TopToolTestButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 69);
            // 
            // CutImageToolButton
            // 
            this.CutImageToolButton.Image = ((System.Drawing.Image)(resources.GetObject("CutImageToolButton.Image")));
            this.CutImageToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CutImageToolButton.Name = "CutImageToolButton";
            this.CutImageToolButton.Size = new System.Drawing.Size(43, 66);
            this.CutImageToolButton.Text = "截图";
            this.CutImageToolButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // InsertCharToolButton
            // 
            this.InsertCharToolButton.Image = ((System.Drawing.Image)(resources.GetObject("InsertCharToolButton.Image")));
            this.InsertCharToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.InsertCharToolButton.Name = "InsertCharToolButton";
            this.InsertCharToolButton.Size = new System.Drawing.Size(43, 66);
            this.InsertCharToolButton.Text = "字符";
            this.InsertCharToolButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 69);
            // 
            // TopToolPrintButton
            // 
            this.TopToolPrintButton.Image = ((System.Drawing.Image)(resources.GetObject("TopToolPrintButton.Image")));
            this.TopToolPrintButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolPrintButton.Name = "TopToolPrintButton";
            this.TopToolPrintButton.Size = new System.Drawing.Size(73, 66);
            this.TopToolPrintButton.Text = "打印表格";
            this.TopToolPrintButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // TopToolPrintPreviewButton
            // 
            this.TopToolPrintPreviewButton.Image = ((System.Drawing.Image)(resources.GetObject("TopToolPrintPreviewButton.Image")));
            this.TopToolPrintPreviewButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolPrintPreviewButton.Name = "TopToolPrintPreviewButton";
            this.TopToolPrintPreviewButton.Size = new System.Drawing.Size(73, 66);
            this.TopToolPrintPreviewButton.Text = "打印预览";
            this.TopToolPrintPreviewButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 69);
            // 
            // GotoHeLiiToolButton
            // 
            this.GotoHeLiiToolButton.Image = NYCCPApp.Properties.Resources.heli;
            this.GotoHeLiiToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GotoHeLiiToolButton.Name = "GotoHeLiiToolButton";
            this.GotoHeLiiToolButton.Size = new System.Drawing.Size(73, 66);
            this.GotoHeLiiToolButton.Text = "送检精灵";
            this.GotoHeLiiToolButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // GotoLzzxButton
            // 
            this.GotoLzzxButton.Image = ((System.Drawing.Image)(resources.GetObject("GotoLzzxButton.Image")));
            this.GotoLzzxButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GotoLzzxButton.Name = "GotoLzzxButton";
            this.GotoLzzxButton.Size = new System.Drawing.Size(73, 66);
            this.GotoLzzxButton.Text = "流转中心";
            this.GotoLzzxButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // ElectronicRecordButton
            // 
            this.ElectronicRecordButton.Image = ((System.Drawing.Image)(resources.GetObject("ElectronicRecordButton.Image")));
            this.ElectronicRecordButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ElectronicRecordButton.Name = "ElectronicRecordButton";
            this.ElectronicRecordButton.Size = new System.Drawing.Size(73, 66);
            this.ElectronicRecordButton.Text = "电子档案";
            this.ElectronicRecordButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // GotoCloudToolButton
            // 
            this.GotoCloudToolButton.Image = ((System.Drawing.Image)(resources.GetObject("GotoCloudToolButton.Image")));
            this.GotoCloudToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GotoCloudToolButton.Name = "GotoCloudToolButton";
            this.GotoCloudToolButton.Size = new System.Drawing.Size(73, 66);
            this.GotoCloudToolButton.Text = "云上资料";
            this.GotoCloudToolButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // GotoChartsButton
            // 
            this.GotoChartsButton.Image = ((System.Drawing.Image)(resources.GetObject("GotoChartsButton.Image")));
            this.GotoChartsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GotoChartsButton.Name = "GotoChartsButton";
            this.GotoChartsButton.Size = new System.Drawing.Size(73, 66);
            this.GotoChartsButton.Text = "项目图谱";
            this.GotoChartsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 69);
            // 
            // ChmTopMenu
            // 
            this.ChmTopMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnService,
            this.btnChm,
            this.btnVideo});
            this.ChmTopMenu.Image = ((System.Drawing.Image)(resources.GetObject("ChmTopMenu.Image")));
            this.ChmTopMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ChmTopMenu.Name = "ChmTopMenu";
            this.ChmTopMenu.Size = new System.Drawing.Size(89, 66);
            this.ChmTopMenu.Text = "客服/教程";
            this.ChmTopMenu.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // btnService
            // 
            this.btnService.Name = "btnService";
            this.btnService.Size = new System.Drawing.Size(152, 26);
            this.btnService.Text = "星桥客服";
            // 
            // btnChm
            // 
            this.btnChm.Name = "btnChm";
            this.btnChm.Size = new System.Drawing.Size(152, 26);
            this.btnChm.Text = "文档教学";
            // 
            // btnVideo
            // 
            this.btnVideo.Name = "btnVideo";
            this.btnVideo.Size = new System.Drawing.Size(152, 26);
            this.btnVideo.Text = "视频教学";
            // 
            // BuyTopMenu
            // 
            this.BuyTopMenu.Image = ((System.Drawing.Image)(resources.GetObject("BuyTopMenu.Image")));
            this.BuyTopMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BuyTopMenu.Name = "BuyTopMenu";
            this.BuyTopMenu.Size = new System.Drawing.Size(79, 66);
            this.BuyTopMenu.Text = "购买/续费";
            this.BuyTopMenu.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // ServiceTopMenu
            // 
            this.ServiceTopMenu.Image = ((System.Drawing.Image)(resources.GetObject("ServiceTopMenu.Image")));
            this.ServiceTopMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ServiceTopMenu.Name = "ServiceTopMenu";
            this.ServiceTopMenu.Size = new System.Drawing.Size(43, 66);
            this.ServiceTopMenu.Text = "客服";
            this.ServiceTopMenu.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // TopToolExitButton
            // 
            this.TopToolExitButton.Image = ((System.Drawing.Image)(resources.GetObject("TopToolExitButton.Image")));
            this.TopToolExitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolExitButton.Name = "TopToolExitButton";
            this.TopToolExitButton.Size = new System.Drawing.Size(43, 66);
            this.TopToolExitButton.Text = "退出";
            this.TopToolExitButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(48, 66);
            this.toolStripButton1.Text = "TEST";
            this.toolStripButton1.Visible = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.MainSplitContainer1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 75);
            this.panel2.Margin = new System.Windows.Forms.Padding(4);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.panel2.Size = new System.Drawing.Size(1630, 653);
            this.panel2.TabIndex = 4;
            // 
            // MainSplitContainer1
            // 
            this.MainSplitContainer1.ButtonBackgroundColor = System.Drawing.Color.FromArgb(0, 168, 236);
            this.MainSplitContainer1.ButtonHoverBackgroundColor = System.Drawing.Color.FromArgb(37, 189, 251);
            this.MainSplitContainer1.ButtonHoverTextColor = System.Drawing.SystemColors.Desktop;
            this.MainSplitContainer1.ButtonSize = 100;
            this.MainSplitContainer1.ButtonTextColor = System.Drawing.SystemColors.Desktop;
            this.MainSplitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
            this.MainSplitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.MainSplitContainer1.IsCollapse = false;
            this.MainSplitContainer1.Location = new System.Drawing.Point(53, 10);
            this.MainSplitContainer1.Margin = new System.Windows.Forms.Padding(4);
            this.MainSplitContainer1.Name = "MainSplitContainer1";
            this.MainSplitContainer1.Panel1.Controls.Add(this.LeftTab1);
            this.MainSplitContainer1.Panel2.Controls.Add(this.MainSplitContainer2);
            this.MainSplitContainer1.Panel2MinSize = 0;
            this.MainSplitContainer1.Size = new System.Drawing.Size(1494, 478);
            this.MainSplitContainer1.SplitterDistance = 380;
            this.MainSplitContainer1.SplitterType = SyroRex.WinForm.UserControls.SplitContainerType.Left;
            this.MainSplitContainer1.SplitterWidth = 13;
            this.MainSplitContainer1.TabIndex = 5;
            // 
            // LeftTab1
            // 
            this.LeftTab1.Controls.Add(this.WbsTabPage);
            this.LeftTab1.Location = new System.Drawing.Point(23, 51);
            this.LeftTab1.Margin = new System.Windows.Forms.Padding(4);
            this.LeftTab1.Name = "LeftTab1";
            this.LeftTab1.SelectedIndex = 0;
            this.LeftTab1.Size = new System.Drawing.Size(313, 258);
            this.LeftTab1.TabIndex = 0;
            // 
            // WbsTabPage
            // 
            this.WbsTabPage.Location = new System.Drawing.Point(4, 25);
            this.WbsTabPage.Margin = new System.Windows.Forms.Padding(4);
            this.WbsTabPage.Name = "WbsTabPage";
            this.WbsTabPage.Padding = new System.Windows.Forms.Padding(4);
            this.WbsTabPage.Size = new System.Drawing.Size(305, 229);
            this.WbsTabPage.TabIndex = 3;
            this.WbsTabPage.Text = "WBS工作目录";
            this.WbsTabPage.UseVisualStyleBackColor = true;
            // 
            // MainSplitContainer2
            // 
            this.MainSplitContainer2.ButtonBackgroundColor = System.Drawing.Color.FromArgb(0, 168, 236);
            this.MainSplitContainer2.ButtonHoverBackgroundColor = System.Drawing.Color.FromArgb(37, 189, 251);
            this.MainSplitContainer2.ButtonHoverTextColor = System.Drawing.SystemColors.Desktop;
            this.MainSplitContainer2.ButtonSize = 100;
            this.MainSplitContainer2.ButtonTextColor = System.Drawing.SystemColors.Desktop;
            this.MainSplitContainer2.Cursor = System.Windows.Forms.Cursors.Default;
            this.MainSplitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.MainSplitContainer2.IsCollapse = false;
            this.MainSplitContainer2.Location = new System.Drawing.Point(97, 51);
            this.MainSplitContainer2.Margin = new System.Windows.Forms.Padding(4);
            this.MainSplitContainer2.Name = "MainSplitContainer2";
            this.MainSplitContainer2.Panel1.BackColor = System.Drawing.Color.White;
            this.MainSplitContainer2.Panel1MinSize = 0;
            this.MainSplitContainer2.Panel2.Controls.Add(this.Tab2);
            this.MainSplitContainer2.Size = new System.Drawing.Size(800, 204);
            this.MainSplitContainer2.SplitterDistance = 300;
            this.MainSplitContainer2.SplitterType = SyroRex.WinForm.UserControls.SplitContainerType.Right;
            this.MainSplitContainer2.SplitterWidth = 13;
            this.MainSplitContainer2.TabIndex = 1;
            // 
            // Tab2
            // 
            this.Tab2.Controls.Add(this.MbTabPage);
            this.Tab2.Controls.Add(this.GuiFanTabPage);
            this.Tab2.Controls.Add(this.GongLuTabPage);
            this.Tab2.Controls.Add(this.GptTabPage);
            this.Tab2.Controls.Add(this.RemarkTabPage);
            this.Tab2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Tab2.Location = new System.Drawing.Point(0, 0);
            this.Tab2.Margin = new System.Windows.Forms.Padding(4);
            this.Tab2.Name = "Tab2";
            this.Tab2.SelectedIndex = 0;
            this.Tab2.Size = new System.Drawing.Size(487, 204);
            this.Tab2.TabIndex = 0;
            // 
            // MbTabPage
            // 
            this.MbTabPage.Location = new System.Drawing.Point(4, 25);
            this.MbTabPage.Margin = new System.Windows.Forms.Padding(4);
            this.MbTabPage.Name = "MbTabPage";
            this.MbTabPage.Size = new System.Drawing.Size(479, 175);
            this.MbTabPage.TabIndex = 2;
            this.MbTabPage.Text = "模板库";
            this.MbTabPage.UseVisualStyleBackColor = true;
            // 
            // GuiFanTabPage
            // 
            this.GuiFanTabPage.Location = new System.Drawing.Point(4, 25);
            this.GuiFanTabPage.Margin = new System.Windows.Forms.Padding(4);
            this.GuiFanTabPage.Name = "GuiFanTabPage";
            this.GuiFanTabPage.Size = new System.Drawing.Size(470, 175);
            this.GuiFanTabPage.TabIndex = 0;
            this.GuiFanTabPage.Text = "规范";
            this.GuiFanTabPage.UseVisualStyleBackColor = true;
            // 
            // GongLuTabPage
            // 
            this.GongLuTabPage.Location = new System.Drawing.Point(4, 25);
            this.GongLuTabPage.Margin = new System.Windows.Forms.Padding(4);
            this.GongLuTabPage.Name = "GongLuTabPage";
            this.GongLuTabPage.Padding = new System.Windows.Forms.Padding(4);
            this.GongLuTabPage.Size = new System.Drawing.Size(470, 175);
            this.GongLuTabPage.TabIndex = 5;
            this.GongLuTabPage.Text = "设计参数";
            this.GongLuTabPage.UseVisualStyleBackColor = true;
            // 
            // GptTabPage
            // 
            this.GptTabPage.Location = new System.Drawing.Point(4, 25);
            this.GptTabPage.Margin = new System.Windows.Forms.Padding(4);
            this.GptTabPage.Name = "GptTabPage";
            this.GptTabPage.Size = new System.Drawing.Size(470, 175);
            this.GptTabPage.TabIndex = 4;
            this.GptTabPage.Text = "GPT";
            this.GptTabPage.UseVisualStyleBackColor = true;
            // 
            // RemarkTabPage
            // 
            this.RemarkTabPage.Location = new System.Drawing.Point(4, 25);
            this.RemarkTabPage.Name = "RemarkTabPage";
            this.RemarkTabPage.Size = new System.Drawing.Size(470, 175);
            this.RemarkTabPage.TabIndex = 6;
            this.RemarkTabPage.Text = "备注";
            this.RemarkTabPage.UseVisualStyleBackColor = true;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1630, 728);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "MainForm";
            this.Text = "云资料编制软件";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.panel1.ResumeLayout(false);
            this.TopTool.ResumeLayout(false);
            this.TopTool.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.MainSplitContainer1.Panel1.ResumeLayout(false);
            this.MainSplitContainer1.Panel2.ResumeLayout(false);
            this.MainSplitContainer1.ResumeLayout(false);
            this.LeftTab1.ResumeLayout(false);
            this.MainSplitContainer2.Panel2.ResumeLayout(false);
            this.MainSplitContainer2.ResumeLayout(false);
            this.Tab2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Designer-created control fields; InitializeComponent assigns them, and MainForm_Shown
        /// reads panel1, TopTool, the split containers and the tab controls.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip TopTool;
        private System.Windows.Forms.ToolStripButton TopToolProjectInfoButton;
        private System.Windows.Forms.ToolStripButton ChangeProjectMenu;
        private System.Windows.Forms.ToolStripButton AppSettingTopMenu;
        private System.Windows.Forms.ToolStripButton SelfMbManageToolButton;
        private System.Windows.Forms.ToolStripButton GotoHeLiiToolButton;
        private System.Windows.Forms.ToolStripButton GotoLzzxButton;
        private System.Windows.Forms.ToolStripButton GotoCloudToolButton;
        private System.Windows.Forms.ToolStripButton GotoChartsButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton TopToolYuanShiButton;
        private System.Windows.Forms.ToolStripButton TopToolBaoYanButton;
        private System.Windows.Forms.ToolStripButton TopToolCollectButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripDropDownButton CellSettingToolButton;
        private System.Windows.Forms.ToolStripMenuItem JianCellSettingToolButton;
        private System.Windows.Forms.ToolStripMenuItem JianTFCellSettingToolButton;
        private System.Windows.Forms.ToolStripMenuItem GongLuBaoGaoDangCellSettingToolButton;
        private System.Windows.Forms.ToolStripMenuItem GongLuPingDingBiaoCellSettingToolButton;
        private System.Windows.Forms.ToolStripMenuItem RandomSettingMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RandomSetting2MenuItem;
        private System.Windows.Forms.ToolStripMenuItem PZHGLSettingsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem HiddenEngineeringSettingsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CellVarManagerMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TopMenuOfSystemOfDefaultProjectInfo;
        private System.Windows.Forms.ToolStripButton TopToolRandomButton;
        private System.Windows.Forms.ToolStripButton TopToolTestButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripButton CutImageToolButton;
        private System.Windows.Forms.ToolStripButton InsertCharToolButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton TopToolPrintButton;
        private System.Windows.Forms.ToolStripButton TopToolPrintPreviewButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton ElectronicRecordButton;
        private System.Windows.Forms.ToolStripButton BuyTopMenu;
        private System.Windows.Forms.ToolStripButton ServiceTopMenu;
        private System.Windows.Forms.ToolStripDropDownButton ChmTopMenu;
        private System.Windows.Forms.ToolStripMenuItem btnService;
        private System.Windows.Forms.ToolStripMenuItem btnChm;
        private System.Windows.Forms.ToolStripMenuItem btnVideo;
        private System.Windows.Forms.ToolStripButton TopToolExitButton;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.Panel panel2;
        private SyroRex.WinForm.UserControls.SplitContainer MainSplitContainer1;
        private System.Windows.Forms.TabControl LeftTab1;
        private System.Windows.Forms.TabPage WbsTabPage;
        private SyroRex.WinForm.UserControls.SplitContainer MainSplitContainer2;
        private System.Windows.Forms.TabControl Tab2;
        private System.Windows.Forms.TabPage GptTabPage;
        private System.Windows.Forms.TabPage GuiFanTabPage;
        private System.Windows.Forms.TabPage MbTabPage;
        private System.Windows.Forms.TabPage GongLuTabPage;
        private System.Windows.Forms.ToolStripButton SearchButton;
        private System.Windows.Forms.TabPage RemarkTabPage;

        #endregion

        /// <summary>
        /// Holds the embedded child forms: wbsForm for the left pane, centerForm for the middle,
        /// and Forms for every right-tab form built in MainForm_Shown.
        /// </summary>
        private class SubForms
        {
            public Form wbsForm { get; set; }
            public Form centerForm { get; set; }
            public List<Form> Forms { get; set; }
        }
    }
}
