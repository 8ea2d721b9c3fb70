/*
 * Hosts the application's main window: four sub-forms supplied by the caller are embedded into tab
 * pages and split panes, a right-hand tab strip is built from the _rightTabs configuration, and
 * toolbar clicks become commands sent over the bus. Bus commands let other components read the
 * current unit project, template node and info, select or reload right tabs, run script in them,
 * switch the left tab and resize the side panes when a table is shown, while bus events update the
 * title, toolbar state and tab captions. State comes in through events: OpenUnitProjectEvent sets
 * _unitProject, and ShowTableEvent and ChangePackageNodeEvent set the current node and info that
 * GetCurrentShowInfoCommand reads back. The constructor only stores arguments and may drop the
 * template tab; embedding, tab building and splitter sizing wait for MainForm_Shown. Closing asks
 * for confirmation, waits for pending syncs, may log out, and then ends the process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyroRex.Bus;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.WebViews;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using WelvoZo.Commands.CenterForms;
using WelvoZo.Commands.CenterForms.Cells;
using WelvoZo.Commands.CenterForms.CellSettings;
using WelvoZo.Models;
using GarroRa.Commands;
using GarroRa.Commands.Apis.Common;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands.InfoChangedCells;
using GarroRa.Commands.Mains;
using GarroRa.Commands.PageUrls;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Identities;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.MbForms;
using GarroRa.Commands2.Projects;
using GarroRa.Commands2.Stations;
using GarroRa.Events.Lis;
using GarroRa.Events.Mains;
using GarroRa.Events.Packages;
using GarroRa.Events2.Commons;
using GarroRa.Events2.Stations;
using GarroRa.Forms.Common;
using GarroRa.Forms2.Common;
using GarroRa.Models;
using GarroRa.Utils;
using GarroRa.Forms2;
using PrintCommand = GarroRa.Commands2.Commons.PrintCommand;
using SyroRex;

namespace GarroRa.Forms
{
    /// <summary>
    /// Every handler interface is implemented explicitly, so each Handle method is reachable only
    /// through its interface type, that is, from code holding the form as an ICommandHandler or
    /// IEventHandler, not as a MainForm member call.
    /// </summary>
    public class MainForm
        : Form
        , SyroRex.Bus.ICommandHandler<ShowHasTableCommand>
        , SyroRex.Bus.ICommandHandler<GetCurrentShowInfoCommand>
        , SyroRex.Bus.ICommandHandler<ReloadRightTabPageCommand>
        , SyroRex.Bus.ICommandHandler<ShowRightTabCommand>
        , SyroRex.Bus.ICommandHandler<ShowLeftTabCommand>
        , SyroRex.Bus.ICommandHandler<InvokeRightTabPageJsCommand>
        , SyroRex.Bus.ICommandHandler<GetCurrentLeftTabCommand>
        , IEventHandler<StationStateChangeEvent>
        , IEventHandler<OpenUnitProjectEvent>
        , IEventHandler<LoadLiEvent>
        , IEventHandler<ShowTableEvent>
        , IEventHandler<ChangePackageNodeEvent>
        , IEventHandler<UpdateSubmitingPendingAmountEvent>
    {
        /// <summary>
        /// Placed in the title after the project and unit-project names, directly followed by "V"
        /// and the version string.
        /// </summary>
        private string _softName;
        /// <summary>
        /// Holds the template, unit-project and center forms; on closing each one that is neither
        /// null nor disposed is closed. The package form and the right-tab forms are not in this
        /// list.
        /// </summary>
        private List<Form> _inlucdeForms;
        private string _projectName;
        /// <summary>
        /// Toolbar description: Height, when set, overrides panel1's height, Menus are loaded into
        /// TopTool, and at show time Menus is searched for the "ai_build" entry.
        /// </summary>
        private ToolModel _tool;
        /// <summary>
        /// Null until MainForm_Shown fetches the current unit project or an OpenUnitProjectEvent
        /// arrives. While null, the title has no unit-project part and a non-manager gets an empty
        /// permission label.
        /// </summary>
        private UnitProjectModel _unitProject;
        private string _loginUser;
        /// <summary>
        /// Keeps the four constructor forms together; its Forms list collects every right-tab form
        /// created in MainForm_Shown.
        /// </summary>
        private SubForms _subForms = null;
        /// <summary>
        /// Called with each LiForm and MbForm right-tab form as soon as it is created; TabPageForm
        /// instances are never passed to it.
        /// </summary>
        private Action<object> _handlerRegister;
        /// <summary>
        /// Order of this list is the order of the right tabs. LoadLiEvent searches it again to find
        /// the first Example tab.
        /// </summary>
        private List<RightTabModel> _rightTabs;
        /// <summary>
        /// Replaced by a 20 percent model when null. Used for the initial left splitter and again
        /// when the last shown table goes away; _rightSideSize plays the same part for the right
        /// pane.
        /// </summary>
        private SideSizeModel _leftSideSize;
        private SideSizeModel _rightSideSize;

        /// <summary>
        /// TabPageForms reloaded when the template node changes. A single Page tab can sit in this
        /// list and the two below at once, depending on its three refresh flags.
        /// </summary>
        private List<TabPageForm> _mbNodeChangeRelateTabForms = new List<TabPageForm>();
        private List<TabPageForm> _infoNodeChangeRelateTabForms = new List<TabPageForm>();
        private List<TabPageForm> _unitProjectChangeRelateTabForms = new List<TabPageForm>();

        /// <summary>
        /// Only Page tabs are entered here, by their non-empty Key. With duplicate keys the first
        /// tab wins, so a later tab with the same key cannot be reached by
        /// ReloadRightTabPageCommand or the script command.
        /// </summary>
        private Dictionary<string, TabPageForm> _rightTabPageForms = new Dictionary<string, TabPageForm>();
        /// <summary>
        /// Holds tab pages of every tab kind, under the same rule: null or empty keys are skipped
        /// and the first page with a given key wins.
        /// </summary>
        private Dictionary<string, TabPage> _rightTabPages = new Dictionary<string, TabPage>();

        /// <summary>
        /// Each flag records whether the template-mode or the package-mode view currently shows a
        /// table. Layout is widened only when both were false and one turns true, and restored only
        /// when both are false again.
        /// </summary>
        private bool _isMbShowHasTable = false;
        private bool _isTablePackageShowHasTable = false;
        /// <summary>
        /// Compared with the primary monitor's maximized window width, not the form's width: below
        /// 1552 the right pane is collapsed while a table is shown.
        /// </summary>
        private const int _hasTableShowRightMinScreenWidth = 1552; // 有表格时，小屏幕窗口太小，不显示右边
        /// <summary>
        /// Used while a table is shown and then doubled for the left splitter: on a 1920 pixel wide
        /// monitor 1920 * 18 / 100 = 345, so the left pane becomes 690 wide.
        /// </summary>
        private SideSizeModel _hasTableLeftSide = new SideSizeModel()
        {
            WidthPercentage = 18
        };
        /// <summary>
        /// Caps the right pane width while a table is shown. It can only narrow the pane: the
        /// splitter is moved only when its current distance is smaller than the computed one.
        /// </summary>
        private SideSizeModel _hasTableRightSide = new SideSizeModel()
        {
            WidthPercentage = 18
        };
        /// <summary>
        /// Compared by Id and OfficialMb together in ChangeMbNode; also returned by
        /// GetCurrentShowInfoCommand.
        /// </summary>
        private UniteMbNodeModel _currentMbNode;
        /// <summary>
        /// Only the id is kept; GetCurrentShowInfoCommand loads the full info again on each
        /// request.
        /// </summary>
        private long? _currentInfoId;
        /// <summary>
        /// Starts null, and null never equals a number here, so the first
        /// UpdateSubmitingPendingAmountEvent is always applied, even with a count of zero.
        /// </summary>
        private int? _submitingPendingAmount;
        /// <summary>
        /// A TopTool item with this Name shows the pending count. If no item carries the name, the
        /// count is still stored but nothing is displayed.
        /// </summary>
        private const string SubmitingPendingAmountButtonKey = "submitings";
        /// <summary>
        /// Captured from that item's text the first time it is changed, and written back when the
        /// count falls to zero or below.
        /// </summary>
        private string SubmitingPendingAmountButtonTitle;
        /// <summary>
        /// This flag and the text format below are handed only to the MbTree tab's MbForm.
        /// </summary>
        private bool _cellAiAskEnabled;
        private string _cellAiAskMenuTextFormat;
        /// <summary>
        /// Taken from the application container in the constructor; the four service properties
        /// below resolve through it.
        /// </summary>
        private SyroRex.Ioc.IContainer _container;
        /// <summary>
        /// True at start unless the template mode is hidden; afterwards only
        /// LeftTab1_SelectedIndexChanged changes it, and GetCurrentLeftTabCommand reads it.
        /// </summary>
        private bool _isMbMode = true;
        private bool _hideMbMode;

        /// <summary>
        /// Resolved from the container on every access rather than cached, so whatever the
        /// container returns at the time of use is the instance used.
        /// </summary>
        private ICommandSender _commandSender { get { return _container.GetObject<ICommandSender>(); } }
        private IEventPublisher _eventPublisher { get { return _container.GetObject<IEventPublisher>(); } }
        private ILogFactory _logFactory { get { return _container.GetObject<ILogFactory>(); } }
        private IWebViewFactory _webViewFactory { get { return _container.GetObject<IWebViewFactory>(); } }

        /// <summary>
        /// Asks the log factory for a new logger on each access.
        /// </summary>
        private ILog _log { get { return _logFactory.Create<MainForm>(); } }

        /// <summary>
        /// Receives the four sub-forms and the layout configuration; nothing is embedded here,
        /// because the embedding in MainForm_Shown needs the shown window.
        /// </summary>
        public MainForm(
            string softName,
            Form mbForm,
            PackageForm packageForm,
            Form unitProjectForm,
            Form centerForm, 
            ToolModel tool, 
            string projectName, 
            string loginUser, 
            bool cellAiAskEnabled, 
            string cellAiAskMenuTextFormat,
            List<RightTabModel> rightTabs,
            SideSizeModel leftSideSize,
            SideSizeModel rightSideSize,
            Action<object> handlerRegister,
            bool hideMbMode
        )
        {
            _softName = softName;
            _container = SyroRex.AppContext.Container;
            _handlerRegister = handlerRegister;
            _rightTabs = rightTabs;
            _hideMbMode = hideMbMode;
            // A missing side size falls back to 20 percent of the monitor width, with no minimum
            // or maximum.
            _leftSideSize = (leftSideSize == null) ? new SideSizeModel() { WidthPercentage = 20} : leftSideSize;
            _rightSideSize = (rightSideSize == null) ? new SideSizeModel() { WidthPercentage = 20} : rightSideSize;
            // Must run before any control field is touched; the icon line and the MbTabPage
            // removal below depend on the controls it creates.
            this.InitializeComponent();
            this.Icon = Icon.ExtractAssociatedIcon(PathUtils.GetIconFilePath());
            _subForms = new SubForms()
            {
                mbForm = mbForm,
                packageForm = packageForm,
                unitProjectForm = unitProjectForm,
                centerForm = centerForm,
                Forms = new List<Form>()
            };
            _projectName = projectName;
            _loginUser = loginUser;
            _tool = tool;
            _cellAiAskEnabled = cellAiAskEnabled;
            _cellAiAskMenuTextFormat = cellAiAskMenuTextFormat;
            // Only these three forms are closed explicitly when the window closes.
            _inlucdeForms = new List<Form>(){mbForm, unitProjectForm, centerForm};

            // Hiding the template mode removes its tab, leaves the package tab as the only left
            // tab, makes GetCurrentLeftTabCommand report the package mode, and makes
            // MainForm_Shown skip embedding mbForm.
            if (hideMbMode) {
                LeftTab1.TabPages.Remove(MbTabPage);
                _isMbMode = false;
            }
        }

        private string GetFormTitle()
        {
            var ver = "4.3.0.4";
            var permissionTitle = string.Empty;
            var permission = _commandSender.SendAndGetResult<PermissionModel, GetPermissionCommand>(new GetPermissionCommand(), m => m.ReturnPermission);
            if (permission.IsManager)
            {
                permissionTitle = "[管理员]";
            }
            else
            {
                if (_unitProject != null)
                {
                    var unitProjectPermission = _commandSender.SendAndGetResult<UnitProjectPermissionModel, GetUnitProjectPermissionCommand>(
                        new GetUnitProjectPermissionCommand() { UnitProjectId = _unitProject.Id }, m => m.ReturnPermission);
                    if (unitProjectPermission.AllowEdit)
                    {
                        permissionTitle = "[编制]";
                    }
                    else
                    {
                        permissionTitle = "[查看]";
                    }
                }
            }

            // The trial test comes first; a local package that is not a trial gets no license
            // marker at all.
            var state = _commandSender.SendAndGetResult<GetStationStateCommand.StateModel, GetStationStateCommand>(new GetStationStateCommand(), m => m.ReturnState);
            string suffix = _projectName;
            if (_unitProject != null)
            {
                suffix = suffix + "-" + _unitProject.Name;
            }
            suffix = suffix + "-" + _softName + "V" + ver + " 登录人:" + _loginUser;
            if (state.IsTrialPackage)
            {
                suffix += " (试用)";
            }
            else if (!state.IsLocalPackage)
            {
                if (state.IsExpired)
                {
                    suffix += " (已过期)";
                }
                else if ((state.ExpiredDateTime - System.DateTime.Now).TotalDays <= 10)
                {
                    suffix += " (即将到期)";
                }
                else
                {
                    // The expiry date is formatted as year/month/day with a slash separator.
                    suffix = suffix + " (至" + state.ExpiredDateTime.ToString("yyyy/MM/dd") + ")";
                }
            }
            suffix = suffix + " 权限:" + permissionTitle;
            return suffix;
        }
        /// <summary>
        /// The whole title build, including its bus queries, runs on the UI thread through Invoke,
        /// so event handlers arriving on other threads can call this.
        /// </summary>
        private void UpdateFormTitle()
        {
            this.Invoke(() => {
                this.Text = GetFormTitle();
            });
        }

        /// <summary>
        /// The dialog is modal and owned by this window, and the using block disposes it once it
        /// closes.
        /// </summary>
        private void ShowAppSettingForm()
        {
            using (SoftwareSettingDialog dialog = new SoftwareSettingDialog(_commandSender, _eventPublisher, _logFactory))
            {
                dialog.StartPosition = FormStartPosition.CenterScreen;
                dialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Treats a node as new when either its Id or its OfficialMb differs; null-conditional
        /// access lets null on either side compare, so null to null is no change, while a node to
        /// null is one. Example: same Id 7 with OfficialMb going from true to false reloads the
        /// registered pages. Each reload runs on the UI thread, and an exception from one page is
        /// swallowed so the remaining pages still reload.
        /// </summary>
        private void ChangeMbNode(UniteMbNodeModel mbNode)
        {
            if (_currentMbNode?.Id != mbNode?.Id || _currentMbNode?.OfficialMb != mbNode?.OfficialMb)
            {
                _currentMbNode = mbNode;
                if (_mbNodeChangeRelateTabForms.Count > 0)
                {
                    this.Invoke(() => {
                        foreach (var form in _mbNodeChangeRelateTabForms)
                        {
                            try
                            {
                                form.ReloadPage();
                            }
                            catch (Exception ex)
                            {

                            }
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Nullable comparison: 5 to 5 or null to null does nothing, while 5 to null or null to 5
        /// stores the new id and reloads every page registered for info changes.
        /// </summary>
        private void ChangeInfoNode(long? infoId)
        {
            if (_currentInfoId != infoId)
            {
                _currentInfoId = infoId;
                if (_infoNodeChangeRelateTabForms.Count > 0)
                {
                    this.Invoke(() => {
                        foreach (var form in _infoNodeChangeRelateTabForms)
                        {
                            try
                            {
                                form.ReloadPage();
                            }
                            catch (Exception ex)
                            {

                            }
                        }
                    });
                }
            }
        }

        #region Tool
        /// <summary>
        /// Only in System render mode is painting clipped to a rectangle two pixels shorter than
        /// the strip, so nothing is painted in its last two pixel rows; other render modes are left
        /// alone.
        /// </summary>
        private void ToolStrip_Paint(object sender, PaintEventArgs e)
        {
            var ts = (ToolStrip)sender;
            if (ts.RenderMode == ToolStripRenderMode.System)
            {
                Rectangle r = new Rectangle(0, 0, ts.Width, ts.Height - 2);
                e.Graphics.SetClip(r);
            }
        }
        #endregion

        /*
         * 计算侧边栏宽度，其中按百分比计算
         */
        private int GetSideWidth(SideSizeModel sideSize)
        {
            // Based on the primary monitor's maximized window width, not the form's current size,
            // using integer percentage math. The minimum is applied after the maximum, so it wins
            // if the two conflict. Example: 1920 at 20 percent gives 384; with MaxWidth 300 it
            // becomes 300; with MinWidth 350 as well it ends at 350.
            var maxWidth = SystemInformation.PrimaryMonitorMaximizedWindowSize.Width;
            int w = maxWidth * sideSize.WidthPercentage / 100;
            if (sideSize.MaxWidth.HasValue && w > sideSize.MaxWidth.Value)
            {
                w = sideSize.MaxWidth.Value;
            }
            if (sideSize.MinWidth.HasValue && w < sideSize.MinWidth.Value)
            {
                w = sideSize.MinWidth.Value;
            }
            return w;
        }

        #region Event Handlers
        /// <summary>
        /// Runs once the window is first shown, in an order that matters: the unit project is
        /// fetched before the title is built, forms are embedded and tabs built before the
        /// splitters are sized, and MainFormShowedEvent is published only after the center page is
        /// opened.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            // May come back null when no unit project is open; the title then leaves out the
            // unit-project part.
            _unitProject = _commandSender.SendAndGetResult<UnitProjectModel, GetCurrentUnitProjectCommand>(new GetCurrentUnitProjectCommand(), m => m.ReturnUnitProject);
            UpdateFormTitle();
            TopTool.Dock = DockStyle.Fill;

            var permission = _commandSender.SendAndGetResult<PermissionModel, GetPermissionCommand>(new GetPermissionCommand(), m => m.ReturnPermission);
            var setting = _commandSender.SendAndGetResult<GetSettingsCommand.Setting, GetSettingsCommand>(new GetSettingsCommand(), m => m.ReturnSetting);
            // A null permission counts as not a manager for both controls.
            HiddenEngineeringSettingsMenuItem.Visible = permission != null && permission.IsManager;
            SelfMbManageToolButton.Enabled = permission != null && permission.IsManager;

            // A Form can only be added to another control's Controls once TopLevel is false, so
            // each embedding sets TopLevel, drops the border, fills the host and then shows the
            // form.
            if (!_hideMbMode) {
                _subForms.mbForm.TopLevel = false;
                _subForms.mbForm.FormBorderStyle = FormBorderStyle.None;
                _subForms.mbForm.Dock = DockStyle.Fill;
                MbTabPage.Controls.Add(_subForms.mbForm);
                _subForms.mbForm.Show();
            }

            // The package form is always embedded, so a packageForm must always be supplied even
            // when the template form is hidden.
            _subForms.packageForm.TopLevel = false;
            _subForms.packageForm.FormBorderStyle = FormBorderStyle.None;
            _subForms.packageForm.Dock = DockStyle.Fill;
            PackageTabPage.Controls.Add(_subForms.packageForm);
            _subForms.packageForm.Show();

            _subForms.unitProjectForm.TopLevel = false;
            _subForms.unitProjectForm.FormBorderStyle = FormBorderStyle.None;
            _subForms.unitProjectForm.Dock = DockStyle.Fill;
            UnitProjectTabPage.Controls.Add(_subForms.unitProjectForm);
            _subForms.unitProjectForm.Show();

            _subForms.centerForm.TopLevel = false;
            _subForms.centerForm.FormBorderStyle = FormBorderStyle.None;
            _subForms.centerForm.Dock = DockStyle.Fill;
            MainSplitContainer2.Panel1.Controls.Add(_subForms.centerForm);
            _subForms.centerForm.Show();

            /* 右侧tab页 */
            // A copy: Mono's TabPageCollection enumerates the live list, so removing while
            // enumerating it would skip every other page.
            foreach (TabPage tabPage in new System.Collections.ArrayList(Tab2.TabPages))
            {
                // Removing every page here also drops the pages laid out in InitializeComponent,
                // so the right tab strip ends up built only from _rightTabs.
                Tab2.TabPages.Remove(tabPage);
            }
            
            // Builds one form and one tab page per configured tab; unknown tab types are skipped
            // without a page.
            foreach (var rightTab in _rightTabs)
            {
                Form rightForm;
                switch (rightTab.TabType)
                {
                    // Page tabs become web-page forms; the three refresh flags decide which change
                    // lists the form joins, so ChangeMbNode, ChangeInfoNode and
                    // OpenUnitProjectEvent reload it.
                    case RightTabType.Page:
                        rightForm = new GarroRa.Forms2.Common.TabPageForm(rightTab.Url, _commandSender, _eventPublisher, _webViewFactory);
                        _subForms.Forms.Add(rightForm);
                        // 是否信息变更页面刷新
                        if (rightTab.PageRefreshOnInfoNodeChanged)
                        {
                            _infoNodeChangeRelateTabForms.Add(((GarroRa.Forms2.Common.TabPageForm)rightForm));
                        }
                        // 是否模板树变更刷新
                        if (rightTab.PageRefreshOnMbNodeChanged)
                        {
                            _mbNodeChangeRelateTabForms.Add(((GarroRa.Forms2.Common.TabPageForm)rightForm));
                        }
                        if (rightTab.PageRefreshOnUnitProjectChanged)
                        {
                            _unitProjectChangeRelateTabForms.Add(((GarroRa.Forms2.Common.TabPageForm)rightForm));
                        }
                        // Only the first Page tab with a given key is registered; a later
                        // duplicate still gets its own page but cannot be reloaded or scripted by
                        // key.
                        if (!string.IsNullOrEmpty(rightTab.Key) && !_rightTabPageForms.ContainsKey(rightTab.Key))
                        {
                            _rightTabPageForms.Add(rightTab.Key, ((GarroRa.Forms2.Common.TabPageForm)rightForm));
                        }
                        break;
                    // Example and MbTree tabs are handed to _handlerRegister right after creation;
                    // they are not placed in any reload list.
                    case RightTabType.Example:
                        rightForm = new LiForm(_commandSender, _eventPublisher, _logFactory);
                        _subForms.Forms.Add(rightForm);
                        this._handlerRegister(rightForm);
                        break;
                    case RightTabType.MbTree:
                        rightForm = new GarroRa.Forms2.MbForm(_commandSender, _eventPublisher, _logFactory, _webViewFactory, _cellAiAskEnabled, _cellAiAskMenuTextFormat);
                        _subForms.Forms.Add(rightForm);
                        this._handlerRegister(rightForm);
                        break;
                    default:
                        rightForm = null;
                        break;
                }
                if (rightForm == null)
                {
                    continue;
                }

                var tabPage = new TabPage()
                {
                    Text = rightTab.Name
                };
                // The page is added to Tab2 before the form gets its handle and is embedded, so
                // tab order follows _rightTabs.
                Tab2.TabPages.Add(tabPage);
                if (!string.IsNullOrEmpty(rightTab.Key) && !_rightTabPages.ContainsKey(rightTab.Key))
                {
                    _rightTabPages.Add(rightTab.Key, tabPage);
                }

                // Mono runs Invoke inline on a control without a handle (a tab not shown yet), so the
                // form's loading work would make its controls on a worker thread: the handle is made
                // first, as the start does for the forms embedded above
                IntPtr rightFormHandle = rightForm.Handle;
                rightForm.TopLevel = false;
                rightForm.FormBorderStyle = FormBorderStyle.None;
                rightForm.Dock = DockStyle.Fill;
                tabPage.Controls.Add(rightForm);
                // Added to the page before Show, the same order the fixed sub-forms use above.
                rightForm.Show();
            }

            // Set before the distances are computed, because the right-pane formula below
            // subtracts SplitterWidth.
            MainSplitContainer1.SplitterWidth = 10;
            MainSplitContainer2.SplitterWidth = 10;
            
            // Docked before the distances are computed, since the right distance is derived from
            // MainSplitContainer2.Width.
            MainSplitContainer1.Dock = DockStyle.Fill;
            MainSplitContainer2.Dock = DockStyle.Fill;
            var leftSideWidth = GetSideWidth(_leftSideSize);
            // The left splitter distance is simply the left pane width.
            MainSplitContainer1.SplitterDistance = leftSideWidth;
            var rightSideWidth = GetSideWidth(_rightSideSize);
            // Leaves exactly rightSideWidth pixels for the right pane: a width of 1200, a splitter
            // of 10 and a right width of 384 give a distance of 806.
            MainSplitContainer2.SplitterDistance = MainSplitContainer2.Width - MainSplitContainer2.SplitterWidth - rightSideWidth;

            // Without a configured height, panel1 keeps the 52 pixels set in InitializeComponent.
            if (_tool.Height.HasValue) {
                panel1.Height = _tool.Height.Value;
            }
            // Toolbar entries are built from the tool configuration into TopTool with the
            // configured font size.
            ToolStripItemUtils.LoadToolMenus(this, _commandSender, TopTool, _tool.Menus, _tool.FontSize);

            // Opens the center page as the first info, using the URL from GetCenterPageCommand and
            // a script object bound to this window.
            _commandSender.Send(new OpenInfoCommand()
            {
                Infos = new List<OpenInfoCommand.InfoModel>(){
                    new OpenInfoCommand.PageInfoModel()
                    {
                        Title = "云上资料",
                        Url = _commandSender.SendAndGetResult<string, GetCenterPageCommand>(new GetCenterPageCommand(), m => m.ReturnUrl),
                        WebBrowserScriptObject = new GarroRa.Utils.CommonWebBrowserScriptObject(_commandSender, _eventPublisher, this, null, null),
                        WebViewFactory = _webViewFactory
                    }
                }
            });

            // Published only after embedding, tab building, sizing and the center page, so its
            // handlers see the finished window.
            _eventPublisher.Publish(new MainFormShowedEvent());
            this.Activate();

            // 检查是否要打开ai生成窗口
            if (setting.AutoOpenAiBuildForm != false)
            {
                // Only a false AutoOpenAiBuildForm setting skips this. The null-conditional lookup
                // copes with a missing tool or menu list, and a menu whose Key is "ai_build" has
                // its Command sent as an ExecuteClientCommand; with no such menu nothing happens.
                var aiBuildMenu = _tool?.Menus?.XFind(m => m.Key == "ai_build");
                if (aiBuildMenu != null)
                {
                    _commandSender.Send<ExecuteClientCommand>(new ExecuteClientCommand() 
                    {
                        ClientCommand = aiBuildMenu.Command,
                    });
                }
            }
        }

        /// <summary>
        /// Closing sequence: optional confirmation, saving open cells, waiting for pending file
        /// syncs, optional logout, closing the embedded forms, then ending the process. When
        /// CheckCloseWithTipsCommand returns false, confirmation, saving and the sync wait are all
        /// skipped.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            bool closeTips = _commandSender.SendAndGetResult<bool, CheckCloseWithTipsCommand>(new CheckCloseWithTipsCommand(), m => m.Tips);
            if (closeTips)
            {
                // Cancel keeps the window open and stops here, before anything is saved or logged
                // out.
                if (MessageBoxDialog.Show(this, "确定要退出软件？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.None) == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }

                // 保存所有打开的项
                _commandSender.Send<SaveCellIfOpenCommand>(new SaveCellIfOpenCommand());
                
                // The count is read once before any loading window appears; zero skips the wait
                // entirely.
                int waitCount = _commandSender.SendAndGetResult<int, GetFileCountCommand>(new GetFileCountCommand(), m => m.ReturnAmount);
                if (waitCount > 0)
                {
                    LoadingTaskForm.Start(
                        string.Format("{0}份资料正在同步，请稍等...", waitCount),
                        true,
                        (progressReport, checkCancel, f) => {
                            // Polls the pending count every 200 ms and updates the progress text;
                            // the loop ends only when the user cancels or the count reaches zero
                            // or below. Example: 3 pending shows the message with 3, and it is
                            // refreshed until the count is 0.
                            while (true)
                            {
                                if (checkCancel())
                                {
                                    break;
                                }
                                try
                                {
                                    var count = _commandSender.SendAndGetResult<int, GetFileCountCommand>(new GetFileCountCommand(), m => m.ReturnAmount);
                                    if (count <= 0)
                                    {
                                        break;
                                    }
                                    progressReport(string.Format("{0}份资料正在同步，请稍等...", count));
                                    System.Threading.Thread.Sleep(200);
                                }
                                catch (Exception ex)
                                {
                                    // A failed count query does not end the wait; the loop pauses
                                    // one second and asks again.
                                    System.Threading.Thread.Sleep(1000);
                                }
                            }
                        },
                        f => { },
                        null,
                        null,
                        null
                    );
                }
            }

            // When this returns true the stored login is dropped through LogoutCommand; a failing
            // logout is ignored so closing still continues.
            bool celarToken = _commandSender.SendAndGetResult<bool, CheckCloseWithCelarTokenCommand>(new CheckCloseWithCelarTokenCommand(), m => m.ClearToken);
            if (celarToken)
            {
                try
                {
                    _commandSender.Send<LogoutCommand>(new LogoutCommand());
                }
                catch (Exception ex)
                {
                    
                }
            }
            
            // Forms already disposed or null are skipped so Close is not called on them.
            foreach (Form form in _inlucdeForms)
            {
                if (form != null && !form.IsDisposed)
                {
                    form.Close();
                }
            }
            
            // Ends the process with exit code 0 right after the closing steps, instead of leaving
            // shutdown to the normal form close.
            Environment.Exit(0);
        }
        #endregion

        /// <summary>
        /// Close runs MainForm_FormClosing, so the exit button goes through the same confirmation
        /// and sync wait as the window's close box.
        /// </summary>
        private void TopToolExitButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        // 选择单位工程按钮
        private void TopToolUnitProjectButton_Click(object sender, EventArgs e)
        {
        }

        private void TopToolCellPageSettingButton_Click(object sender, EventArgs e)
        {
            _commandSender.Send<PrintPageSetupCommand>(new PrintPageSetupCommand());
        }

        private void TopToolImportExcelButton_Click(object sender, EventArgs e)
        {
            _commandSender.Send<ShowImportExcelCommand>(new ShowImportExcelCommand());
        }

        /// <summary>
        /// Trial or expired non-local packages get a tip dialog instead of a preview. Otherwise the
        /// main window is hidden during the preview, the QR content is fetched in print-modal form,
        /// and open cells are saved before PrintViewCommand so the preview shows current data.
        /// </summary>
        private void TopToolPrintPreviewButton_Click(object sender, EventArgs e)
        {
            var state = _commandSender.SendAndGetResult<GetStationStateCommand.StateModel, GetStationStateCommand>(new GetStationStateCommand(), m => m.ReturnState);
            if (state.IsNotLocalAndTrialOrExpired) {
                string tips = state.IsTrialPackage ? "试用期间" : "过期";
                var tipDialog = new CannotPrintTipsDialog(tips + "不能打印!");
                tipDialog.ShowDialog();
            }
            else {
                this.Hide();
                var qrCodeContent = _commandSender.SendAndGetResult<string, GetQrCodeContentCommand>(new GetQrCodeContentCommand()
                {
                    IsPrintModal = true
                }, m => m.ReturnContent);
                _commandSender.Send<SaveCellIfOpenCommand>(new SaveCellIfOpenCommand());
                _commandSender.Send<PrintViewCommand>(new PrintViewCommand()
                {
                    QrCodeContent = qrCodeContent
                });
                this.Show();
            }
        }

        /// <summary>
        /// Same license check as the preview; open cells are saved before PrintCommand so the
        /// printout matches the edits.
        /// </summary>
        private void TopToolPrintButton_Click(object sender, EventArgs e)
        {
            var state = _commandSender.SendAndGetResult<GetStationStateCommand.StateModel, GetStationStateCommand>(new GetStationStateCommand(), m => m.ReturnState);
            if (state.IsNotLocalAndTrialOrExpired)
            {
                string tips = state.IsTrialPackage ? "试用期间" : "软件过期";
                var tipDialog = new CannotPrintTipsDialog(tips + "不能打印!");
                tipDialog.ShowDialog();
            }
            else
            {
                _commandSender.Send<SaveCellIfOpenCommand>(new SaveCellIfOpenCommand());
                _commandSender.Send<PrintCommand>(new PrintCommand());
            }
        }

        private void SelectMbMenu_Click(object sender, EventArgs e)
        {
            _commandSender.Send<ShowMbSelectCommand>(new ShowMbSelectCommand());
        }

        private void SelectUnitProjectMenu_Click(object sender, EventArgs e)
        {
            _commandSender.Send<ShowUnitProjectSelectCommand>(new ShowUnitProjectSelectCommand());
        }

        private void TopToolProjectInfoButton_Click(object sender, EventArgs e)
        {
            _commandSender.Send<ShowProjectSettingFormCommand>(new ShowProjectSettingFormCommand());
        }
        
        private void TopMenu_Project_Exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void TopToolYuanShiButton_Click(object sender, EventArgs e)
        {
            _commandSender.Send<ShowBuildYuanShiCommand>(new ShowBuildYuanShiCommand());
        }

        private void TopToolBaoYanButton_Click(object sender, EventArgs e)
        {
            _commandSender.Send<ShowBuildBaoYanCommand>(new ShowBuildBaoYanCommand());
        }
        
        private void TopToolCollectButton_Click(object sender, EventArgs e)
        {
            _commandSender.Send<ShowBuildCollectionCommand>(new ShowBuildCollectionCommand());
        }
        
        private void TopMenu_File_BuildOriginalRecord_Click(object sender, EventArgs e)
        {
            _commandSender.Send<ShowBuildYuanShiCommand>(new ShowBuildYuanShiCommand());
        }

        private void TopMenuOfFileOfBuildBYD_Click(object sender, EventArgs e)
        {
            _commandSender.Send<ShowBuildBaoYanCommand>(new ShowBuildBaoYanCommand());
        }

        private void TopMenuOfFileOfCollectionAll_Click(object sender, EventArgs e)
        {
            _commandSender.Send<ShowBuildCollectionCommand>(new ShowBuildCollectionCommand());
        }

        private void TopMenu_Project_PrintView_Click(object sender, EventArgs e)
        {
            _commandSender.Send<PrintViewCommand>(new PrintViewCommand());
        }

        private void TopMenu_Project_Print_Click(object sender, EventArgs e)
        {
            _commandSender.Send<PrintCommand>(new PrintCommand());
        }

        private void TopMenu_Project_AllProjectInfo_Click(object sender, EventArgs e)
        {
            _commandSender.Send<ShowUnitProjectInfoEditCommand>(new ShowUnitProjectInfoEditCommand());
        }

        private void AppSettingMenuItem_Click(object sender, EventArgs e)
        {
            ShowAppSettingForm();
        }

        private void AppSettingTopMenu_Click(object sender, EventArgs e)
        {
            ShowAppSettingForm();
        }

        private void CellPageSettingMenuItem_Click(object sender, EventArgs e)
        {
            _commandSender.Send<PrintPageSetupCommand>(new PrintPageSetupCommand());
        }

        #region 顶部工具栏菜单
        private void BuyTopMenu_Click(object sender, EventArgs e)
        {
            _commandSender.Send<ShowBuyWindowCommand>(new ShowBuyWindowCommand());
        }
        
        private void ServiceTopMenu_Click(object sender, EventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// The dialog helper returns null when nothing is to be built; only a non-null command is
        /// sent.
        /// </summary>
        private void TopToolRandomButton_Click(object sender, EventArgs e)
        {
            var command = BizUtils.ShowRandomDialog(this, _commandSender);
            if (command != null)
            {
                _commandSender.Send<BuildRandomCommand>(command);
            }
        }

        private void TopToolTestButton_Click(object sender, EventArgs e)
        {
            _commandSender.Send<BuildTestCommand>(new BuildTestCommand());
        }

        /// <summary>
        /// Selecting the template or package tab records the mode, tells the rest of the program
        /// through TurnViewModeCommand, and shows the lower left pane again; any other selection
        /// changes nothing.
        /// </summary>
        private void LeftTab1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.LeftTab1.SelectedTab == this.MbTabPage)
            {
                this._isMbMode = true;
                _commandSender.Send<TurnViewModeCommand>(new TurnViewModeCommand()
                {
                    Mode = TurnViewModeCommand.ViewMode.Mb
                });
                LeftSplitContainer.Panel2Collapsed = false;
            }
            else if (this.LeftTab1.SelectedTab == this.PackageTabPage)
            {
                this._isMbMode = false;
                _commandSender.Send<TurnViewModeCommand> (new TurnViewModeCommand()
                {
                    Mode = TurnViewModeCommand.ViewMode.Package
                });
                LeftSplitContainer.Panel2Collapsed = false;
            }
        }

        private void InsertCharToolButton_Click(object sender, EventArgs e)
        {
            _commandSender.Send<ShowInsertSpecialCharCommand>(new ShowInsertSpecialCharCommand());
        }

        private void CutImageToolButton_Click(object sender, EventArgs e)
        {
            _commandSender.Send<InsertImageFromCutScreenCommand>(new InsertImageFromCutScreenCommand());
        }

        private void JianCellSettingToolButton_Click(object sender, EventArgs e)
        {
            _commandSender.Send<ShowJianSettingCommand>(new ShowJianSettingCommand());
        }
        private void GongLuBaoGaoDangCellSettingToolButton_Click(object sender, EventArgs e)
        {
            _commandSender.Send<ShowBaoGaoDangSettingCommand>(new ShowBaoGaoDangSettingCommand());
        }
        private void GongLuPingDingBiaoCellSettingToolButton_Click(object sender, EventArgs e)
        {
            _commandSender.Send<ShowPingDingBiaoSettingCommand>(new ShowPingDingBiaoSettingCommand());
        }
        private void JianTFCellSettingToolButton_Click(object sender, EventArgs e)
        {
            _commandSender.Send<ShowJianTFSettingCommand>(new ShowJianTFSettingCommand());
        }

        private void RandomSettingMenuItem_Click(object sender, EventArgs e)
        {
            _commandSender.Send<ShowRandomSettngCommand>(new ShowRandomSettngCommand());
        }

        private void CellVarManagerMenuItem_Click(object sender, EventArgs e)
        {
            _commandSender.Send<ShowCellVarManageCommand>(new ShowCellVarManageCommand());
        }

        private void RandomSetting2MenuItem_Click(object sender, EventArgs e)
        {
            _commandSender.Send<ShowMultipleRandomSettingCommand>(new ShowMultipleRandomSettingCommand());
        }

        private void GotoCloudToolButton_Click(object sender, EventArgs e)
        {
        }
        
        private void SelfMbManageToolButton_Click(object sender, EventArgs e)
        {
            _commandSender.Send<ShowUserTableMbManagerFormCommand>(new ShowUserTableMbManagerFormCommand());
        }
        
        private void ChangeProjectMenu_Click(object sender, EventArgs e)
        {
            _commandSender.Send<ShowSwitchProjectCommand>(new ShowSwitchProjectCommand());
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
        }

        private void TopToolUpdateInfo_Click(object sender, EventArgs e)
        {
            _commandSender.Send<ReloadDataCommand>(new ReloadDataCommand());
        }

        private void TopMenuOfSystemOfDefaultProjectInfo_Click(object sender, EventArgs e)
        {
        }

        private void TopTool_Export_Click(object sender, EventArgs e)
        {
            _commandSender.Send<ExportCommand>(new ExportCommand());
        }

        private void GotoLzzxButton_Click(object sender, EventArgs e)
        {
        }

        private void BtnChm_Click(object sender, EventArgs e)
        {
        }

        private void BtnVideo_Click(object sender, EventArgs e)
        {
            using (NewTeachingDialog dialog = new NewTeachingDialog())
            {
                dialog.StartPosition = FormStartPosition.CenterScreen;
                dialog.ShowDialog(this);
            }
        }

        private void PZHGLSettingsMenuItem_Click(object sender, EventArgs e)
        {
            _commandSender.Send<ShowHglSettingCommand>(new ShowHglSettingCommand());
        }

        /// <summary>
        /// Checks the permission again at click time, because the menu item is only hidden, not
        /// removed, for non-managers.
        /// </summary>
        private void HiddenEngineeringSettingsMenuItem_Click(object sender, EventArgs e)
        {
            var permission = _commandSender.SendAndGetResult<PermissionModel, GetPermissionCommand>(new GetPermissionCommand(), m => m.ReturnPermission);
            if (permission == null || !permission.IsManager) {
                return;
            }

            _commandSender.Send(new WelvoZo.Commands.CenterForms.CellSettings.ShowHiddenEngineeringConfigCommand());
        }

        private void ElectronicRecordButton_Click(object sender, EventArgs e)
        {
        }

        private void TopTool_ExportSummary_Click(object sender, EventArgs e)
        {
            _commandSender.Send<ExportSummaryCommand>(new ExportSummaryCommand());
        }

        private void GotoHeLiToolButton_Click(object sender, EventArgs e)
        {
        }

        private void GotoChartsButton_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Adjusts the side panes when a table is shown or hidden in either mode. On the first
        /// table the left pane becomes twice the has-table width and the right pane is collapsed on
        /// monitors narrower than 1552 or else capped at the has-table width; when both flags are
        /// cleared, the default sizes from startup come back. Controls are changed directly here,
        /// not through Invoke, so this command needs to arrive on the UI thread.
        /// </summary>
        void ICommandHandler<ShowHasTableCommand>.Handle(ShowHasTableCommand command)
        {
            if (command.HasTable)
            {
                if (!_isMbShowHasTable && !_isTablePackageShowHasTable)
                {
                    var leftSideWidth = GetSideWidth(_hasTableLeftSide);
                    MainSplitContainer1.SplitterDistance = leftSideWidth * 2;
                    // Example: a 1440 wide monitor collapses the right pane; a 1920 wide one keeps
                    // it and caps it at 345 pixels.
                    if (SystemInformation.PrimaryMonitorMaximizedWindowSize.Width < _hasTableShowRightMinScreenWidth)
                    {
                        MainSplitContainer2.IsCollapse = true;
                    }
                    else
                    {
                        var rightSideWidth = GetSideWidth(_hasTableRightSide);
                        int splitterDistance = MainSplitContainer2.Width - MainSplitContainer2.SplitterWidth - rightSideWidth;
                        if (MainSplitContainer2.SplitterDistance < splitterDistance)
                        {
                            MainSplitContainer2.SplitterDistance = splitterDistance;
                        }
                    }
                }
                // The flag is set after the layout check, so a second table in the other mode does
                // not widen the panes again.
                if (command.IsMbMode)
                {
                    _isMbShowHasTable = true;
                }
                else
                {
                    _isTablePackageShowHasTable = true;
                }
            }
            else
            {
                if (command.IsMbMode)
                {
                    _isMbShowHasTable = false;
                }
                else
                {
                    _isTablePackageShowHasTable = false;
                }
                // Only when neither mode still shows a table is the default layout restored.
                if (!_isMbShowHasTable && !_isTablePackageShowHasTable)
                {
                    // The pane is expanded before its splitter distance is set.
                    if (MainSplitContainer2.IsCollapse)
                    {
                        MainSplitContainer2.IsCollapse = false;
                    }
                    var leftSideWidth = GetSideWidth(_leftSideSize);
                    MainSplitContainer1.SplitterDistance = leftSideWidth;
                    var rightSideWidth = GetSideWidth(_rightSideSize);
                    int splitterDistance = MainSplitContainer2.Width - MainSplitContainer2.SplitterWidth - rightSideWidth;
                    MainSplitContainer2.SplitterDistance = splitterDistance;
                }
            }
        }

        /// <summary>
        /// Loads the full info by the stored id on each request; the returned unit project, node
        /// and info can each be null.
        /// </summary>
        void ICommandHandler<GetCurrentShowInfoCommand>.Handle(GetCurrentShowInfoCommand command)
        {
            var info = _currentInfoId.HasValue ? _commandSender.SendAndGetResult<InfoModel, GetInfoCommand>(
                new GetInfoCommand()
                {
                    InfoId = _currentInfoId.Value
                }, 
                m => m.ReturnInfo
            ) : null;
            command.ReturnInfo = new GetCurrentShowInfoCommand.ShowInfoModel()
            {
                UnitProject = _unitProject,
                MbNode = _currentMbNode,
                Info = info
            };
        }

        /// <summary>
        /// Reloads the Page tab registered under the key on the UI thread; an unknown key, or the
        /// key of a non-Page tab, does nothing.
        /// </summary>
        void ICommandHandler<ReloadRightTabPageCommand>.Handle(ReloadRightTabPageCommand command)
        {
            TabPageForm form;
            if (_rightTabPageForms.TryGetValue(command.Key, out form)) {
                this.Invoke(() => {
                    form.ReloadPage();
                });
            }
        }

        /// <summary>
        /// Switches the left tab on the UI thread; changing the selection raises
        /// SelectedIndexChanged, which sends TurnViewModeCommand. The check skips setting a tab
        /// that is already selected. An unknown tab type throws inside Invoke, which passes the
        /// exception on to the sender.
        /// </summary>
        void ICommandHandler<ShowLeftTabCommand>.Handle(ShowLeftTabCommand command)
        {
            this.Invoke(() => {
                switch (command.Tab)
                {
                    case ShowLeftTabCommand.TabType.Mb:
                        if (LeftTab1.SelectedTab != MbTabPage)
                        {
                            LeftTab1.SelectedTab = MbTabPage;
                        }
                        break;
                    case ShowLeftTabCommand.TabType.Package:
                        if (LeftTab1.SelectedTab != PackageTabPage)
                        {
                            LeftTab1.SelectedTab = PackageTabPage;
                        }
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("Tab");
                }
            });
        }

        /// <summary>
        /// This reports the mode last set by a left-tab change. It starts as template mode unless
        /// that mode is hidden.
        /// </summary>
        void ICommandHandler<GetCurrentLeftTabCommand>.Handle(GetCurrentLeftTabCommand command)
        {
            // Reads only the field, not LeftTab1, so no Invoke is needed here.
            if (this._isMbMode)
            {
                command.ReturnCurrentTab = GetCurrentLeftTabCommand.TabType.Mb;
            }
            else
            {
                command.ReturnCurrentTab = GetCurrentLeftTabCommand.TabType.Package;
            }
        }

        /// <summary>
        /// Looks the key up among all tab kinds; an unknown key is ignored.
        /// </summary>
        void ICommandHandler<ShowRightTabCommand>.Handle(ShowRightTabCommand command)
        {
            TabPage tabPage;
            if (_rightTabPages.TryGetValue(command.Key, out tabPage)) {
                this.Invoke(() => {
                    Tab2.SelectTab(tabPage);
                });
            }
        }

        /// <summary>
        /// The tab is selected first and the script run second, each in its own Invoke. The lookups
        /// are separate: a key for an Example or MbTree tab selects the tab but runs no script.
        /// </summary>
        void ICommandHandler<InvokeRightTabPageJsCommand>.Handle(InvokeRightTabPageJsCommand command)
        {
            TabPage tabPage;
            if (_rightTabPages.TryGetValue(command.TabKey, out tabPage))
            {
                this.Invoke(() => {
                    Tab2.SelectTab(tabPage);
                });
            }
            TabPageForm tabPageForm;
            if (_rightTabPageForms.TryGetValue(command.TabKey, out tabPageForm))
            {
                this.Invoke(() => {
                    tabPageForm.InvokeJs(command.JsCommandType, command.JsCommandData);
                });
            }
        }

        /// <summary>
        /// The new unit project is stored before the title is rebuilt so the title and
        /// GetCurrentShowInfoCommand see it. Toolbar state then follows the two permissions, the
        /// left tab caption shows the project name, and pages registered for unit-project changes
        /// are reloaded.
        /// </summary>
        void IEventHandler<OpenUnitProjectEvent>.Handle(OpenUnitProjectEvent @event)
        {
            _unitProject = new UnitProjectModel()
            {
                Id = @event.UnitProjectId,
                Name = @event.UnitProjectName
            };

            UpdateFormTitle();

            var permission = _commandSender.SendAndGetResult<PermissionModel, GetPermissionCommand>(new GetPermissionCommand(), m => m.ReturnPermission);
            var unitProjectPermission = _commandSender.SendAndGetResult<UnitProjectPermissionModel, GetUnitProjectPermissionCommand>(
                new GetUnitProjectPermissionCommand() { UnitProjectId = _unitProject.Id }, m => m.ReturnPermission);
            // Everything is enabled first and then disabled again when the project is not
            // editable, so a view-only project ends with these buttons off, including the
            // manager-only template button.
            this.Invoke(() => {
                TopToolYuanShiButton.Enabled = true;
                TopToolBaoYanButton.Enabled = true;
                TopToolCollectButton.Enabled = true;
                CellSettingToolButton.Enabled = true;
                TopToolRandomButton.Enabled = true;
                TopToolTestButton.Enabled = true;
                CutImageToolButton.Enabled = true;
                InsertCharToolButton.Enabled = true;
                TopToolPrintButton.Enabled = true;
                TopToolPrintPreviewButton.Enabled = true;
                TopToolProjectInfoButton.Enabled = true;
                TopTool_Export.Enabled = true;
                TopTool_ExportSummary.Enabled = true;
                AppSettingTopMenu.Enabled = true;
                SelfMbManageToolButton.Enabled = permission != null && permission.IsManager;
                if (!unitProjectPermission.AllowEdit) {
                    AppSettingTopMenu.Enabled = false;
                    SelfMbManageToolButton.Enabled = false;
                    TopToolYuanShiButton.Enabled = false;
	                TopToolBaoYanButton.Enabled = false;
	                TopToolCollectButton.Enabled = false;
	                CellSettingToolButton.Enabled = false;
	                TopToolRandomButton.Enabled = false;
	                TopToolTestButton.Enabled = false;
	                CutImageToolButton.Enabled = false;
	                InsertCharToolButton.Enabled = false;
	                TopToolPrintButton.Enabled = false;
	                TopToolPrintPreviewButton.Enabled = false;
                    TopTool_Export.Enabled = false;
                    TopTool_ExportSummary.Enabled = false;
                }

                this.UnitProjectTabPage.Text = $"单位(子单位)工程：{@event.UnitProjectName}";
            });
            
            // 通知关联页面，因为单位工程更换了
            if (_unitProjectChangeRelateTabForms.Count > 0)
            {
                // Each reload runs on the UI thread; an exception from one page is swallowed so
                // the remaining pages still reload.
                this.Invoke(() => {
                    foreach (var form in _unitProjectChangeRelateTabForms)
                    {
                        try
                        {
                            form.ReloadPage();
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                });
            }
        }


        /// <summary>
        /// Updates the caption of the first Example tab. A tab with no key, or one not found in
        /// _rightTabPages, is left alone. Example: a tab named N with 3 items reads "N(3)"; with 0
        /// it goes back to "N".
        /// </summary>
        void IEventHandler<Events.Lis.LoadLiEvent>.Handle(Events.Lis.LoadLiEvent @event)
        {
            var tab = _rightTabs.XFind(m => m.TabType == RightTabType.Example);
            if (tab == null)
            {
                return;
            }
            var liTabName = tab.Name;
            TabPage tabPage;
            tabPage = null;
            if (tab.Key != null) _rightTabPages.TryGetValue(tab.Key, out tabPage);
            if (tabPage != null)
            {
                this.Invoke(() => {
                    tabPage.Text = (@event.LiAmount > 0) ? string.Format("{0}({1})", liTabName, @event.LiAmount) : liTabName;
                });
            }
        }


        /// <summary>
        /// The node is fetched only when both MbNodeId and OfficialMb are present; otherwise null
        /// is passed, which ChangeMbNode treats as a change whenever a node was set, so related
        /// pages reload.
        /// </summary>
        void IEventHandler<ShowTableEvent>.Handle(ShowTableEvent @event)
        {
            var mbNode = (@event.MbNodeId.HasValue && @event.OfficialMb.HasValue) ? _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand()
            {
                MbNodeId = @event.MbNodeId.Value,
                OfficialMb = @event.OfficialMb.Value
            }, m => m.ReturnInfo) : null;
            ChangeMbNode(mbNode);
            ChangeInfoNode(@event.InfoId);
        }

        void IEventHandler<ChangePackageNodeEvent>.Handle(ChangePackageNodeEvent @event)
        {
            // The node comes straight from the event without another lookup.
            ChangeMbNode(@event.MbNode);
        }

        void IEventHandler<StationStateChangeEvent>.Handle(StationStateChangeEvent @event)
        {
            // The title carries the license marker, so station state changes rebuild it.
            UpdateFormTitle();
        }

        /// <summary>
        /// Repeated counts are ignored. The count is shown on the TopTool item named by
        /// SubmitingPendingAmountButtonKey: with more than zero it reads "异常文件(n)" in red,
        /// otherwise the item's first captured text comes back in black. Example: 2 gives "异常文件(2)"
        /// in red; a later 0 restores the caption.
        /// </summary>
        void IEventHandler<UpdateSubmitingPendingAmountEvent>.Handle(UpdateSubmitingPendingAmountEvent @event)
        {
            if (_submitingPendingAmount == @event.PendingAmount)
            {
                return;
            }

            _submitingPendingAmount = @event.PendingAmount;

            this.Invoke(() => {
                ToolStripItem submitingPendingAmountItem = null;
                // No break is used, so if several items share the name the last one wins.
                foreach (ToolStripItem item in TopTool.Items)
                {
                    if (item.Name == SubmitingPendingAmountButtonKey)
                    {
                        submitingPendingAmountItem = item;
                    }
                }
                if (submitingPendingAmountItem == null)
                {
                    return;
                }

                if (string.IsNullOrEmpty(SubmitingPendingAmountButtonTitle)) {
                    SubmitingPendingAmountButtonTitle = submitingPendingAmountItem.Text;
                }

                // A null count compares as not greater than zero, so it also restores the original
                // text.
                if (_submitingPendingAmount > 0) {
                    submitingPendingAmountItem.Text = string.Format("异常文件({0})", _submitingPendingAmount);
                    submitingPendingAmountItem.ForeColor = Color.Red;
                } else {
                    submitingPendingAmountItem.Text = SubmitingPendingAmountButtonTitle;
                    submitingPendingAmountItem.ForeColor = Color.Black;
                }
            });
        }

        /// <summary>
        /// Shortcuts are caught here before the focused control sees them; returning true consumes
        /// the key, so embedded forms never receive Ctrl+Z, Ctrl+F, Ctrl+K or F2. Ctrl+F picks the
        /// search mode from the selected left tab and is consumed even when neither of the two tabs
        /// is selected.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Z | Keys.Control))
            {
                _commandSender.Send<UnDoCommand>(new UnDoCommand());
                return true;
            }
            else if (keyData == (Keys.F | Keys.Control))   // 打开搜索界面，ctrl+f快捷键
            {
                if (LeftTab1.SelectedTab == MbTabPage) {
                    _eventPublisher.Publish(new OpenSearchFormEvent() { Mode = OpenSearchFormEvent.ViewMode.Mb });
                } else if (LeftTab1.SelectedTab == PackageTabPage) {
                    _eventPublisher.Publish(new OpenSearchFormEvent() { Mode = OpenSearchFormEvent.ViewMode.Package });
                }
                return true;
            }
            else if (keyData == (Keys.K | Keys.Control))   // 快捷键锁定编辑
            {
                _commandSender.Send<SetLockOrUnlockCommand>(new SetLockOrUnlockCommand());
                return true;
            }
            else if (keyData == Keys.F2)    // 编辑当前节点属性
            {
                _commandSender.Send<ShowCurrentNodePropertyEditCommand>(new ShowCurrentNodePropertyEditCommand());
                return true;
            }
            else
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        /// <summary>
        /// Groups the forms handed to the constructor with the list of right-tab forms built in
        /// MainForm_Shown.
        /// </summary>
        private class SubForms
        {
            public Form mbForm { get; set; }
            public PackageForm packageForm { get; set; }
            public Form unitProjectForm { get; set; }
            public Form centerForm { get; set; }
            public List<Form> Forms { get; set; }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Container for components created in InitializeComponent; Dispose releases it when set.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes components only on an explicit dispose, then lets the base class release the
        /// window.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout: a hidden menu strip, panel1 holding TopTool at the top, and
        /// panel2 filling the rest with MainSplitContainer1. Its left side is LeftSplitContainer
        /// with LeftTab1 above and the unit-project tab below; its right side is
        /// MainSplitContainer2, with the center form in Panel1 and Tab2 in Panel2. Sizes and
        /// splitter distances set here are replaced in MainForm_Shown, and the right tab pages laid
        /// out here are removed there. Shown and FormClosing are wired here as well.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.panel2 = new System.Windows.Forms.Panel();
            this.MainSplitContainer1 = new SyroRex.WinForm.UserControls.SplitContainer();
            this.LeftSplitContainer = new System.Windows.Forms.SplitContainer();
            this.LeftTab1 = new System.Windows.Forms.TabControl();
            this.MbTabPage = new System.Windows.Forms.TabPage();
            this.PackageTabPage = new System.Windows.Forms.TabPage();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.UnitProjectTabPage = new System.Windows.Forms.TabPage();
            this.MainSplitContainer2 = new SyroRex.WinForm.UserControls.SplitContainer();
            this.Tab2 = new System.Windows.Forms.TabControl();
            this.GptTabPage = new System.Windows.Forms.TabPage();
            this.GuiFanTabPage = new System.Windows.Forms.TabPage();
            this.LiTabPage = new System.Windows.Forms.TabPage();
            this.RemarkTabPage = new System.Windows.Forms.TabPage();
            this.GongLuTabPage = new System.Windows.Forms.TabPage();
            this.TopToolExitButton = new System.Windows.Forms.ToolStripButton();
            this.TopToolPrintButton = new System.Windows.Forms.ToolStripButton();
            this.TopToolPrintPreviewButton = new System.Windows.Forms.ToolStripButton();
            this.TopToolCollectButton = new System.Windows.Forms.ToolStripButton();
            this.TopToolBaoYanButton = new System.Windows.Forms.ToolStripButton();
            this.TopToolYuanShiButton = new System.Windows.Forms.ToolStripButton();
            this.TopToolProjectInfoButton = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.TopTool = new System.Windows.Forms.ToolStrip();
            this.ChangeProjectMenu = new System.Windows.Forms.ToolStripButton();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
            this.AppSettingTopMenu = new System.Windows.Forms.ToolStripButton();
            this.SelfMbManageToolButton = new System.Windows.Forms.ToolStripButton();
            this.GotoHeLiiToolButton = new System.Windows.Forms.ToolStripButton();
            this.GotoLzzxButton = new System.Windows.Forms.ToolStripButton();
            this.GotoCloudToolButton = new System.Windows.Forms.ToolStripButton();
            this.GotoChartsButton = new System.Windows.Forms.ToolStripButton();
            this.TopToolUpdateInfo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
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
            this.TopTool_Export = new System.Windows.Forms.ToolStripButton();
            this.TopTool_ExportSummary = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.ElectronicRecordButton = new System.Windows.Forms.ToolStripButton();
            this.BuyTopMenu = new System.Windows.Forms.ToolStripButton();
            this.ServiceTopMenu = new System.Windows.Forms.ToolStripButton();
            this.ChmTopMenu = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnService = new System.Windows.Forms.ToolStripMenuItem();
            this.btnChm = new System.Windows.Forms.ToolStripMenuItem();
            this.btnVideo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.TopMenu = new System.Windows.Forms.MenuStrip();
            this.StartMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.AppSettingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SelectMbMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.SelectUnitProjectMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.TopMenu_Project_AllProjectInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.TopMenu_Project_Print = new System.Windows.Forms.ToolStripMenuItem();
            this.TopMenu_Project_PrintView = new System.Windows.Forms.ToolStripMenuItem();
            this.TopMenuOfFileOfSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.TopMenu_Project_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.TopMenu_File_BuildOriginalRecord = new System.Windows.Forms.ToolStripMenuItem();
            this.TopMenuOfFileOfBuildBYD = new System.Windows.Forms.ToolStripMenuItem();
            this.TopMenuOfFileOfCollectionAll = new System.Windows.Forms.ToolStripMenuItem();
            this.TopMenu_Format = new System.Windows.Forms.ToolStripMenuItem();
            this.TopMenu_Format_CellProperty = new System.Windows.Forms.ToolStripMenuItem();
            this.CellPageSettingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TopMenuOfFormatOfStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.TopMenu_Format_DateSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.TopMenu_Format_Date_Add = new System.Windows.Forms.ToolStripMenuItem();
            this.TopMenu_Format_Date_Clear = new System.Windows.Forms.ToolStripMenuItem();
            this.TopMenuOfFormatOfStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.TopMenu_Format_Checkbox = new System.Windows.Forms.ToolStripMenuItem();
            this.TopMenu_Format_Checkbox_Add = new System.Windows.Forms.ToolStripMenuItem();
            this.TopMenu_Format_Checkbox_Remove = new System.Windows.Forms.ToolStripMenuItem();
            this.TopMenu_Format_SetRemark = new System.Windows.Forms.ToolStripMenuItem();
            this.TopMenuOfHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.TopMenuOfHelpOfChm = new System.Windows.Forms.ToolStripMenuItem();
            this.ServiceMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.TopMenu_Help_CellVar = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.TopMenu_Help_About = new System.Windows.Forms.ToolStripMenuItem();
            this.panel2.SuspendLayout();
            this.MainSplitContainer1.Panel1.SuspendLayout();
            this.MainSplitContainer1.Panel2.SuspendLayout();
            this.MainSplitContainer1.SuspendLayout();
            this.LeftSplitContainer.Panel1.SuspendLayout();
            this.LeftSplitContainer.Panel2.SuspendLayout();
            this.LeftSplitContainer.SuspendLayout();
            this.LeftTab1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.MainSplitContainer2.Panel2.SuspendLayout();
            this.MainSplitContainer2.SuspendLayout();
            this.Tab2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.TopTool.SuspendLayout();
            this.TopMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.MainSplitContainer1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 77);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.panel2.Size = new System.Drawing.Size(1443, 528);
            this.panel2.TabIndex = 3;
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
            this.MainSplitContainer1.Location = new System.Drawing.Point(19, 17);
            this.MainSplitContainer1.Name = "MainSplitContainer1";
            this.MainSplitContainer1.Panel1.BackColor = System.Drawing.Color.White;
            this.MainSplitContainer1.Panel1.Controls.Add(this.LeftSplitContainer);
            this.MainSplitContainer1.Panel2.Controls.Add(this.MainSplitContainer2);
            this.MainSplitContainer1.Panel2MinSize = 0;
            this.MainSplitContainer1.Size = new System.Drawing.Size(1164, 579);
            this.MainSplitContainer1.SplitterDistance = 280;
            this.MainSplitContainer1.SplitterType = SyroRex.WinForm.UserControls.SplitContainerType.Left;
            this.MainSplitContainer1.SplitterWidth = 10;
            this.MainSplitContainer1.TabIndex = 5;
            // 
            // LeftSplitContainer
            // 
            this.LeftSplitContainer.BackColor = System.Drawing.SystemColors.Control;
            this.LeftSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LeftSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.LeftSplitContainer.Name = "LeftSplitContainer";
            this.LeftSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.LeftSplitContainer.Panel1.Controls.Add(this.LeftTab1);
            this.LeftSplitContainer.Panel2.Controls.Add(this.tabControl1);
            this.LeftSplitContainer.Size = new System.Drawing.Size(280, 579);
            this.LeftSplitContainer.SplitterDistance = 379;
            this.LeftSplitContainer.SplitterWidth = 8;
            this.LeftSplitContainer.TabIndex = 1;
            // 
            // LeftTab1
            // 
            this.LeftTab1.Controls.Add(this.MbTabPage);
            this.LeftTab1.Controls.Add(this.PackageTabPage);
            this.LeftTab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LeftTab1.Location = new System.Drawing.Point(0, 0);
            this.LeftTab1.Name = "LeftTab1";
            this.LeftTab1.SelectedIndex = 0;
            this.LeftTab1.Size = new System.Drawing.Size(280, 379);
            this.LeftTab1.TabIndex = 0;
            this.LeftTab1.SelectedIndexChanged += new System.EventHandler(this.LeftTab1_SelectedIndexChanged);
            // 
            // MbTabPage
            // 
            this.MbTabPage.Location = new System.Drawing.Point(4, 22);
            this.MbTabPage.Name = "MbTabPage";
            this.MbTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.MbTabPage.Size = new System.Drawing.Size(272, 353);
            this.MbTabPage.TabIndex = 0;
            this.MbTabPage.Text = "模板模式";
            this.MbTabPage.UseVisualStyleBackColor = true;
            // 
            // PackageTabPage
            // 
            this.PackageTabPage.Location = new System.Drawing.Point(4, 22);
            this.PackageTabPage.Name = "PackageTabPage";
            this.PackageTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.PackageTabPage.Size = new System.Drawing.Size(272, 353);
            this.PackageTabPage.TabIndex = 1;
            this.PackageTabPage.Text = "工序模式";
            this.PackageTabPage.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.UnitProjectTabPage);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(280, 192);
            this.tabControl1.TabIndex = 0;
            // 
            // UnitProjectTabPage
            // 
            this.UnitProjectTabPage.Location = new System.Drawing.Point(4, 22);
            this.UnitProjectTabPage.Name = "UnitProjectTabPage";
            this.UnitProjectTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.UnitProjectTabPage.Size = new System.Drawing.Size(272, 166);
            this.UnitProjectTabPage.TabIndex = 1;
            this.UnitProjectTabPage.Text = "单位(子单位)工程(未打开)";
            this.UnitProjectTabPage.UseVisualStyleBackColor = true;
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
            this.MainSplitContainer2.Location = new System.Drawing.Point(58, 20);
            this.MainSplitContainer2.Name = "MainSplitContainer2";
            this.MainSplitContainer2.Panel1.BackColor = System.Drawing.Color.White;
            this.MainSplitContainer2.Panel1MinSize = 0;
            this.MainSplitContainer2.Panel2.Controls.Add(this.Tab2);
            this.MainSplitContainer2.Size = new System.Drawing.Size(703, 497);
            this.MainSplitContainer2.SplitterDistance = 287;
            this.MainSplitContainer2.SplitterType = SyroRex.WinForm.UserControls.SplitContainerType.Right;
            this.MainSplitContainer2.SplitterWidth = 10;
            this.MainSplitContainer2.TabIndex = 1;
            // 
            // Tab2
            // 
            this.Tab2.Controls.Add(this.GptTabPage);
            this.Tab2.Controls.Add(this.GuiFanTabPage);
            this.Tab2.Controls.Add(this.LiTabPage);
            this.Tab2.Controls.Add(this.RemarkTabPage);
            this.Tab2.Controls.Add(this.GongLuTabPage);
            this.Tab2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Tab2.Location = new System.Drawing.Point(0, 0);
            this.Tab2.Name = "Tab2";
            this.Tab2.SelectedIndex = 0;
            this.Tab2.Size = new System.Drawing.Size(406, 497);
            this.Tab2.TabIndex = 0;
            // 
            // GptTabPage
            // 
            this.GptTabPage.Location = new System.Drawing.Point(4, 22);
            this.GptTabPage.Name = "GptTabPage";
            this.GptTabPage.Size = new System.Drawing.Size(398, 471);
            this.GptTabPage.TabIndex = 4;
            this.GptTabPage.Text = "GPT";
            this.GptTabPage.UseVisualStyleBackColor = true;
            // 
            // GuiFanTabPage
            // 
            this.GuiFanTabPage.Location = new System.Drawing.Point(4, 22);
            this.GuiFanTabPage.Name = "GuiFanTabPage";
            this.GuiFanTabPage.Size = new System.Drawing.Size(398, 471);
            this.GuiFanTabPage.TabIndex = 0;
            this.GuiFanTabPage.Text = "规范";
            this.GuiFanTabPage.UseVisualStyleBackColor = true;
            // 
            // LiTabPage
            // 
            this.LiTabPage.Location = new System.Drawing.Point(4, 22);
            this.LiTabPage.Name = "LiTabPage";
            this.LiTabPage.Size = new System.Drawing.Size(398, 471);
            this.LiTabPage.TabIndex = 2;
            this.LiTabPage.Text = "示例";
            this.LiTabPage.UseVisualStyleBackColor = true;
            // 
            // RemarkTabPage
            // 
            this.RemarkTabPage.Location = new System.Drawing.Point(4, 22);
            this.RemarkTabPage.Name = "RemarkTabPage";
            this.RemarkTabPage.Size = new System.Drawing.Size(398, 471);
            this.RemarkTabPage.TabIndex = 3;
            this.RemarkTabPage.Text = "备注";
            this.RemarkTabPage.UseVisualStyleBackColor = true;
            // 
            // GongLuTabPage
            // 
            this.GongLuTabPage.Location = new System.Drawing.Point(4, 22);
            this.GongLuTabPage.Name = "GongLuTabPage";
            this.GongLuTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.GongLuTabPage.Size = new System.Drawing.Size(398, 471);
            this.GongLuTabPage.TabIndex = 5;
            this.GongLuTabPage.Text = "设计参数";
            this.GongLuTabPage.UseVisualStyleBackColor = true;
            // 
            // TopToolExitButton
            // 
            this.TopToolExitButton.Image = ((System.Drawing.Image)(resources.GetObject("TopToolExitButton.Image")));
            this.TopToolExitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolExitButton.Name = "TopToolExitButton";
            this.TopToolExitButton.Size = new System.Drawing.Size(36, 51);
            this.TopToolExitButton.Text = "退出";
            this.TopToolExitButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.TopToolExitButton.Click += new System.EventHandler(this.TopToolExitButton_Click);
            // 
            // TopToolPrintButton
            // 
            this.TopToolPrintButton.Image = ((System.Drawing.Image)(resources.GetObject("TopToolPrintButton.Image")));
            this.TopToolPrintButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolPrintButton.Name = "TopToolPrintButton";
            this.TopToolPrintButton.Size = new System.Drawing.Size(60, 44);
            this.TopToolPrintButton.Text = "打印表格";
            this.TopToolPrintButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.TopToolPrintButton.Click += new System.EventHandler(this.TopToolPrintButton_Click);
            // 
            // TopToolPrintPreviewButton
            // 
            this.TopToolPrintPreviewButton.Image = ((System.Drawing.Image)(resources.GetObject("TopToolPrintPreviewButton.Image")));
            this.TopToolPrintPreviewButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolPrintPreviewButton.Name = "TopToolPrintPreviewButton";
            this.TopToolPrintPreviewButton.Size = new System.Drawing.Size(60, 44);
            this.TopToolPrintPreviewButton.Text = "打印预览";
            this.TopToolPrintPreviewButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.TopToolPrintPreviewButton.Click += new System.EventHandler(this.TopToolPrintPreviewButton_Click);
            // 
            // TopToolCollectButton
            // 
            this.TopToolCollectButton.Image = ((System.Drawing.Image)(resources.GetObject("TopToolCollectButton.Image")));
            this.TopToolCollectButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolCollectButton.Name = "TopToolCollectButton";
            this.TopToolCollectButton.Size = new System.Drawing.Size(36, 44);
            this.TopToolCollectButton.Text = "汇总";
            this.TopToolCollectButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.TopToolCollectButton.Click += new System.EventHandler(this.TopToolCollectButton_Click);
            // 
            // TopToolBaoYanButton
            // 
            this.TopToolBaoYanButton.Image = ((System.Drawing.Image)(resources.GetObject("TopToolBaoYanButton.Image")));
            this.TopToolBaoYanButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolBaoYanButton.Name = "TopToolBaoYanButton";
            this.TopToolBaoYanButton.Size = new System.Drawing.Size(48, 44);
            this.TopToolBaoYanButton.Text = "报验单";
            this.TopToolBaoYanButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.TopToolBaoYanButton.Click += new System.EventHandler(this.TopToolBaoYanButton_Click);
            // 
            // TopToolYuanShiButton
            // 
            this.TopToolYuanShiButton.Image = ((System.Drawing.Image)(resources.GetObject("TopToolYuanShiButton.Image")));
            this.TopToolYuanShiButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolYuanShiButton.Name = "TopToolYuanShiButton";
            this.TopToolYuanShiButton.Size = new System.Drawing.Size(60, 44);
            this.TopToolYuanShiButton.Text = "原始记录";
            this.TopToolYuanShiButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.TopToolYuanShiButton.Click += new System.EventHandler(this.TopToolYuanShiButton_Click);
            // 
            // TopToolProjectInfoButton
            // 
            this.TopToolProjectInfoButton.Image = ((System.Drawing.Image)(resources.GetObject("TopToolProjectInfoButton.Image")));
            this.TopToolProjectInfoButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolProjectInfoButton.Name = "TopToolProjectInfoButton";
            this.TopToolProjectInfoButton.Size = new System.Drawing.Size(60, 44);
            this.TopToolProjectInfoButton.Text = "工程概况";
            this.TopToolProjectInfoButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.TopToolProjectInfoButton.Click += new System.EventHandler(this.TopToolProjectInfoButton_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.TopTool);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1443, 52);
            this.panel1.TabIndex = 2;
            // 
            // TopTool
            // 
            this.TopTool.AutoSize = false;
            this.TopTool.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TopTool.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.TopTool.ImageScalingSize = new System.Drawing.Size(30, 30);
            this.TopTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TopToolProjectInfoButton,
            this.ChangeProjectMenu,
            this.toolStripSplitButton1,
            this.AppSettingTopMenu,
            this.SelfMbManageToolButton,
            this.GotoHeLiiToolButton,
            this.GotoLzzxButton,
            this.GotoCloudToolButton,
            this.GotoChartsButton,
            this.TopToolUpdateInfo,
            this.toolStripSeparator1,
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
            this.TopTool_Export,
            this.TopTool_ExportSummary,
            this.toolStripSeparator6,
            this.ElectronicRecordButton,
            this.BuyTopMenu,
            this.ServiceTopMenu,
            this.ChmTopMenu,
            this.TopToolExitButton,
            this.toolStripButton1});
            this.TopTool.Location = new System.Drawing.Point(0, 0);
            this.TopTool.Name = "TopTool";
            this.TopTool.Padding = new System.Windows.Forms.Padding(5, 5, 5, 0);
            this.TopTool.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.TopTool.Size = new System.Drawing.Size(1443, 52);
            this.TopTool.TabIndex = 21;
            this.TopTool.Text = "保存";
            // 
            // ChangeProjectMenu
            // 
            this.ChangeProjectMenu.Image = ((System.Drawing.Image)(resources.GetObject("ChangeProjectMenu.Image")));
            this.ChangeProjectMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ChangeProjectMenu.Name = "ChangeProjectMenu";
            this.ChangeProjectMenu.Size = new System.Drawing.Size(60, 44);
            this.ChangeProjectMenu.Text = "切换项目";
            this.ChangeProjectMenu.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ChangeProjectMenu.Click += new System.EventHandler(this.ChangeProjectMenu_Click);
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButton1.Image")));
            this.toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Size = new System.Drawing.Size(46, 44);
            this.toolStripSplitButton1.Text = "toolStripSplitButton1";
            // 
            // AppSettingTopMenu
            // 
            this.AppSettingTopMenu.Image = ((System.Drawing.Image)(resources.GetObject("AppSettingTopMenu.Image")));
            this.AppSettingTopMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AppSettingTopMenu.Name = "AppSettingTopMenu";
            this.AppSettingTopMenu.Size = new System.Drawing.Size(60, 44);
            this.AppSettingTopMenu.Text = "软件设置";
            this.AppSettingTopMenu.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.AppSettingTopMenu.Click += new System.EventHandler(this.AppSettingTopMenu_Click);
            // 
            // SelfMbManageToolButton
            // 
            this.SelfMbManageToolButton.Image = ((System.Drawing.Image)(resources.GetObject("SelfMbManageToolButton.Image")));
            this.SelfMbManageToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SelfMbManageToolButton.Name = "SelfMbManageToolButton";
            this.SelfMbManageToolButton.Size = new System.Drawing.Size(60, 44);
            this.SelfMbManageToolButton.Text = "自建模板";
            this.SelfMbManageToolButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.SelfMbManageToolButton.ToolTipText = "自建模板";
            this.SelfMbManageToolButton.Click += new System.EventHandler(this.SelfMbManageToolButton_Click);
            // 
            // GotoHeLiiToolButton
            // 
            this.GotoHeLiiToolButton.Image = global::NYCCPApp.Properties.Resources.heli;
            this.GotoHeLiiToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GotoHeLiiToolButton.Name = "GotoHeLiiToolButton";
            this.GotoHeLiiToolButton.Size = new System.Drawing.Size(60, 44);
            this.GotoHeLiiToolButton.Text = "送检精灵";
            this.GotoHeLiiToolButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.GotoHeLiiToolButton.Click += new System.EventHandler(this.GotoHeLiToolButton_Click);
            // 
            // GotoLzzxButton
            // 
            this.GotoLzzxButton.Image = ((System.Drawing.Image)(resources.GetObject("GotoLzzxButton.Image")));
            this.GotoLzzxButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GotoLzzxButton.Name = "GotoLzzxButton";
            this.GotoLzzxButton.Size = new System.Drawing.Size(60, 44);
            this.GotoLzzxButton.Text = "流转中心";
            this.GotoLzzxButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.GotoLzzxButton.Click += new System.EventHandler(this.GotoLzzxButton_Click);
            // 
            // GotoCloudToolButton
            // 
            this.GotoCloudToolButton.Image = ((System.Drawing.Image)(resources.GetObject("GotoCloudToolButton.Image")));
            this.GotoCloudToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GotoCloudToolButton.Name = "GotoCloudToolButton";
            this.GotoCloudToolButton.Size = new System.Drawing.Size(60, 44);
            this.GotoCloudToolButton.Text = "云上资料";
            this.GotoCloudToolButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.GotoCloudToolButton.Click += new System.EventHandler(this.GotoCloudToolButton_Click);
            // 
            // GotoChartsButton
            // 
            this.GotoChartsButton.Image = ((System.Drawing.Image)(resources.GetObject("GotoChartsButton.Image")));
            this.GotoChartsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GotoChartsButton.Name = "GotoChartsButton";
            this.GotoChartsButton.Size = new System.Drawing.Size(60, 44);
            this.GotoChartsButton.Text = "项目图谱";
            this.GotoChartsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.GotoChartsButton.Click += new System.EventHandler(this.GotoChartsButton_Click);
            // 
            // TopToolUpdateInfo
            // 
            this.TopToolUpdateInfo.Image = ((System.Drawing.Image)(resources.GetObject("TopToolUpdateInfo.Image")));
            this.TopToolUpdateInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolUpdateInfo.Name = "TopToolUpdateInfo";
            this.TopToolUpdateInfo.Size = new System.Drawing.Size(60, 44);
            this.TopToolUpdateInfo.Text = "刷新数据";
            this.TopToolUpdateInfo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.TopToolUpdateInfo.Click += new System.EventHandler(this.TopToolUpdateInfo_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 47);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 47);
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
            this.CellSettingToolButton.Size = new System.Drawing.Size(60, 44);
            this.CellSettingToolButton.Text = "参数设置";
            this.CellSettingToolButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // JianCellSettingToolButton
            // 
            this.JianCellSettingToolButton.Name = "JianCellSettingToolButton";
            this.JianCellSettingToolButton.Size = new System.Drawing.Size(196, 22);
            this.JianCellSettingToolButton.Text = "检验批设置";
            this.JianCellSettingToolButton.Click += new System.EventHandler(this.JianCellSettingToolButton_Click);
            // 
            // JianTFCellSettingToolButton
            // 
            this.JianTFCellSettingToolButton.Name = "JianTFCellSettingToolButton";
            this.JianTFCellSettingToolButton.Size = new System.Drawing.Size(196, 22);
            this.JianTFCellSettingToolButton.Text = "通风与空调检验批设置";
            this.JianTFCellSettingToolButton.Click += new System.EventHandler(this.JianTFCellSettingToolButton_Click);
            // 
            // GongLuBaoGaoDangCellSettingToolButton
            // 
            this.GongLuBaoGaoDangCellSettingToolButton.Name = "GongLuBaoGaoDangCellSettingToolButton";
            this.GongLuBaoGaoDangCellSettingToolButton.Size = new System.Drawing.Size(196, 22);
            this.GongLuBaoGaoDangCellSettingToolButton.Text = "公路报告单设置";
            this.GongLuBaoGaoDangCellSettingToolButton.Click += new System.EventHandler(this.GongLuBaoGaoDangCellSettingToolButton_Click);
            // 
            // GongLuPingDingBiaoCellSettingToolButton
            // 
            this.GongLuPingDingBiaoCellSettingToolButton.Name = "GongLuPingDingBiaoCellSettingToolButton";
            this.GongLuPingDingBiaoCellSettingToolButton.Size = new System.Drawing.Size(196, 22);
            this.GongLuPingDingBiaoCellSettingToolButton.Text = "公路评定表设置";
            this.GongLuPingDingBiaoCellSettingToolButton.Click += new System.EventHandler(this.GongLuPingDingBiaoCellSettingToolButton_Click);
            // 
            // RandomSettingMenuItem
            // 
            this.RandomSettingMenuItem.Name = "RandomSettingMenuItem";
            this.RandomSettingMenuItem.Size = new System.Drawing.Size(196, 22);
            this.RandomSettingMenuItem.Text = "示例数设置";
            this.RandomSettingMenuItem.Click += new System.EventHandler(this.RandomSettingMenuItem_Click);
            // 
            // RandomSetting2MenuItem
            // 
            this.RandomSetting2MenuItem.Name = "RandomSetting2MenuItem";
            this.RandomSetting2MenuItem.Size = new System.Drawing.Size(196, 22);
            this.RandomSetting2MenuItem.Text = "多组示例数设置";
            this.RandomSetting2MenuItem.Click += new System.EventHandler(this.RandomSetting2MenuItem_Click);
            // 
            // PZHGLSettingsMenuItem
            // 
            this.PZHGLSettingsMenuItem.Name = "PZHGLSettingsMenuItem";
            this.PZHGLSettingsMenuItem.Size = new System.Drawing.Size(196, 22);
            this.PZHGLSettingsMenuItem.Text = "平均合格率设置";
            this.PZHGLSettingsMenuItem.Click += new System.EventHandler(this.PZHGLSettingsMenuItem_Click);
            // 
            // HiddenEngineeringSettingsMenuItem
            // 
            this.HiddenEngineeringSettingsMenuItem.Name = "HiddenEngineeringSettingsMenuItem";
            this.HiddenEngineeringSettingsMenuItem.Size = new System.Drawing.Size(196, 22);
            this.HiddenEngineeringSettingsMenuItem.Text = "隐蔽工程设置";
            this.HiddenEngineeringSettingsMenuItem.Click += new System.EventHandler(this.HiddenEngineeringSettingsMenuItem_Click);
            // 
            // CellVarManagerMenuItem
            // 
            this.CellVarManagerMenuItem.Name = "CellVarManagerMenuItem";
            this.CellVarManagerMenuItem.Size = new System.Drawing.Size(196, 22);
            this.CellVarManagerMenuItem.Text = "Cell变量查看";
            this.CellVarManagerMenuItem.Click += new System.EventHandler(this.CellVarManagerMenuItem_Click);
            // 
            // TopMenuOfSystemOfDefaultProjectInfo
            // 
            this.TopMenuOfSystemOfDefaultProjectInfo.Name = "TopMenuOfSystemOfDefaultProjectInfo";
            this.TopMenuOfSystemOfDefaultProjectInfo.Size = new System.Drawing.Size(196, 22);
            this.TopMenuOfSystemOfDefaultProjectInfo.Text = "工程信息";
            this.TopMenuOfSystemOfDefaultProjectInfo.Click += new System.EventHandler(this.TopMenuOfSystemOfDefaultProjectInfo_Click);
            // 
            // TopToolRandomButton
            // 
            this.TopToolRandomButton.Image = ((System.Drawing.Image)(resources.GetObject("TopToolRandomButton.Image")));
            this.TopToolRandomButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolRandomButton.Name = "TopToolRandomButton";
            this.TopToolRandomButton.Size = new System.Drawing.Size(48, 44);
            this.TopToolRandomButton.Text = "示例数";
            this.TopToolRandomButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.TopToolRandomButton.Click += new System.EventHandler(this.TopToolRandomButton_Click);
            // 
            // TopToolTestButton
            // 
            this.TopToolTestButton.Image = ((System.Drawing.Image)(resources.GetObject("TopToolTestButton.Image")));
            this.TopToolTestButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolTestButton.Name = "TopToolTestButton";
            this.TopToolTestButton.Size = new System.Drawing.Size(36, 44);
            this.TopToolTestButton.Text = "评定";
            this.TopToolTestButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.TopToolTestButton.Click += new System.EventHandler(this.TopToolTestButton_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 47);
            // 
            // CutImageToolButton
            // 
            this.CutImageToolButton.Image = ((System.Drawing.Image)(resources.GetObject("CutImageToolButton.Image")));
            this.CutImageToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CutImageToolButton.Name = "CutImageToolButton";
            this.CutImageToolButton.Size = new System.Drawing.Size(36, 44);
            this.CutImageToolButton.Text = "截图";
            this.CutImageToolButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.CutImageToolButton.Click += new System.EventHandler(this.CutImageToolButton_Click);
            // 
            // InsertCharToolButton
            // 
            this.InsertCharToolButton.Image = ((System.Drawing.Image)(resources.GetObject("InsertCharToolButton.Image")));
            this.InsertCharToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.InsertCharToolButton.Name = "InsertCharToolButton";
            this.InsertCharToolButton.Size = new System.Drawing.Size(36, 44);
            this.InsertCharToolButton.Text = "字符";
            this.InsertCharToolButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.InsertCharToolButton.Click += new System.EventHandler(this.InsertCharToolButton_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 47);
            // 
            // TopTool_Export
            // 
            this.TopTool_Export.Image = ((System.Drawing.Image)(resources.GetObject("TopTool_Export.Image")));
            this.TopTool_Export.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopTool_Export.Name = "TopTool_Export";
            this.TopTool_Export.Size = new System.Drawing.Size(60, 44);
            this.TopTool_Export.Text = "导出组卷";
            this.TopTool_Export.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.TopTool_Export.Click += new System.EventHandler(this.TopTool_Export_Click);
            // 
            // TopTool_ExportSummary
            // 
            this.TopTool_ExportSummary.Image = ((System.Drawing.Image)(resources.GetObject("TopTool_ExportSummary.Image")));
            this.TopTool_ExportSummary.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopTool_ExportSummary.Name = "TopTool_ExportSummary";
            this.TopTool_ExportSummary.Size = new System.Drawing.Size(60, 44);
            this.TopTool_ExportSummary.Text = "表格台账";
            this.TopTool_ExportSummary.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.TopTool_ExportSummary.Click += new System.EventHandler(this.TopTool_ExportSummary_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 47);
            // 
            // ElectronicRecordButton
            // 
            this.ElectronicRecordButton.Image = ((System.Drawing.Image)(resources.GetObject("ElectronicRecordButton.Image")));
            this.ElectronicRecordButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ElectronicRecordButton.Name = "ElectronicRecordButton";
            this.ElectronicRecordButton.Size = new System.Drawing.Size(60, 44);
            this.ElectronicRecordButton.Text = "电子档案";
            this.ElectronicRecordButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ElectronicRecordButton.Click += new System.EventHandler(this.ElectronicRecordButton_Click);
            // 
            // BuyTopMenu
            // 
            this.BuyTopMenu.Image = ((System.Drawing.Image)(resources.GetObject("BuyTopMenu.Image")));
            this.BuyTopMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BuyTopMenu.Name = "BuyTopMenu";
            this.BuyTopMenu.Size = new System.Drawing.Size(65, 44);
            this.BuyTopMenu.Text = "购买/续费";
            this.BuyTopMenu.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BuyTopMenu.Click += new System.EventHandler(this.BuyTopMenu_Click);
            // 
            // ServiceTopMenu
            // 
            this.ServiceTopMenu.Image = ((System.Drawing.Image)(resources.GetObject("ServiceTopMenu.Image")));
            this.ServiceTopMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ServiceTopMenu.Name = "ServiceTopMenu";
            this.ServiceTopMenu.Size = new System.Drawing.Size(36, 51);
            this.ServiceTopMenu.Text = "客服";
            this.ServiceTopMenu.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ServiceTopMenu.Click += new System.EventHandler(this.ServiceTopMenu_Click);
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
            this.ChmTopMenu.Size = new System.Drawing.Size(74, 51);
            this.ChmTopMenu.Text = "客服/教程";
            this.ChmTopMenu.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // btnService
            // 
            this.btnService.Name = "btnService";
            this.btnService.Size = new System.Drawing.Size(124, 22);
            this.btnService.Text = "那云客服";
            this.btnService.Click += new System.EventHandler(this.ServiceTopMenu_Click);
            // 
            // btnChm
            // 
            this.btnChm.Name = "btnChm";
            this.btnChm.Size = new System.Drawing.Size(124, 22);
            this.btnChm.Text = "文档教学";
            this.btnChm.Click += new System.EventHandler(this.BtnChm_Click);
            // 
            // btnVideo
            // 
            this.btnVideo.Name = "btnVideo";
            this.btnVideo.Size = new System.Drawing.Size(124, 22);
            this.btnVideo.Text = "视频教学";
            this.btnVideo.Click += new System.EventHandler(this.BtnVideo_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(40, 21);
            this.toolStripButton1.Text = "TEST";
            this.toolStripButton1.Visible = false;
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // TopMenu
            // 
            this.TopMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.TopMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StartMenu,
            this.TopMenu_Format,
            this.TopMenuOfHelp});
            this.TopMenu.Location = new System.Drawing.Point(0, 0);
            this.TopMenu.Name = "TopMenu";
            this.TopMenu.Padding = new System.Windows.Forms.Padding(4, 2, 0, 2);
            this.TopMenu.Size = new System.Drawing.Size(1443, 25);
            this.TopMenu.TabIndex = 4;
            this.TopMenu.Text = "menuStrip1";
            this.TopMenu.Visible = false;
            // 
            // StartMenu
            // 
            this.StartMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AppSettingMenuItem,
            this.SelectMbMenu,
            this.toolStripSeparator2,
            this.SelectUnitProjectMenu,
            this.TopMenu_Project_AllProjectInfo,
            this.toolStripSeparator4,
            this.TopMenu_Project_Print,
            this.TopMenu_Project_PrintView,
            this.TopMenuOfFileOfSeparator3,
            this.TopMenu_Project_Exit,
            this.TopMenu_File_BuildOriginalRecord,
            this.TopMenuOfFileOfBuildBYD,
            this.TopMenuOfFileOfCollectionAll});
            this.StartMenu.Name = "StartMenu";
            this.StartMenu.Size = new System.Drawing.Size(59, 21);
            this.StartMenu.Text = "系统(&S)";
            // 
            // AppSettingMenuItem
            // 
            this.AppSettingMenuItem.Name = "AppSettingMenuItem";
            this.AppSettingMenuItem.Size = new System.Drawing.Size(205, 22);
            this.AppSettingMenuItem.Text = "软件设置";
            this.AppSettingMenuItem.Click += new System.EventHandler(this.AppSettingMenuItem_Click);
            // 
            // SelectMbMenu
            // 
            this.SelectMbMenu.Name = "SelectMbMenu";
            this.SelectMbMenu.Size = new System.Drawing.Size(205, 22);
            this.SelectMbMenu.Text = "选择模板";
            this.SelectMbMenu.Click += new System.EventHandler(this.SelectMbMenu_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(202, 6);
            // 
            // SelectUnitProjectMenu
            // 
            this.SelectUnitProjectMenu.Name = "SelectUnitProjectMenu";
            this.SelectUnitProjectMenu.Size = new System.Drawing.Size(205, 22);
            this.SelectUnitProjectMenu.Text = "选择单位工程";
            this.SelectUnitProjectMenu.Click += new System.EventHandler(this.SelectUnitProjectMenu_Click);
            // 
            // TopMenu_Project_AllProjectInfo
            // 
            this.TopMenu_Project_AllProjectInfo.Name = "TopMenu_Project_AllProjectInfo";
            this.TopMenu_Project_AllProjectInfo.Size = new System.Drawing.Size(205, 22);
            this.TopMenu_Project_AllProjectInfo.Text = "工程概况";
            this.TopMenu_Project_AllProjectInfo.Click += new System.EventHandler(this.TopMenu_Project_AllProjectInfo_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(202, 6);
            // 
            // TopMenu_Project_Print
            // 
            this.TopMenu_Project_Print.Name = "TopMenu_Project_Print";
            this.TopMenu_Project_Print.Size = new System.Drawing.Size(205, 22);
            this.TopMenu_Project_Print.Text = "打印";
            this.TopMenu_Project_Print.Click += new System.EventHandler(this.TopMenu_Project_Print_Click);
            // 
            // TopMenu_Project_PrintView
            // 
            this.TopMenu_Project_PrintView.Name = "TopMenu_Project_PrintView";
            this.TopMenu_Project_PrintView.Size = new System.Drawing.Size(205, 22);
            this.TopMenu_Project_PrintView.Text = "打印预览";
            this.TopMenu_Project_PrintView.Click += new System.EventHandler(this.TopMenu_Project_PrintView_Click);
            // 
            // TopMenuOfFileOfSeparator3
            // 
            this.TopMenuOfFileOfSeparator3.Name = "TopMenuOfFileOfSeparator3";
            this.TopMenuOfFileOfSeparator3.Size = new System.Drawing.Size(202, 6);
            // 
            // TopMenu_Project_Exit
            // 
            this.TopMenu_Project_Exit.Name = "TopMenu_Project_Exit";
            this.TopMenu_Project_Exit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q)));
            this.TopMenu_Project_Exit.Size = new System.Drawing.Size(205, 22);
            this.TopMenu_Project_Exit.Text = "退出";
            this.TopMenu_Project_Exit.Click += new System.EventHandler(this.TopMenu_Project_Exit_Click);
            // 
            // TopMenu_File_BuildOriginalRecord
            // 
            this.TopMenu_File_BuildOriginalRecord.Enabled = false;
            this.TopMenu_File_BuildOriginalRecord.Name = "TopMenu_File_BuildOriginalRecord";
            this.TopMenu_File_BuildOriginalRecord.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.TopMenu_File_BuildOriginalRecord.Size = new System.Drawing.Size(205, 22);
            this.TopMenu_File_BuildOriginalRecord.Text = "生成原始记录快捷键";
            this.TopMenu_File_BuildOriginalRecord.Visible = false;
            this.TopMenu_File_BuildOriginalRecord.Click += new System.EventHandler(this.TopMenu_File_BuildOriginalRecord_Click);
            // 
            // TopMenuOfFileOfBuildBYD
            // 
            this.TopMenuOfFileOfBuildBYD.Enabled = false;
            this.TopMenuOfFileOfBuildBYD.Name = "TopMenuOfFileOfBuildBYD";
            this.TopMenuOfFileOfBuildBYD.ShortcutKeys = System.Windows.Forms.Keys.F7;
            this.TopMenuOfFileOfBuildBYD.Size = new System.Drawing.Size(205, 22);
            this.TopMenuOfFileOfBuildBYD.Text = "生成报验单快捷键";
            this.TopMenuOfFileOfBuildBYD.Visible = false;
            this.TopMenuOfFileOfBuildBYD.Click += new System.EventHandler(this.TopMenuOfFileOfBuildBYD_Click);
            // 
            // TopMenuOfFileOfCollectionAll
            // 
            this.TopMenuOfFileOfCollectionAll.Enabled = false;
            this.TopMenuOfFileOfCollectionAll.Name = "TopMenuOfFileOfCollectionAll";
            this.TopMenuOfFileOfCollectionAll.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.TopMenuOfFileOfCollectionAll.Size = new System.Drawing.Size(205, 22);
            this.TopMenuOfFileOfCollectionAll.Text = "汇总快捷键";
            this.TopMenuOfFileOfCollectionAll.Visible = false;
            this.TopMenuOfFileOfCollectionAll.Click += new System.EventHandler(this.TopMenuOfFileOfCollectionAll_Click);
            // 
            // TopMenu_Format
            // 
            this.TopMenu_Format.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TopMenu_Format_CellProperty,
            this.CellPageSettingMenuItem,
            this.TopMenuOfFormatOfStripSeparator1,
            this.TopMenu_Format_DateSetting,
            this.TopMenuOfFormatOfStripSeparator2,
            this.TopMenu_Format_Checkbox,
            this.TopMenu_Format_SetRemark});
            this.TopMenu_Format.Name = "TopMenu_Format";
            this.TopMenu_Format.Size = new System.Drawing.Size(60, 21);
            this.TopMenu_Format.Text = "格式(&C)";
            // 
            // TopMenu_Format_CellProperty
            // 
            this.TopMenu_Format_CellProperty.Name = "TopMenu_Format_CellProperty";
            this.TopMenu_Format_CellProperty.Size = new System.Drawing.Size(148, 22);
            this.TopMenu_Format_CellProperty.Text = "单元格式属性";
            // 
            // CellPageSettingMenuItem
            // 
            this.CellPageSettingMenuItem.Name = "CellPageSettingMenuItem";
            this.CellPageSettingMenuItem.Size = new System.Drawing.Size(148, 22);
            this.CellPageSettingMenuItem.Text = "页面设置";
            this.CellPageSettingMenuItem.Click += new System.EventHandler(this.CellPageSettingMenuItem_Click);
            // 
            // TopMenuOfFormatOfStripSeparator1
            // 
            this.TopMenuOfFormatOfStripSeparator1.Name = "TopMenuOfFormatOfStripSeparator1";
            this.TopMenuOfFormatOfStripSeparator1.Size = new System.Drawing.Size(145, 6);
            // 
            // TopMenu_Format_DateSetting
            // 
            this.TopMenu_Format_DateSetting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TopMenu_Format_Date_Add,
            this.TopMenu_Format_Date_Clear});
            this.TopMenu_Format_DateSetting.Name = "TopMenu_Format_DateSetting";
            this.TopMenu_Format_DateSetting.Size = new System.Drawing.Size(148, 22);
            this.TopMenu_Format_DateSetting.Text = "日期格式设置";
            // 
            // TopMenu_Format_Date_Add
            // 
            this.TopMenu_Format_Date_Add.Name = "TopMenu_Format_Date_Add";
            this.TopMenu_Format_Date_Add.Size = new System.Drawing.Size(148, 22);
            this.TopMenu_Format_Date_Add.Text = "设置日期格式";
            // 
            // TopMenu_Format_Date_Clear
            // 
            this.TopMenu_Format_Date_Clear.Name = "TopMenu_Format_Date_Clear";
            this.TopMenu_Format_Date_Clear.Size = new System.Drawing.Size(148, 22);
            this.TopMenu_Format_Date_Clear.Text = "取消日期格式";
            // 
            // TopMenuOfFormatOfStripSeparator2
            // 
            this.TopMenuOfFormatOfStripSeparator2.Name = "TopMenuOfFormatOfStripSeparator2";
            this.TopMenuOfFormatOfStripSeparator2.Size = new System.Drawing.Size(145, 6);
            // 
            // TopMenu_Format_Checkbox
            // 
            this.TopMenu_Format_Checkbox.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TopMenu_Format_Checkbox_Add,
            this.TopMenu_Format_Checkbox_Remove});
            this.TopMenu_Format_Checkbox.Name = "TopMenu_Format_Checkbox";
            this.TopMenu_Format_Checkbox.Size = new System.Drawing.Size(148, 22);
            this.TopMenu_Format_Checkbox.Text = "多选框设置";
            // 
            // TopMenu_Format_Checkbox_Add
            // 
            this.TopMenu_Format_Checkbox_Add.Name = "TopMenu_Format_Checkbox_Add";
            this.TopMenu_Format_Checkbox_Add.Size = new System.Drawing.Size(136, 22);
            this.TopMenu_Format_Checkbox_Add.Text = "设置多选框";
            // 
            // TopMenu_Format_Checkbox_Remove
            // 
            this.TopMenu_Format_Checkbox_Remove.Name = "TopMenu_Format_Checkbox_Remove";
            this.TopMenu_Format_Checkbox_Remove.Size = new System.Drawing.Size(136, 22);
            this.TopMenu_Format_Checkbox_Remove.Text = "取消多选框";
            // 
            // TopMenu_Format_SetRemark
            // 
            this.TopMenu_Format_SetRemark.Name = "TopMenu_Format_SetRemark";
            this.TopMenu_Format_SetRemark.Size = new System.Drawing.Size(148, 22);
            this.TopMenu_Format_SetRemark.Text = "编辑注释...";
            // 
            // TopMenuOfHelp
            // 
            this.TopMenuOfHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TopMenuOfHelpOfChm,
            this.ServiceMenu,
            this.toolStripSeparator3,
            this.TopMenu_Help_CellVar,
            this.toolStripSeparator5,
            this.TopMenu_Help_About});
            this.TopMenuOfHelp.Name = "TopMenuOfHelp";
            this.TopMenuOfHelp.Size = new System.Drawing.Size(61, 21);
            this.TopMenuOfHelp.Text = "帮助(&H)";
            // 
            // TopMenuOfHelpOfChm
            // 
            this.TopMenuOfHelpOfChm.Name = "TopMenuOfHelpOfChm";
            this.TopMenuOfHelpOfChm.Size = new System.Drawing.Size(139, 22);
            this.TopMenuOfHelpOfChm.Text = "帮助文档";
            // 
            // ServiceMenu
            // 
            this.ServiceMenu.Name = "ServiceMenu";
            this.ServiceMenu.Size = new System.Drawing.Size(139, 22);
            this.ServiceMenu.Text = "在线客服";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(136, 6);
            // 
            // TopMenu_Help_CellVar
            // 
            this.TopMenu_Help_CellVar.Name = "TopMenu_Help_CellVar";
            this.TopMenu_Help_CellVar.Size = new System.Drawing.Size(139, 22);
            this.TopMenu_Help_CellVar.Text = "CELL查看器";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(136, 6);
            // 
            // TopMenu_Help_About
            // 
            this.TopMenu_Help_About.Name = "TopMenu_Help_About";
            this.TopMenu_Help_About.Size = new System.Drawing.Size(139, 22);
            this.TopMenu_Help_About.Text = "关于";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1443, 605);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.TopMenu);
            this.MinimumSize = new System.Drawing.Size(99, 98);
            this.Name = "MainForm";
            this.Text = "云上资料编制软件";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.panel2.ResumeLayout(false);
            this.MainSplitContainer1.Panel1.ResumeLayout(false);
            this.MainSplitContainer1.Panel2.ResumeLayout(false);
            this.MainSplitContainer1.ResumeLayout(false);
            this.LeftSplitContainer.Panel1.ResumeLayout(false);
            this.LeftSplitContainer.Panel2.ResumeLayout(false);
            this.LeftSplitContainer.ResumeLayout(false);
            this.LeftTab1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.MainSplitContainer2.Panel2.ResumeLayout(false);
            this.MainSplitContainer2.ResumeLayout(false);
            this.Tab2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.TopTool.ResumeLayout(false);
            this.TopTool.PerformLayout();
            this.TopMenu.ResumeLayout(false);
            this.TopMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Fixed on its left panel, so the left pane keeps its width when the window is resized.
        /// </summary>
        private SyroRex.WinForm.UserControls.SplitContainer MainSplitContainer1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolStripButton TopToolExitButton;
        private System.Windows.Forms.ToolStripButton TopToolPrintButton;
        private System.Windows.Forms.ToolStripButton TopToolPrintPreviewButton;
        private System.Windows.Forms.ToolStripButton TopToolCollectButton;
        private System.Windows.Forms.ToolStripButton TopToolBaoYanButton;
        private System.Windows.Forms.ToolStripButton TopToolYuanShiButton;
        private System.Windows.Forms.ToolStripButton TopToolProjectInfoButton;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Holds the fixed buttons, and MainForm_Shown adds the configured tool menus to it; the
        /// pending-count handler searches its items by name.
        /// </summary>
        private System.Windows.Forms.ToolStrip TopTool;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.SplitContainer LeftSplitContainer;
        private System.Windows.Forms.MenuStrip TopMenu;
        private System.Windows.Forms.ToolStripMenuItem StartMenu;
        private System.Windows.Forms.ToolStripMenuItem SelectMbMenu;
        private System.Windows.Forms.ToolStripMenuItem TopMenu_Project_AllProjectInfo;
        private System.Windows.Forms.ToolStripMenuItem SelectUnitProjectMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem TopMenu_Project_Print;
        private System.Windows.Forms.ToolStripMenuItem TopMenu_Project_PrintView;
        private System.Windows.Forms.ToolStripSeparator TopMenuOfFileOfSeparator3;
        private System.Windows.Forms.ToolStripMenuItem TopMenu_Project_Exit;
        private System.Windows.Forms.ToolStripMenuItem TopMenu_File_BuildOriginalRecord;
        private System.Windows.Forms.ToolStripMenuItem TopMenuOfFileOfBuildBYD;
        private System.Windows.Forms.ToolStripMenuItem TopMenuOfFileOfCollectionAll;
        private System.Windows.Forms.ToolStripMenuItem TopMenu_Format;
        private System.Windows.Forms.ToolStripMenuItem TopMenu_Format_CellProperty;
        private System.Windows.Forms.ToolStripMenuItem CellPageSettingMenuItem;
        private System.Windows.Forms.ToolStripSeparator TopMenuOfFormatOfStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem TopMenu_Format_DateSetting;
        private System.Windows.Forms.ToolStripMenuItem TopMenu_Format_Date_Add;
        private System.Windows.Forms.ToolStripMenuItem TopMenu_Format_Date_Clear;
        private System.Windows.Forms.ToolStripSeparator TopMenuOfFormatOfStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem TopMenu_Format_Checkbox;
        private System.Windows.Forms.ToolStripMenuItem TopMenu_Format_Checkbox_Add;
        private System.Windows.Forms.ToolStripMenuItem TopMenu_Format_Checkbox_Remove;
        private System.Windows.Forms.ToolStripMenuItem TopMenu_Format_SetRemark;
        private System.Windows.Forms.ToolStripMenuItem TopMenuOfHelp;
        private System.Windows.Forms.ToolStripMenuItem TopMenuOfHelpOfChm;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem TopMenu_Help_CellVar;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem TopMenu_Help_About;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem AppSettingMenuItem;
        private System.Windows.Forms.ToolStripButton AppSettingTopMenu;
        private System.Windows.Forms.ToolStripMenuItem ServiceMenu;
        private System.Windows.Forms.ToolStripButton ServiceTopMenu;
        private System.Windows.Forms.ToolStripButton TopToolRandomButton;
        private System.Windows.Forms.ToolStripButton TopToolTestButton;
        /// <summary>
        /// Its two pages map to the two view modes; the template page is removed when that mode is
        /// hidden.
        /// </summary>
        private System.Windows.Forms.TabControl LeftTab1;
        private System.Windows.Forms.TabPage MbTabPage;
        private System.Windows.Forms.TabPage PackageTabPage;
        private System.Windows.Forms.TabControl tabControl1;
        /// <summary>
        /// Its caption switches from the not-opened text to the open unit project's name in
        /// OpenUnitProjectEvent.
        /// </summary>
        private System.Windows.Forms.TabPage UnitProjectTabPage;
        /// <summary>
        /// Fixed on its right panel and collapsible through IsCollapse, which ShowHasTableCommand
        /// uses on narrow monitors.
        /// </summary>
        private SyroRex.WinForm.UserControls.SplitContainer MainSplitContainer2;
        /// <summary>
        /// Emptied and refilled from _rightTabs in MainForm_Shown; tabs are selected by key through
        /// _rightTabPages.
        /// </summary>
        private System.Windows.Forms.TabControl Tab2;
        private System.Windows.Forms.TabPage GuiFanTabPage;
        private System.Windows.Forms.TabPage LiTabPage;
        private System.Windows.Forms.ToolStripButton InsertCharToolButton;
        private System.Windows.Forms.ToolStripButton CutImageToolButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripDropDownButton CellSettingToolButton;
        private System.Windows.Forms.ToolStripMenuItem JianCellSettingToolButton;
        private System.Windows.Forms.ToolStripMenuItem RandomSettingMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripButton GotoCloudToolButton;
        /// <summary>
        /// Enabled only for managers, both at show time and after a unit project opens, and
        /// disabled for read-only projects.
        /// </summary>
        private System.Windows.Forms.ToolStripButton SelfMbManageToolButton;
        private System.Windows.Forms.ToolStripButton ChangeProjectMenu;
        private System.Windows.Forms.ToolStripMenuItem CellVarManagerMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RandomSetting2MenuItem;
        private System.Windows.Forms.ToolStripMenuItem JianTFCellSettingToolButton;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton TopToolUpdateInfo;
        private System.Windows.Forms.ToolStripMenuItem TopMenuOfSystemOfDefaultProjectInfo;
        private System.Windows.Forms.ToolStripButton TopTool_Export;
        private System.Windows.Forms.ToolStripButton BuyTopMenu;
        private System.Windows.Forms.ToolStripButton GotoLzzxButton;
        private System.Windows.Forms.ToolStripDropDownButton ChmTopMenu;
        private System.Windows.Forms.ToolStripMenuItem btnChm;
        private System.Windows.Forms.ToolStripMenuItem btnVideo;
        private System.Windows.Forms.ToolStripMenuItem PZHGLSettingsMenuItem;
        /// <summary>
        /// Visible only to managers from show time; the click handler checks the permission again.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem HiddenEngineeringSettingsMenuItem;
        private System.Windows.Forms.ToolStripButton ElectronicRecordButton;
        private System.Windows.Forms.ToolStripButton TopTool_ExportSummary;
        private System.Windows.Forms.TabPage RemarkTabPage;
        private System.Windows.Forms.ToolStripButton GotoHeLiiToolButton;
        private System.Windows.Forms.TabPage GptTabPage;
        private System.Windows.Forms.ToolStripButton GotoChartsButton;
        private System.Windows.Forms.ToolStripMenuItem btnService;
        private System.Windows.Forms.ToolStripMenuItem GongLuBaoGaoDangCellSettingToolButton;
        private System.Windows.Forms.ToolStripMenuItem GongLuPingDingBiaoCellSettingToolButton;
        private System.Windows.Forms.TabPage GongLuTabPage;
        /// <summary>
        /// Shown as an image-only item on TopTool with no click handler attached.
        /// </summary>
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton1;

        #endregion
    }
}
