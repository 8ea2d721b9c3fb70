/*
 * Hosts a tab control of embedded child forms and answers many table editing, import, export,
 * print and settings commands sent through the bus. OpenInfoCommand tears down the previous set of
 * tabs, fills the control with table, web-page or caller forms, and records them in an
 * OpenInfoState whose Infos list matches the tab pages position for position; CloseInfoCommand
 * saves and empties it. Many other handlers reach the selected table through GetCurrentCellInfo
 * and return quietly when nothing applies. Table and web forms are pooled for reuse, and tool
 * windows are kept one per kind and refreshed with the current table when the tab changes.
 */
using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Ioc;
using SyroRex.Logging;
using SyroRex.Securitys;
using SyroRex.Utils;
using SyroRex.WebViews;
using SyroRex.WinForm;
using SyroRex.WinForm.Dialogs;
using BraroRia.Commands.Links;
using BraroRia.Commands.Common;
using BraroRia.Formulas;
using BraroRia.Models;
using WelvoZo.Commands.CenterForms;
using WelvoZo.Commands.CenterForms.CellSettings;
using WelvoZo.Commands.CenterForms.Cells;
using WelvoZo.Forms.CellSetting;
using WelvoZo.Forms.Common;
using WelvoZo.Utils;
using WelvoZo.Utils.XlsXlsxUtils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace WelvoZo.Forms.Centers
{
    public partial class CenterForm : Form,
         ICommandHandler<OpenInfoCommand>,
        ICommandHandler<CloseInfoCommand>,
        ICommandHandler<SaveCellIfOpenCommand>,
        ICommandHandler<AddDateLinkCommand>,
        ICommandHandler<BuildTestCommand>,
        ICommandHandler<BuildRandomCommand>,
        ICommandHandler<ClearAllCommand>,
        ICommandHandler<ClearFormatCommand>,
        ICommandHandler<ClearSelectCellsLinkCommand>,
        ICommandHandler<CopyCommand>,
        ICommandHandler<CutCommand>,
        ICommandHandler<PasteCommand>,
        ICommandHandler<PasteWhatCommand>,
        ICommandHandler<DeleteExcelFormulaCommand>,
        ICommandHandler<DeleteImageCommand>,
        ICommandHandler<DeleteTextCommand>,
        ICommandHandler<EditCellPropertyCommand>,
        ICommandHandler<EditCellRemarkCommand>,
        ICommandHandler<ShowExportCurrentTabExcelCommand>,
        ICommandHandler<ShowExportCurrentTabPdfCommand>,
        ICommandHandler<ShowExportExcelCommand>,
        ICommandHandler<ShowExportPdfCommand>,
        ICommandHandler<ImportCellByteCommand>,
         ICommandHandler<ImportCellFileCommand>,
        ICommandHandler<ImportExcelCommand>,
         ICommandHandler<SetLockOrUnlockCommand>,
        ICommandHandler<UnDoCommand>,
        ICommandHandler<ReDoCommand>,
        ICommandHandler<SelectAllCommand>,
        ICommandHandler<GetCurrentCellCommand>,
        ICommandHandler<GetCellByIdCommand>,
        ICommandHandler<GetTableNameCommand>,
        ICommandHandler<GetTableNumberCommand>,
        ICommandHandler<PrintPageSetupCommand>,
        ICommandHandler<PrintViewCommand>,
        ICommandHandler<PrintCommand>,
         ICommandHandler<ShowImportExcelCommand>,
        ICommandHandler<ShowInsertSpecialCharCommand>,
         ICommandHandler<InsertImageFromCutScreenCommand>,
         ICommandHandler<ShowJianSettingCommand>,
         ICommandHandler<ShowHiddenEngineeringConfigCommand>,
         ICommandHandler<ShowJianGDSettingCommand>,
         ICommandHandler<ShowBaoGaoDangSettingCommand>,
         ICommandHandler<ShowPingDingBiaoSettingCommand>,
         ICommandHandler<ShowJianTFSettingCommand>,
         ICommandHandler<ShowCellVarManageCommand>,
         ICommandHandler<ShowRandomSettngCommand>,
         ICommandHandler<ShowMultipleRandomSettingCommand>,
         ICommandHandler<ShowHglSettingCommand>,
         ICommandHandler<SetCheckBoxCommand>,
         ICommandHandler<RemoveCheckboxCommand>,
         ICommandHandler<InsertDefaultImageCommand>,
         ICommandHandler<InsertImageFromFileCommand>,
         ICommandHandler<UpdateCurrentCellTagNameCommand>
    {
        #region 单元表格复用
        // Pool of table forms taken off torn-down tabs. CreateCellForm takes forms from it and
        // BackCellForm puts them back, so reopening a set of tables reuses controls instead of
        // building new ones each time.
        private Queue<CellForm> _cellForms = new Queue<CellForm>();
        // Guards only the queue operations. The forms themselves are configured and shown outside
        // the lock, inside the UI calls that embed them.
        private object _cellFormLocker = new object();

        // Returns a pooled table form when one is queued, otherwise builds a new one from the
        // admin flag, the bus services and the two link lookups held by this form. A reused form
        // is overwritten by OpenInfo right after it is taken, through OpenData and
        // SetDesignStatus, plus SetDesignLimit in design mode.
        private CellForm CreateCellForm()
        {
            CellForm form = null;
            // Only the dequeue is under the lock. The null test and logging after it work on a
            // local that no other caller can see.
            lock (_cellFormLocker)
            {
                if (_cellForms.Count > 0)
                {
                    form = _cellForms.Dequeue();
                }
            }
            if (form != null)
            {
                _log.Info("get a cellForm from list");
                return form;
            }
            _log.Info("create cellForm");
            // The constructor arguments are fixed for the life of this form, so a newly built form
            // and a pooled one are interchangeable.
            return new CellForm(_isAdmin, _commandSender, _eventPublisher, _logFactory, _getLinksFunc, _getLinkPathStringByCodeFunc, true);
        }

        // Queues a table form for the next open without hiding or emptying it. It stays a child of
        // its removed tab page until OpenInfo adds it to a new page, which reparents it.
        private void BackCellForm(CellForm form)
        {
            lock (_cellFormLocker)
            {
                _cellForms.Enqueue(form);
            }
            _log.Info("back cellForm");
        }
        #endregion

        #region pdf复用
        // Pool of web page forms, reused the same way as the table forms.
        private Queue<PageForm> _pageForms = new Queue<PageForm>();
        private object _pageFormLocker = new object();

        // Reuses a queued page form if there is one. The factory and script executer passed in
        // reach only a newly built form, so a pooled form keeps the ones it was created with.
        private PageForm CreatePageForm(IWebViewFactory webViewFactory, WebBrowserScriptExecuter webBrowserScriptExecuter)
        {
            PageForm form = null;
            lock (_pageFormLocker)
            {
                if (_pageForms.Count > 0)
                {
                    form = _pageForms.Dequeue();
                }
            }
            if (form != null)
            {
                _log.Info("get a pageForm from list");
                return form;
            }
            _log.Info("create pageForm");
            return new PageForm(webViewFactory, webBrowserScriptExecuter);
        }

        // Queues a page form when its tab is torn down. On reuse, OpenInfo loads the new entry's
        // address into it with OpenUrl.
        private void BackPageForm(PageForm form)
        {
            lock (_pageFormLocker)
            {
                _pageForms.Enqueue(form);
            }
            _log.Info("back pageForm");
        }
        #endregion


        #region 查询信息复用：单元格读写的复用
        // 该标志用于提示是否管理员，这时是可以读写的。
        // 可以用来处理菜单读写
        private bool _isAdmin;
        // Supplies the link tree to every table form that CreateCellForm builds.
        private XFunc<List<LinkNodeModel>> _getLinksFunc;
        // Maps a link code to its path text. It is handed to each new table form together with
        // _getLinksFunc.
        private XFunc<string, string> _getLinkPathStringByCodeFunc;
        // 用于记录查询信息！
        private CenterForm.OpenInfoState _openInfoState;
        #endregion

        private RandomFailNumberIconType _randomFailNumberIconType;
        // One instance per tool window kind. Each field is set when its Show handler first opens
        // the window and cleared by that window's FormClosing. A non-null field therefore means
        // the window is open, and the tab-change refresh keeps it pointed at the current table.
        private RandomSettingForm _randomSettingForm;
        private Random2SettingForm _random2SettingForm;
        private JianTFSettingForm _jianTFSettingForm;
        private JianGDSettingForm _jianGDSettingForm;
        private CellVarManagerForm _cellVarManagerForm;
        private HglSettingForm _hglSettingForm;
        private GongLuBaoGaoDangSettingForm _gongLuBaoGaoDangSettingForm;
        private GongLuPingDingBiaoSettingForm _gongLuPingDingBiaoSettingForm;
        // Service container. The properties below resolve from it on every access instead of
        // caching the result.
        private SyroRex.Ioc.IContainer _container;

        // Fetched from the container on each use, so every send goes to the sender the container
        // returns at that moment.
        private ICommandSender _commandSender
        {
            get
            {
                return _container.GetObject<ICommandSender>();
            }
        }
        private IEventPublisher _eventPublisher
        {
            get
            {
                return _container.GetObject<IEventPublisher>();
            }
        }
        private ILogFactory _logFactory
        {
            get
            {
                return _container.GetObject<ILogFactory>();
            }
        }
        // Each read builds a new logger from the container's factory; no logger is kept on the
        // form.
        private ILog _log
        {
            get
            {
                return _container.GetObject<ILogFactory>().Create<CenterForm>();
            }
        }

        // Stores the dependencies before InitializeComponent, then makes the tab control fill the
        // client area while keeping it hidden until OpenInfo has tabs to show. The optional logo
        // becomes the background image, centred by the designer setting, and is what shows while
        // no tabs are visible.
        public CenterForm(bool isAdmin, SyroRex.Ioc.IContainer container, XFunc<List<LinkNodeModel>> getLinksFunc, XFunc<string, string> getLinkPathStringByCodeFunc, Bitmap logo = null)
        {
            _isAdmin = isAdmin;
            _container = container;
            _getLinksFunc = getLinksFunc;
            _getLinkPathStringByCodeFunc = getLinkPathStringByCodeFunc;
            InitializeComponent();
            // The designer gives TableTab a fixed location and size. Docking here makes it cover
            // the whole form instead.
            TableTab.Dock = DockStyle.Fill;
            TableTab.Visible = false;
            if (logo != null)
            {
                this.BackgroundImage = logo;
            }
        }

        /// <summary>
        /// 打开数据
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<OpenInfoCommand>.Handle(OpenInfoCommand command)
        {
            // The whole teardown of the previous open runs in one UI-thread call, so saving, the
            // close callback and page removal all finish before any new tab exists.
            this.Invoke(() =>
            {
                // Null on the first open or after CloseInfo, in which case there is nothing to
                // save or notify.
                if (_openInfoState != null)
                {
                    //先保存，再执行关闭动作
                    foreach (OpenInfoState.InfoModel info in _openInfoState.Infos)
                    {
                        // Only table tabs are saved. Web and caller forms have nothing here for
                        // this form to persist.
                        if (info is OpenInfoState.CellInfoModel)
                        {
                            var form = ((OpenInfoState.CellInfoModel)info).CellForm;
                            form.SaveCell();
                        }
                    }

                    // 关闭之前的查询
                    _openInfoState.BeforeCloseAction?.Invoke();
                }

                // 关闭显示 释放各个接管的表格
                TableTab.Visible = false;

                // 把写退出查询事件
                TableTab.SelectedIndexChanged -= TableTab_SelectedIndexChanged;

                // SelectedIndexChanged was detached just above, so removing pages here does not
                // run the setting-window refresh while the old state's Infos and the tabs drift
                // apart. Each pooled table or web form is returned before its page is removed.
                // Pages holding a caller's own form are removed without pooling.
                // A copy: Mono's TabPageCollection enumerates the live list, so removing while
                // enumerating it would skip every other page.
                var tabPageCollection = new System.Collections.ArrayList(TableTab.TabPages);
                foreach (TabPage tabPage in tabPageCollection)
                {
                    if (tabPage.Tag is CellForm)
                    {
                        var form = (CellForm)tabPage.Tag;
                        BackCellForm(form);
                    }
                    if (tabPage.Tag is PageForm)
                    {
                        var form = (PageForm)tabPage.Tag;
                        BackPageForm(form);
                    }
                    TableTab.TabPages.Remove(tabPage);
                }

                // The caller's context menu replaces any earlier one for the whole tab strip; a
                // null value leaves the strip without a menu.
                TableTab.ContextMenuStrip = command.ContextMenuStrip;
            });
            // Built outside the UI call. The readonly flag and close callback stored here are what
            // TurnCellReadonlyStateAction, the editing handlers' readonly checks and the next open
            // or close use.
            _openInfoState = new OpenInfoState()
            {
                Infos = new List<OpenInfoState.InfoModel>(),
                BeforeCloseAction = command.BeforeCloseAction,
                IsCellReadonly = command.IsCellReadonly,
            };
            // Tracks the position of the current entry. Each entry adds exactly one tab page, so
            // this equals both the new page's index and its entry's index in Infos.
            int infoIndex = -1;
            foreach (OpenInfoCommand.InfoModel info in command.Infos)
            {
                infoIndex++;
                if (info is OpenInfoCommand.CellInfoModel)
                {
                    OpenInfoCommand.CellInfoModel cellInfo = (OpenInfoCommand.CellInfoModel)info;
                    // Each entry is built in its own UI call, and the returned form is recorded in
                    // Infos after that call, so Infos grows in the same order as the pages.
                    var cellForm = this.Invoke(() =>
                    {
                        try
                        {

                            // May hand back a form from an earlier open. OpenData below replaces
                            // what it showed.
                            CellForm form = CreateCellForm();

                            TabPage tabForm = new TabPage(cellInfo.Title);
                            TableTab.TabPages.Add(tabForm);
                            // A form can only be embedded as a child control once TopLevel is off.
                            // The border is dropped and docking makes it fill the page.
                            form.TopLevel = false;
                            form.FormBorderStyle = FormBorderStyle.None;
                            form.Dock = DockStyle.Fill;
                            tabForm.Controls.Add(form);
                            // The tag is how the teardown loops recognise a pooled form and return
                            // it to its queue.
                            tabForm.Tag = form;
                            form.Show();
                            // Readonly comes from the command, not from the entry, so every table
                            // in one open starts with the same readonly state.
                            form.OpenData(new CellForm.CellState()
                            {
                                Readonly = command.IsCellReadonly,
                                SaveAction = cellInfo.SaveAction,
                                AskAiAction = cellInfo.AskAiAction,
                                AskAiMenuTextFormat = cellInfo.AskAiMenuTextFormat,
                                Title = cellInfo.Title,
                                // 单元格内容
                                CellData = cellInfo.CellContent,
                                // 双击
                                CellDoubleClickAction = cellInfo.CellDoubleClickAction,
                                // 勾选
                                CellCheckboxChangeAction = cellInfo.CellCheckboxChangeAction,
                                // 键盘按下
                                CellEditAction = cellInfo.CellEditAction,
                                CellKeyDownAction = cellInfo.CellKeyDownAction,
                                // 表格名称和编号的回传
                                GetTableNameFunc = cellInfo.GetTableNameFunc,
                                GetTableNumberFunc = cellInfo.GetTableNumberFunc,
                            });

                            // Design state is set on every table, but the design limit is only
                            // applied in design mode. Out of design mode, SetDesignLimit is not
                            // called on a reused form at all.
                            form.SetDesignStatus(command.IsCellDesign);
                            if (command.IsCellDesign)
                            {
                                form.SetDesignLimit(command.IsCellDesignLimit);
                            }

                            // Selecting here raises no refresh because SelectedIndexChanged is
                            // still detached. When several entries are marked selected, the last
                            // one wins.
                            if (cellInfo.Selected)
                            {
                                TableTab.SelectedIndex = infoIndex;
                            }
                            return form;
                        }
                        catch (Exception ex)
                        {
                            // Logged here because the exception leaves through Invoke. It is
                            // rethrown, which stops the open at this entry.
                            _log.Error(ex);
                            throw;
                        }

                    });
                    _openInfoState.Infos.Add(new OpenInfoState.CellInfoModel()
                    {
                        Id = info.Id,
                        CellForm = cellForm
                    });
                }
                else if (info is OpenInfoCommand.PageInfoModel)
                {
                    OpenInfoCommand.PageInfoModel pageInfoData = (OpenInfoCommand.PageInfoModel)info;
                    var pageForm = this.Invoke(() =>
                    {
                        // The entry's own web view factory and script object only matter when the
                        // pool is empty.
                        PageForm form = CreatePageForm(pageInfoData.WebViewFactory, pageInfoData.WebBrowserScriptObject);
                        TabPage tabForm = new TabPage(pageInfoData.Title);
                        TableTab.TabPages.Add(tabForm);
                        form.TopLevel = false;
                        form.FormBorderStyle = FormBorderStyle.None;
                        form.Dock = DockStyle.Fill;
                        tabForm.Controls.Add(form);
                        tabForm.Tag = form;
                        form.Show();
                        // Loads the entry's address into the embedded page; a pooled form may have
                        // shown another address in an earlier open.
                        form.OpenUrl(pageInfoData.Url);

                        if (pageInfoData.Selected)
                        {
                            // TabCount - 1 is the page just added, the same value infoIndex holds
                            // at this point.
                            TableTab.SelectedIndex = TableTab.TabCount - 1;
                        }

                        return form;
                    });
                    _openInfoState.Infos.Add(new OpenInfoState.PageInfoModel()
                    {
                        Id = info.Id,
                        PageForm = pageForm
                    });
                }
                else if (info is OpenInfoCommand.FormInfoMode)
                {
                    OpenInfoCommand.FormInfoMode formControlInfoData = (OpenInfoCommand.FormInfoMode)info;
                    var autoForm = this.Invoke(() =>
                   {
                       // The caller's own form is embedded as given and never pooled. Nothing here
                       // disposes it when its page is later removed.
                       Form form = formControlInfoData.FormControl;
                       TabPage tabForm = new TabPage(formControlInfoData.Title);
                       TableTab.TabPages.Add(tabForm);
                       form.TopLevel = false;
                       form.FormBorderStyle = FormBorderStyle.None;
                       form.Dock = DockStyle.Fill;
                       tabForm.Controls.Add(form);
                       tabForm.Tag = form;
                       form.Show();

                       if (formControlInfoData.Selected)
                       {
                           TableTab.SelectedIndex = TableTab.TabCount - 1;
                       }
                       return form;
                   });
                    _openInfoState.Infos.Add(new OpenInfoState.FormInfoModel()
                    {
                        Id = info.Id,
                        FormControl = autoForm
                    });
                }
                else
                {
                    // Any other entry type stops the open with an exception. The tabs and Infos
                    // entries already added for earlier entries stay in place.
                    throw new ArgumentOutOfRangeException(nameof(info));
                }
            }

            // With no entries the tab control stays hidden and the background shows through.
            if (command.Infos?.Count > 0)
            {
                this.Invoke(() =>
                {
                    TableTab.Visible = true;
                });
            }

            // afterOpen放在这里
            command.AfterOpenAction?.Invoke();

            #region ReturnHandler 返回一个安全的接口
            // AfterOpenAction has already run by this point, before this handler is placed on the
            // command. The handler lets callers reach the open tables by id. Each lambda reads
            // _openInfoState when it is called, so it works on whatever set is open at that moment
            // and returns early once CloseInfo has cleared the state.
            command.ReturnHandler = new OpenInfoCommand.ReturnHandlerModel
            {
                TurnPageByIdAction = (string id) =>
                {
                    // The negated lifted comparison is true when the state is null, Infos is null
                    // or Infos is empty, because comparing a null count with 0 yields false.
                    if (!(_openInfoState?.Infos?.Count > 0))
                    {
                        return;
                    }
                    var info = _openInfoState.Infos.XFind(m => m.Id == id);
                    // An entry's position in Infos is its tab index, so that index selects the
                    // page directly.
                    int tabIndex = _openInfoState.Infos.IndexOf(info);
                    this.Invoke(() =>
                    {
                        // Once the open has finished and the event is rewired, this selection
                        // raises SelectedIndexChanged, so the tool windows follow the new page.
                        TableTab.SelectedIndex = tabIndex;
                    });
                },
                GetCellByIdFunc = (string id) =>
                {
                    if (!(_openInfoState?.Infos?.Count > 0))
                    {
                        return null;
                    }
                    // Only table entries have a cell, so an id that points at a web or caller page
                    // gives null.
                    var info = _openInfoState.Infos.XFind(m => m.Id == id);
                    if (info is OpenInfoState.CellInfoModel)
                    {
                        return ((OpenInfoState.CellInfoModel)info).CellForm.GetCell();
                    }
                    return null;
                },
                GetCellContentByIdFunc = (string id) =>
                {
                    if (!(_openInfoState?.Infos?.Count > 0))
                    {
                        return null;
                    }
                    var info = _openInfoState.Infos.XFind(m => m.Id == id);
                    if (info is OpenInfoState.CellInfoModel)
                    {
                        var cell = ((OpenInfoState.CellInfoModel)info).CellForm.GetCell();
                        // Returns the table's serialized content through GetContent, the same call
                        // the export handlers use to collect table content.
                        return cell.GetContent();
                    }
                    return null;
                },
                SetCellContentByIdAction = (string id, byte[] cellContent) =>
                {
                    if (!(_openInfoState?.Infos?.Count > 0))
                    {
                        return;
                    }
                    var info = _openInfoState.Infos.XFind(m => m.Id == id);
                    if (info is OpenInfoState.CellInfoModel)
                    {
                        var cell = ((OpenInfoState.CellInfoModel)info).CellForm.GetCell();
                        // Replaces the table's content and marks it modified, just as
                        // ImportCellByteCommand does for a file.
                        cell.SetContent(cellContent);
                        cell.SetModified(true);
                    }
                },
                OpenCell2ByIdAction = (string id, byte[] cellContent) =>
                {
                    if (!(_openInfoState?.Infos?.Count > 0))
                    {
                        return;
                    }
                    var info = _openInfoState.Infos.XFind(m => m.Id == id);
                    if (info is OpenInfoState.CellInfoModel)
                    {
                        var form = ((OpenInfoState.CellInfoModel)info).CellForm;
                        // Hands the content to the table form's ShowCell2; CloseCell2ByIdAction
                        // calls the matching CloseCell2 on the same form.
                        form.ShowCell2(cellContent);
                    }
                },
                CloseCell2ByIdAction = (string id) =>
                {
                    if (!(_openInfoState?.Infos?.Count > 0))
                    {
                        return;
                    }
                    var info = _openInfoState.Infos.XFind(m => m.Id == id);
                    if (info is OpenInfoState.CellInfoModel)
                    {
                        var form = ((OpenInfoState.CellInfoModel)info).CellForm;
                        form.CloseCell2();
                    }
                },
                TurnCellDesignStateAction = (bool designState) =>
                {
                    if (!(_openInfoState?.Infos?.Count > 0))
                    {
                        return;
                    }
                    // Applies to every table tab at once. Web and caller pages are skipped.
                    foreach (var info in _openInfoState.Infos)
                    {
                        if (info is OpenInfoState.CellInfoModel)
                        {
                            OpenInfoState.CellInfoModel cellInfo = (OpenInfoState.CellInfoModel)info;
                            cellInfo.CellForm.SetDesignStatus(designState);
                        }
                    }
                },
                TurnCellReadonlyStateAction = (bool cellReadonly) =>
                {
                    if (!(_openInfoState?.Infos?.Count > 0))
                    {
                        return;
                    }
                    // An unchanged value returns early, so SetReadonly runs only on a real change.
                    // The stored flag also gates the editing handlers below, which check
                    // IsCellReadonly before acting.
                    if (_openInfoState.IsCellReadonly == cellReadonly)
                    {
                        return;
                    }
                    _openInfoState.IsCellReadonly = cellReadonly;
                    foreach (var info in _openInfoState.Infos)
                    {
                        if (info is OpenInfoState.CellInfoModel)
                        {
                            OpenInfoState.CellInfoModel cellInfo = (OpenInfoState.CellInfoModel)info;
                            cellInfo.CellForm.SetReadonly(cellReadonly);
                        }
                    }
                },
                GetCellReadonlyStateFunc = () =>
                {
                    // With nothing open, the state reads as editable.
                    if (!(_openInfoState?.Infos?.Count > 0))
                    {
                        return false;
                    }
                    return _openInfoState.IsCellReadonly;
                }
            };
            #endregion

            // Points every open tool window at the new selection before the tab event is rewired.
            // This class's own GetCurrentCellCommand handler leaves ReturnCell unset when the new
            // open is readonly or the selected tab is not a table.
            AxCell cell = _commandSender.SendAndGetResult<AxCell, GetCurrentCellCommand>(new GetCurrentCellCommand(), m => m.ReturnCell);
            _cellVarManagerForm?.SetCell(cell);
            _jianV4SettingForm?.SetCell(cell);
            _jianTFSettingForm?.SetCell(cell);
            _jianGDSettingForm?.SetCell(cell);
            _randomSettingForm?.SetCell(cell);
            _random2SettingForm?.SetCell(cell);
            _hglSettingForm?.SetCell(cell);
            _gongLuBaoGaoDangSettingForm?.SetCell(cell);
            _gongLuPingDingBiaoSettingForm?.SetCell(cell);
            _hiddenEngineeringConfigForm?.SetCell(cell);
            this.Invoke(() =>
            {
                // Rewired last, once Infos, the return handler and the tool windows are all in
                // place, so later tab switches see the finished state.
                TableTab.SelectedIndexChanged += TableTab_SelectedIndexChanged;
            });
        }

        /// <summary>
        /// 关闭查询
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<CloseInfoCommand>.Handle(CloseInfoCommand command)
        {
            // Saves every table, runs BeforeCloseAction, hides the tab control and returns the
            // pooled forms, all in one UI-thread call.
            this.Invoke(() =>
            {
                //先保存，再执行关闭动作
                if (_openInfoState != null)
                {
                    // Tables are saved in Infos order. An exception from one SaveCell escapes the
                    // call, leaving the later tables unsaved and the state still set.
                    foreach (OpenInfoState.InfoModel info in _openInfoState.Infos)
                    {
                        if (info is OpenInfoState.CellInfoModel)
                        {
                            var form = ((OpenInfoState.CellInfoModel)info).CellForm;
                            form.SaveCell();
                        }
                    }

                    // 关闭之前的查询
                    _openInfoState.BeforeCloseAction?.Invoke();

                    // Cleared before the pages are removed. SelectedIndexChanged stays attached
                    // here, and when page removal raises it, this class's GetCurrentCellCommand
                    // handler finds no state and returns early.
                    _openInfoState = null;
                }

                // Hidden before the pages go, as when opening: on Mono a repaint queued during the
                // removal would otherwise run with no page left at the selected index.
                TableTab.Visible = false;

                // A copy: Mono's TabPageCollection enumerates the live list, so removing while
                // enumerating it would skip every other page.
                var tabPageCollection = new System.Collections.ArrayList(TableTab.TabPages);
                // Pooled table and page forms return to their queues here just as on open, but the
                // tab event is not detached first.
                foreach (TabPage tabPage in tabPageCollection)
                {
                    if (tabPage.Tag is CellForm)
                    {
                        var form = (CellForm)tabPage.Tag;
                        BackCellForm(form);
                    }
                    if (tabPage.Tag is PageForm)
                    {
                        var form = (PageForm)tabPage.Tag;
                        BackPageForm(form);
                    }
                    TableTab.TabPages.Remove(tabPage);
                }
            });

        }


        #region 文件
        /// <summary>
        /// 保存单元格到文件
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<SaveCellIfOpenCommand>.Handle(SaveCellIfOpenCommand command)
        {
            // Saves every table tab of the current open without closing anything, and does nothing
            // when no open is active. It runs on the calling thread, unlike the close paths.
            if (_openInfoState != null)
            {
                foreach (OpenInfoState.InfoModel info in _openInfoState.Infos)
                {
                    if (info is OpenInfoState.CellInfoModel)
                    {
                        var form = ((OpenInfoState.CellInfoModel)info).CellForm;
                        form.SaveCell();
                    }
                }
            }
        }

        /// <summary>
        /// 导入excel
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<ImportExcelCommand>.Handle(ImportExcelCommand command)
        {
            // Returns quietly when nothing is open, whereas ImportCellByteCommand raises an error
            // in that case.
            if (_openInfoState == null)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo != null)
            {
                var cell = cellInfo.CellForm.GetCell();
                // All variables are removed from the target table before its content is
                // overwritten by the workbook.
                cell.DeleteAllVar();
                // Only a path whose extension is exactly .xlsx goes through conversion; every
                // other path is handed to ImportExcel unchanged.
                if (Path.GetExtension(command.FilePath) == ".xlsx")
                {
                    // xlsx文件直接转xls
                    var convertResult = CopyATableFile.CopyWorkbook(command.FilePath, false);
                    if (convertResult == CopyATableFile.ProcessStatus.ConvertSuccess)
                    {
                        cell.ImportExcel(CopyATableFile.ExcelName);
                        // 删除临时文件
                        if (CopyATableFile.DeleteTempFile(Path.GetDirectoryName(command.FilePath)) != CopyATableFile.ProcessStatus.DeleteSuccess)
                        {
                            throw new Exception("删除临时文件发生意外");
                        }
                    }
                    else
                    {
                        // Only a missing or locked source gets a business message. Every other
                        // status, including the ones named like successes, falls into the generic
                        // failure.
                        switch (convertResult)
                        {
                            case CopyATableFile.ProcessStatus.NoExists:
                                throw new BizException("所选的excel文件不存在");
                            case CopyATableFile.ProcessStatus.IsOccupied:
                                throw new BizException("所选的excel文件被占用");
                            case CopyATableFile.ProcessStatus.GenerateSuccess:
                            case CopyATableFile.ProcessStatus.ConvertSuccess:
                            case CopyATableFile.ProcessStatus.DeleteSuccess:
                            case CopyATableFile.ProcessStatus.DeleteFail:
                            case CopyATableFile.ProcessStatus.UnknownError:
                            default:
                                throw new Exception("导入excel文件失败");
                        }
                    }
                }
                else
                {
                    cell.ImportExcel(command.FilePath);
                }
                // Manual calculation is switched off after either import path.
                cell.CalcManaually = false;
            }
        }
        /// <summary>
        /// 导入数据文件
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<ImportCellByteCommand>.Handle(ImportCellByteCommand command)
        {
            // Unlike most handlers here, this one throws a business error instead of returning
            // silently.
            if (_openInfoState == null)
            {
                throw new BizException("当前未打开表格");
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo != null)
            {
                var cell = cellInfo.CellForm.GetCell();
                // Reads the whole file, decrypts it with SecurityHelper.DecryptCell and loads the
                // result as the table content. When a web or caller tab is selected, the file is
                // never read.
                cell.SetContent(SecurityHelper.DecryptCell(File.ReadAllBytes(command.FilePath)));
                cell.SetModified(true);
            }
        }
        /// <summary>
        /// 导入数据文件 可以覆盖数据
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<ImportCellFileCommand>.Handle(ImportCellFileCommand command)
        {
            if (_openInfoState == null)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            var cell = cellInfo.CellForm.GetCell();
            // Opens the file straight into the selected table's control, replacing its content,
            // then marks the table modified.
            cell.OpenFile(command.FilePath, null);
            cell.SetModified(true);
        }
        #endregion
        #region 报表打印
        /// <summary>
        /// 打印页面设置
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<PrintPageSetupCommand>.Handle(PrintPageSetupCommand command)
        {
            if (_openInfoState == null)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo != null)
            {
                // Page setup applies to the selected table only; a web or caller tab does nothing.
                cellInfo.CellForm.ShowPrintPageSetup();
            }
        }


        /// <summary>
        /// 更新当前单元格TagName
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<UpdateCurrentCellTagNameCommand>.Handle(UpdateCurrentCellTagNameCommand command)
        {
            if (_openInfoState == null)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo != null)
            {
                // Delegates to the selected table form; a non-table tab is ignored.
                cellInfo.CellForm.UpdateCurrentCellTagName();
            }
        }

        /// <summary>
        /// 打印预览
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<PrintViewCommand>.Handle(PrintViewCommand command)
        {
            if (_openInfoState == null)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            // Preview works on a copy: the content is serialized and loaded into a separate
            // control, so the QR image and the cleanup below never reach the table on screen. The
            // copy is released after the preview.
            var cell = cellInfo.CellForm.GetCell();
            byte[] cellContent = cell.GetContent();
            AxCell cell2 = CellUtils.GetCell(cellContent);
            if (!string.IsNullOrEmpty(command.QrCodeContent))
            {
                // 生成二维码
                int width = 80;
                int height = 80;
                // The QR code is drawn as an 80 by 80 bitmap and written under a new GUID name in
                // the template folder, because AddImage takes a file path.
                var imageContent = QrCodeUtils.GenerateQrCode(command.QrCodeContent, width, height);
                var filePath = Path.Combine(SyroRex.Utils.ComputerUtils.GetTemplatePath(), string.Format("{0}.bmp", Guid.NewGuid()));
                File.WriteAllBytes(filePath, imageContent);
                // 默认右上角
                var currentPosition = cell2.GetCurrentPosition();
                // A negative id means the image was not added, and then no sheet gets a QR code.
                var id = cell2.AddImage(filePath);
                if (id >= 0)
                {
                    // sheet page
                    int sheetCount = cell2.GetTotalSheets();
                    // Each sheet gets its own floating copy of the image near its right edge. The
                    // sheet width is summed from the widths returned for its columns, then the
                    // image is moved to that width minus its own width minus 30. For columns 100,
                    // 200 and 150 wide the sum is 450, so x = 450 - 80 - 30 = 340.
                    for (int i = 0; i < sheetCount; i++)
                    {
                        float sheetWidth = 0;
                        int colCount = cell2.GetCols(i);
                        for (int j = 0; j < colCount; j++)
                        {
                            sheetWidth += cell2.GetColWidth(1, j, 0);
                        }
                        // Each floating image is registered under a fresh GUID name, which
                        // MoveFloatImage then uses to find it on that sheet.
                        var floatId = Guid.NewGuid().ToString();
                        cell2.SetCellFloatImage(0, 0, i, floatId, id);
                        cell2.MoveFloatImage(i, floatId, (int)(sheetWidth - width - 30), 0, -1, -1);
                    }
                }
            }

            // SkUtils.ClearCellSkInfo runs on the copy only, so whatever it removes stays on the
            // displayed table.
            SyroRex.Utils.SkUtils.ClearCellSkInfo(cell2);
            cell2.PrintView(command.SigleColorPrint, true);
            cell2.Release();
            // The displayed table is marked modified after each preview.
            cell.SetModified(true);
        }
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<PrintCommand>.Handle(PrintCommand command)
        {
            if (_openInfoState == null)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            // The print dialog gets the live table, not a copy as print preview does.
            AxCell cell = cellInfo.CellForm.GetCell();
            this.Invoke(() =>
            {
                // Shown modally on the UI thread and disposed when it closes.
                using (PrintForm win = new PrintForm(cell))
                {
                    win.StartPosition = FormStartPosition.CenterScreen;
                    win.ShowDialog(this);
                }
            });
        }


        /// <summary>
        /// 显示导入excel文件
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<ShowImportExcelCommand>.Handle(ShowImportExcelCommand command)
        {
            // Picks a file, asks to confirm the overwrite, then sends ImportExcelCommand through
            // the bus, so the import itself runs in that command's handler rather than here.
            this.Invoke(() =>
            {
                using (OpenFileDialog dlg = new OpenFileDialog())
                {
                    dlg.Filter = "Excel文件(*.xls;*.xlsx)|*.xls;*.xlsx";
                    dlg.Multiselect = false;
                    // Cancelling either the file dialog or the confirmation ends the command with
                    // nothing sent.
                    if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        string filePath = dlg.FileName;
                        if (MessageBoxDialog.Show(this, "导入Excel文件将覆盖当前表格，继续？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.None) == System.Windows.Forms.DialogResult.Yes)
                        {
                            _commandSender.Send(new ImportExcelCommand()
                            {
                                FilePath = filePath,
                            });
                        }
                    }
                }
            });
        }
        #endregion

        #region 插入各种符号
        /// <summary>
        /// 显示特殊符号
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<ShowInsertSpecialCharCommand>.Handle(ShowInsertSpecialCharCommand command)
        {
            // The dialog is modeless, so the insert callback checks the open state, the readonly
            // flag and the selected tab at each insert rather than once here.
            this.Invoke(() =>
            {
                SpecialCharDialog dlg = new SpecialCharDialog((content) =>
                {
                    // 怎么插入符号，每个单元都不同，有的是插入，有的是更新
                    if (_openInfoState == null)
                    {
                        return;
                    }
                    if (_openInfoState.IsCellReadonly)
                    {
                        return;
                    }
                    var cellInfo = GetCurrentCellInfo();
                    if (cellInfo == null)
                    {
                        return;
                    }
                    var cell = cellInfo.CellForm.GetCell();
                    // 光标插入会导致单元格的焦点丢失
                    cell.Focus();
                    // 就要去插入才可以了
                    StringUtils.CurosorInsertText(content);
                }, command.SpecialCharInstallExeFilePath, command.SpecialCharSystemFilePath, command.SpecialCharSourceFilePath);
                // Shown modelessly and owned by this form, so it stays above it while the user
                // keeps editing.
                dlg.StartPosition = FormStartPosition.CenterScreen;
                dlg.Show(this);
            });
        }

        /// <summary>
        /// 插入截屏图片
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<InsertImageFromCutScreenCommand>.Handle(InsertImageFromCutScreenCommand command)
        {
            if (_openInfoState == null)
            {
                return;
            }
            if (_openInfoState.IsCellReadonly)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            // Readonly tables and non-table tabs are skipped before CellForm.AddImageFromCutScreen
            // runs.
            cellInfo.CellForm.AddImageFromCutScreen();
        }

        #endregion

        #region 设置窗体

        // Shows the single JianV42SettingForm, creating it on first use, and points it at the
        // current table on every call. Its FormClosing handler clears the field, so the next
        // command after a close builds a fresh window.
        void ICommandHandler<ShowJianSettingCommand>.Handle(ShowJianSettingCommand command)
        {
            if (_jianV4SettingForm == null)
            {
                _jianV4SettingForm = new JianV42SettingForm(_commandSender, _logFactory, true);
                _jianV4SettingForm.FormClosing += (a, b) =>
                {
                    _jianV4SettingForm = null;
                };
                _jianV4SettingForm.Owner = this;
                // A manual start position keeps whatever Location the form already has; none is
                // set here.
                _jianV4SettingForm.StartPosition = FormStartPosition.Manual;
                _jianV4SettingForm.Show();
            }
            // Resolved through the bus on each call. This class's handler for the query leaves
            // ReturnCell unset when nothing is open, the open is readonly, or a non-table tab is
            // selected.
            AxCell cell = _commandSender.SendAndGetResult<AxCell, GetCurrentCellCommand>(new GetCurrentCellCommand(), m => m.ReturnCell);
            _jianV4SettingForm.SetCell(cell);
        }
        // Unlike the other windows, this one gets the current table only through its constructor
        // when first created. A repeated command leaves the open window unchanged, and later tab
        // switches reach it through TableTab_SelectedIndexChanged.
        void ICommandHandler<ShowHiddenEngineeringConfigCommand>.Handle(ShowHiddenEngineeringConfigCommand command)
        {
            if (_hiddenEngineeringConfigForm == null)
            {
                _hiddenEngineeringConfigForm = new HiddenEngineeringConfigForm(_commandSender.SendAndGetResult<AxCell, GetCurrentCellCommand>(new GetCurrentCellCommand(), m => m.ReturnCell));
                _hiddenEngineeringConfigForm.FormClosing += (s, e) =>
                {
                    _hiddenEngineeringConfigForm = null;
                };
                _hiddenEngineeringConfigForm.Owner = this;
                // Uses CenterParent, while the other tool windows use a manual position.
                _hiddenEngineeringConfigForm.StartPosition = FormStartPosition.CenterParent;
                _hiddenEngineeringConfigForm.Show();
            }
        }
        void ICommandHandler<ShowJianGDSettingCommand>.Handle(ShowJianGDSettingCommand command)
        {
            if (_jianGDSettingForm == null)
            {
                _jianGDSettingForm = new JianGDSettingForm(_commandSender, _logFactory, true);
                _jianGDSettingForm.FormClosing += (a, b) =>
                {
                    _jianGDSettingForm = null;
                };
                _jianGDSettingForm.Owner = this;
                _jianGDSettingForm.StartPosition = FormStartPosition.Manual;
                _jianGDSettingForm.Show();
            }
            AxCell cell = _commandSender.SendAndGetResult<AxCell, GetCurrentCellCommand>(new GetCurrentCellCommand(), m => m.ReturnCell);
            // The formula-variable permission is reapplied on every call, before the cell is set,
            // so a later command can change it on a window that is already open.
            _jianGDSettingForm.SetFormulaVariableManagementPermission(command.CanManageFormulaVariables);
            _jianGDSettingForm.SetCell(cell);
        }
        // Same single-window pattern for the report-file settings: created and owned on first use,
        // cleared on close, and given the current table each time.
        void ICommandHandler<ShowBaoGaoDangSettingCommand>.Handle(ShowBaoGaoDangSettingCommand command)
        {
            if (_gongLuBaoGaoDangSettingForm == null)
            {
                _gongLuBaoGaoDangSettingForm = new GongLuBaoGaoDangSettingForm(_commandSender, _logFactory);
                _gongLuBaoGaoDangSettingForm.FormClosing += (a, b) =>
                {
                    _gongLuBaoGaoDangSettingForm = null;
                };
                _gongLuBaoGaoDangSettingForm.Owner = this;
                _gongLuBaoGaoDangSettingForm.StartPosition = FormStartPosition.Manual;
                _gongLuBaoGaoDangSettingForm.Show();
            }
            AxCell cell = _commandSender.SendAndGetResult<AxCell, GetCurrentCellCommand>(new GetCurrentCellCommand(), m => m.ReturnCell);
            _gongLuBaoGaoDangSettingForm.SetCell(cell);
        }
        // Same single-window pattern, using GongLuPingDingBiaoSettingForm.
        void ICommandHandler<ShowPingDingBiaoSettingCommand>.Handle(ShowPingDingBiaoSettingCommand command)
        {
            if (_gongLuPingDingBiaoSettingForm == null)
            {
                _gongLuPingDingBiaoSettingForm = new GongLuPingDingBiaoSettingForm(_commandSender, _logFactory);
                _gongLuPingDingBiaoSettingForm.FormClosing += (a, b) =>
                {
                    _gongLuPingDingBiaoSettingForm = null;
                };
                _gongLuPingDingBiaoSettingForm.Owner = this;
                _gongLuPingDingBiaoSettingForm.StartPosition = FormStartPosition.Manual;
                _gongLuPingDingBiaoSettingForm.Show();
            }
            AxCell cell = _commandSender.SendAndGetResult<AxCell, GetCurrentCellCommand>(new GetCurrentCellCommand(), m => m.ReturnCell);
            _gongLuPingDingBiaoSettingForm.SetCell(cell);
        }
        // Same single-window pattern, using JianTFSettingForm built with the bus and log factory.
        void ICommandHandler<ShowJianTFSettingCommand>.Handle(ShowJianTFSettingCommand command)
        {
            if (_jianTFSettingForm == null)
            {
                _jianTFSettingForm = new JianTFSettingForm(_commandSender, _logFactory, true);
                _jianTFSettingForm.FormClosing += (a, b) =>
                {
                    _jianTFSettingForm = null;
                };
                _jianTFSettingForm.Owner = this;
                _jianTFSettingForm.StartPosition = FormStartPosition.Manual;
                _jianTFSettingForm.Show();
            }
            AxCell cell = _commandSender.SendAndGetResult<AxCell, GetCurrentCellCommand>(new GetCurrentCellCommand(), m => m.ReturnCell);
            _jianTFSettingForm.SetCell(cell);
        }
        // The variable manager is built with _isAdmin, which is fixed for the window's life; a
        // window reopened after a close is built with the same flag.
        void ICommandHandler<ShowCellVarManageCommand>.Handle(ShowCellVarManageCommand command)
        {
            if (_cellVarManagerForm == null)
            {
                _cellVarManagerForm = new CellVarManagerForm(_isAdmin);
                _cellVarManagerForm.FormClosing += (a, b) =>
                {
                    _cellVarManagerForm = null;
                };
                _cellVarManagerForm.Owner = this;
                _cellVarManagerForm.StartPosition = FormStartPosition.Manual;
                _cellVarManagerForm.Show();
            }
            AxCell cell = _commandSender.SendAndGetResult<AxCell, GetCurrentCellCommand>(new GetCurrentCellCommand(), m => m.ReturnCell);
            _cellVarManagerForm.SetCell(cell);
        }
        // RandomSettingForm takes no constructor arguments, so everything it works on comes
        // through SetCell.
        void ICommandHandler<ShowRandomSettngCommand>.Handle(ShowRandomSettngCommand command)
        {
            if (_randomSettingForm == null)
            {
                _randomSettingForm = new RandomSettingForm();
                _randomSettingForm.FormClosing += (a, b) =>
                {
                    _randomSettingForm = null;
                };
                _randomSettingForm.Owner = this;
                _randomSettingForm.StartPosition = FormStartPosition.Manual;
                _randomSettingForm.Show();
            }
            AxCell cell = _commandSender.SendAndGetResult<AxCell, GetCurrentCellCommand>(new GetCurrentCellCommand(), m => m.ReturnCell);
            _randomSettingForm.SetCell(cell);
        }
        // Same single-window pattern, using Random2SettingForm.
        void ICommandHandler<ShowMultipleRandomSettingCommand>.Handle(ShowMultipleRandomSettingCommand command)
        {
            if (_random2SettingForm == null)
            {
                _random2SettingForm = new Random2SettingForm();
                _random2SettingForm.FormClosing += (a, b) =>
                {
                    _random2SettingForm = null;
                };
                _random2SettingForm.Owner = this;
                _random2SettingForm.StartPosition = FormStartPosition.Manual;
                _random2SettingForm.Show();
            }
            AxCell cell = _commandSender.SendAndGetResult<AxCell, GetCurrentCellCommand>(new GetCurrentCellCommand(), m => m.ReturnCell);
            _random2SettingForm.SetCell(cell);
        }
        // Same single-window pattern, using HglSettingForm.
        void ICommandHandler<ShowHglSettingCommand>.Handle(ShowHglSettingCommand command)
        {
            if (_hglSettingForm == null)
            {
                _hglSettingForm = new HglSettingForm();
                _hglSettingForm.FormClosing += (a, b) =>
                {
                    _hglSettingForm = null;
                };
                _hglSettingForm.Owner = this;
                _hglSettingForm.StartPosition = FormStartPosition.Manual;
                _hglSettingForm.Show();
            }
            AxCell cell = _commandSender.SendAndGetResult<AxCell, GetCurrentCellCommand>(new GetCurrentCellCommand(), m => m.ReturnCell);
            _hglSettingForm.SetCell(cell);
        }
        #endregion

        #region 测试与模拟数据
        // Turns every cell of the selection on the current sheet into a checkbox cell.
        // GetSelectRange fills the bounds and both ends are inclusive, so a selection of rows 2..3
        // by columns 1..2 makes four SetCheckCell calls.
        void ICommandHandler<SetCheckBoxCommand>.Handle(SetCheckBoxCommand command)
        {
            if (_openInfoState == null)
            {
                return;
            }
            if (_openInfoState.IsCellReadonly)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            var cell = cellInfo.CellForm.GetCell();
            int sheetIndex = cell.GetCurSheet();
            int r1 = 0;
            int c1 = 0;
            int r2 = 0;
            int c2 = 0;
            cell.GetSelectRange(ref r1, ref c1, ref r2, ref c2);
            for (int i = r1; i <= r2; i++)
            {
                for (int j = c1; j <= c2; j++)
                {
                    cell.SetCheckCell(i, j, sheetIndex, "", 2);
                }
            }
        }
        // Inverse of SetCheckBox: walks the same inclusive selection and resets each cell with
        // SetNormalCell.
        void ICommandHandler<RemoveCheckboxCommand>.Handle(RemoveCheckboxCommand command)
        {
            if (_openInfoState == null)
            {
                return;
            }
            if (_openInfoState.IsCellReadonly)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            var cell = cellInfo.CellForm.GetCell();
            int sheetIndex = cell.GetCurSheet();
            int r1 = 0;
            int c1 = 0;
            int r2 = 0;
            int c2 = 0;
            cell.GetSelectRange(ref r1, ref c1, ref r2, ref c2);
            for (int i = r1; i <= r2; i++)
            {
                for (int j = c1; j <= c2; j++)
                {
                    cell.SetNormalCell(i, j, sheetIndex);
                }
            }
        }
        void ICommandHandler<BuildTestCommand>.Handle(BuildTestCommand command)
        {
            if (_openInfoState == null)
            {
                return;
            }
            if (_openInfoState.IsCellReadonly)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            var cell = cellInfo.CellForm.GetCell();
            // Filling is left to the FillTestNumberCommand handler. This method only picks the
            // target table after the open and readonly checks.
            _commandSender.Send(new FillTestNumberCommand()
            {
                Cell = cell,
            });
        }
        void ICommandHandler<BuildRandomCommand>.Handle(BuildRandomCommand command)
        {
            if (_openInfoState == null)
            {
                return;
            }
            if (_openInfoState.IsCellReadonly)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            var cell = cellInfo.CellForm.GetCell();
            // Each percentage range is passed as a factory that draws from a source made by
            // RandomUtils.CreateRandom on every call. The end is raised by one so the configured
            // end can come out when Next excludes its upper bound as System.Random does: 80..95
            // becomes Next(80, 96). A pass-percent start above zero is also passed as a flag.
            _commandSender.Send(new FillRandomCommand(cell,
            command.RandomFillingRange,
                () => SyroRex.Utils.RandomUtils.CreateRandom().Next(command.RandomPassPercentStart, command.RandomPassPercentEnd + 1),
                command.RandomDecimalDigits,
                command.RandomLess2DecimalDigits,
                command.PassRateDecimalDigits,
                command.JianCheckRecordFormat,
                command.RandomPassPercentStart > 0,
                command.TFCheckRecordFormat,
                () => SyroRex.Utils.RandomUtils.CreateRandom().Next(command.TFPrimaryProjectRandomQualifiedPercentStart, command.TFPrimaryProjectRandomQualifiedPercentEnd + 1),
                () => SyroRex.Utils.RandomUtils.CreateRandom().Next(command.TFCommonProjectRandomQualifiedPercentStart, command.TFCommonProjectRandomQualifiedPercentEnd + 1),
                command.JianCheckRecordAllCapacityFormat,
                command.JianCheckResultFormat,
                command.JianPrimaryCheckRecordAllFormat,
                command.JianGeneralCheckRecordAllFormat,
                command.JianPrimaryCheckResultAllFormat,
                command.JianGeneralCheckResultAllFormat,
                command.JianPrimaryCheckRecordFormat,
                command.JianGeneralCheckRecordFormat,
                command.JianPrimaryCheckResultFormat,
                command.JianGeneralCheckResultFormat,
                command.JianPrimaryUnCheckResult,
                command.JianGeneralUnCheckResult,
                command.RandomFailNumberIcon,
                command.NoPassMultiple));
            // The pass-rate update runs after the fill with the same decimal setting, and a full
            // recalculation follows so the table's formulas use the new numbers.
            _commandSender.Send(new UpdatePZHGLCommand(cell, command.PassRateDecimalDigits));
            //优化，计算下所有公式
            cell.CalculateAll();
        }
        #endregion

        #region 编辑模式显示

        // These two tool window fields follow the same rule as those declared at the top: non-null
        // only while the window is open.
        private JianV42SettingForm _jianV4SettingForm;
        private HiddenEngineeringConfigForm _hiddenEngineeringConfigForm;
        // Links the selected area to the link node with code "e1" through
        // SetLinkToCellAreaCommand, after the open, readonly and tab checks.
        void ICommandHandler<AddDateLinkCommand>.Handle(AddDateLinkCommand command)
        {
            if (_openInfoState == null)
            {
                return;
            }
            if (_openInfoState.IsCellReadonly)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            var cell = cellInfo.CellForm.GetCell();
            // GetSelectedArea is read when the command is built, so the link covers the selection
            // as it is at that moment.
            _commandSender.Send(new SetLinkToCellAreaCommand()
            {
                Area = cell.GetSelectedArea(),
                Cell = cell,
                LinkNodeCode = "e1",
            });
        }

        /// <summary>
        /// 整表清除
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<ClearAllCommand>.Handle(ClearAllCommand command)
        {
            // Readonly tables and non-table tabs ignore it; otherwise CellForm.ClearCellAll runs
            // on the selected table.
            if (_openInfoState == null)
            {
                return;
            }
            if (_openInfoState.IsCellReadonly)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            var cellForm = cellInfo.CellForm;
            cellForm.ClearCellAll();
        }
        /// <summary>
        /// 清除当前选中单元格的格式
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<ClearFormatCommand>.Handle(ClearFormatCommand command)
        {
            // Same guards as clearing everything; the format clearing itself happens in
            // CellForm.ClearCellFormat.
            if (_openInfoState == null)
            {
                return;
            }
            if (_openInfoState.IsCellReadonly)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            var cellForm = cellInfo.CellForm;
            cellForm.ClearCellFormat();
        }
        /// <summary>
        /// 清除当前选中单元格的链接
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<ClearSelectCellsLinkCommand>.Handle(ClearSelectCellsLinkCommand command)
        {
            if (_openInfoState == null)
            {
                return;
            }
            if (_openInfoState.IsCellReadonly)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            // Removing the links is left to the ClearLinkToCellCommand handler, which gets the
            // table and its current selection.
            var cell = cellInfo.CellForm.GetCell();
            _commandSender.Send(new ClearLinkToCellCommand()
            {
                Cell = cell,
                Area = cell.GetSelectedArea(),
            });
        }
        // Copy is gated by the readonly flag just like the commands that change the table.
        void ICommandHandler<CopyCommand>.Handle(CopyCommand command)
        {
            if (_openInfoState == null)
            {
                return;
            }
            if (_openInfoState.IsCellReadonly)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            var cellForm = cellInfo.CellForm;
            cellForm.Copy();
        }
        // Cut has the same guards as copy and runs on the selected table form.
        void ICommandHandler<CutCommand>.Handle(CutCommand command)
        {
            if (_openInfoState == null)
            {
                return;
            }
            if (_openInfoState.IsCellReadonly)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            var cellForm = cellInfo.CellForm;
            cellForm.Cut();
        }

        /// <summary>
        /// 清除当前表格的所有excel公式
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<DeleteExcelFormulaCommand>.Handle(DeleteExcelFormulaCommand command)
        {
            // Formula removal happens in CellForm.ClearCellFormula, behind the usual open,
            // readonly and tab checks.
            if (_openInfoState == null)
            {
                return;
            }
            if (_openInfoState.IsCellReadonly)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            var cellForm = cellInfo.CellForm;
            cellForm.ClearCellFormula();
        }
        /// <summary>
        /// 清除当前表格的所有图片
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<DeleteImageCommand>.Handle(DeleteImageCommand command)
        {
            // Image removal happens in CellForm.ClearCellImage, behind the same checks.
            if (_openInfoState == null)
            {
                return;
            }
            if (_openInfoState.IsCellReadonly)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            var cellForm = cellInfo.CellForm;
            cellForm.ClearCellImage();
        }
        /// <summary>
        /// 删除单元格内的所有文字
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<DeleteTextCommand>.Handle(DeleteTextCommand command)
        {
            // Text removal happens in CellForm.ClearCellText, behind the same checks.
            if (_openInfoState == null)
            {
                return;
            }
            if (_openInfoState.IsCellReadonly)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            var cellForm = cellInfo.CellForm;
            cellForm.ClearCellText();
        }

        /// <summary>
        /// 当前单元格的属性
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<EditCellPropertyCommand>.Handle(EditCellPropertyCommand command)
        {
            // The property dialog opens even on readonly tables; only the open check and the tab
            // type guard it.
            if (_openInfoState == null)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            var cellForm = cellInfo.CellForm;
            cellForm.GetCell().CellPropertyDlg();
        }
        /// <summary>
        /// 编辑单元格的标签
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<EditCellRemarkCommand>.Handle(EditCellRemarkCommand command)
        {
            if (_openInfoState == null)
            {
                return;
            }
            if (_openInfoState.IsCellReadonly)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            // The current column, row and sheet are captured once and used both to prefill the
            // dialog with the existing tip and to write the new one.
            var cell = cellInfo.CellForm.GetCell();
            int c = cell.GetCurrentCol();
            int r = cell.GetCurrentRow();
            int sheet = cell.GetCurSheet();

            using (EditTextDialog dlg = new EditTextDialog("注释", "请输入单元注释", cell.GetCellTip(c, r, sheet)))
            {
                dlg.StartPosition = FormStartPosition.CenterScreen;
                // Cancel leaves the tip untouched. OK writes it and redraws the table so it shows
                // at once.
                if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    cell.SetCellTip(c, r, sheet, dlg.Content);
                    cell.ReDraw();
                }
            }
        }
        /// <summary>
        /// 导出当前打开的表格为excel
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<ShowExportCurrentTabExcelCommand>.Handle(ShowExportCurrentTabExcelCommand command)
        {
            // Exports only the selected table. The save dialog is shown directly on the calling
            // thread, unlike the dialogs above that are wrapped in Invoke.
            if (_openInfoState == null)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "Excel文件(*.xls)|*.xls";
                //之后判断用户是否输入了文件名，并未输入则由系统给定。
                string fileName = command.DefaultName;
                // An empty default name leaves the dialog's file name blank; otherwise ".xls" is
                // appended to it.
                if (!string.IsNullOrEmpty(fileName))
                {
                    dlg.FileName = fileName + ".xls";
                }
                if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    string filePath = dlg.FileName;
                    // Adds ".xls" when the chosen name lacks it, so "report" becomes "report.xls".
                    if (!filePath.EndsWith(".xls"))
                    {
                        filePath += ".xls";
                    }
                    var cell = cellInfo.CellForm.GetCell();
                    cell.ExportExcel(filePath, true);
                    // The folder is opened only when the export actually produced the file.
                    if (File.Exists(filePath))
                    {
                        ComputerUtils.OpenFolderAndSelectFile(filePath);
                    }
                }
            }
        }
        /// <summary>
        /// 导出当前打开的表格为pdf
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<ShowExportCurrentTabPdfCommand>.Handle(ShowExportCurrentTabPdfCommand command)
        {
            if (_openInfoState == null)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "PDF文件(*.pdf)|*.pdf";
                //之后判断用户是否输入了文件名，并未输入则由系统给定。
                string fileName = command.DefaultName;
                if (!string.IsNullOrEmpty(fileName))
                {
                    dlg.FileName = fileName + ".pdf";
                }
                if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    string filePath = dlg.FileName;
                    if (!filePath.EndsWith(".pdf"))
                    {
                        filePath += ".pdf";
                    }
                    var cell = cellInfo.CellForm.GetCell();
                    // The second argument is the colour flag, so a single-colour export passes
                    // false.
                    cell.ExportPdf(filePath, !command.SigleColor);
                    if (File.Exists(filePath))
                    {
                        ComputerUtils.OpenFolderAndSelectFile(filePath);
                    }
                }
            }
        }
        /// <summary>
        /// 导出所有表格为excel
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<ShowExportExcelCommand>.Handle(ShowExportExcelCommand command)
        {
            // Exports all tables merged into one file. GetCellInfo serves only as a check that at
            // least one table tab exists; with none, the command does nothing.
            if (_openInfoState == null)
            {
                return;
            }
            var cellInfo = GetCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "所有表格文件 (*.xls/*.xlsx)|*.xls;*.xlsx|Excel 97-2003版本(*.xls)|*.xls|Excel 2007+版本(*.xlsx)|*.xlsx";
                //之后判断用户是否输入了文件名，并未输入则由系统给定。
                string fileName = command.DefaultName;
                if (!string.IsNullOrEmpty(fileName))
                {
                    dlg.FileName = fileName + ".xls";
                }
                if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    string filePath = dlg.FileName;
                    if (!filePath.EndsWith(".xls"))
                    {
                        filePath += ".xls";
                    }

                    // Content is gathered in Infos order, which is tab order, and merged by
                    // CellUtils.MergeCell into one table. That table is loaded into a temporary
                    // control, which is released after the export. Web and caller tabs are
                    // skipped.
                    List<byte[]> cellContents = new List<byte[]>();
                    foreach (OpenInfoState.InfoModel info in _openInfoState.Infos)
                    {
                        if (info is OpenInfoState.CellInfoModel)
                        {
                            var form = ((OpenInfoState.CellInfoModel)info).CellForm;
                            cellContents.Add(form.GetCell().GetContent());
                        }
                    }
                    byte[] firstCellContent = CellUtils.MergeCell(cellContents);
                    var cell = CellUtils.GetCell(firstCellContent);
                    cell.ExportExcel(filePath, true);
                    cell.Release();
                    if (File.Exists(filePath))
                    {
                        ComputerUtils.OpenFolderAndSelectFile(filePath);
                    }
                }
            }
        }
        /// <summary>
        /// 导出所有表格为pdf
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<ShowExportPdfCommand>.Handle(ShowExportPdfCommand command)
        {
            if (_openInfoState == null)
            {
                return;
            }
            // As with the Excel export, this only confirms that some table tab exists before
            // asking for a path.
            var cellInfo = GetCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "PDF文件(*.pdf)|*.pdf";
                //之后判断用户是否输入了文件名，并未输入则由系统给定。
                string fileName = command.DefaultName;
                if (!string.IsNullOrEmpty(fileName))
                {
                    dlg.FileName = fileName + ".pdf";
                }
                if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    string filePath = dlg.FileName;
                    if (!filePath.EndsWith(".pdf"))
                    {
                        filePath += ".pdf";
                    }
                    List<byte[]> cellContents = new List<byte[]>();
                    foreach (OpenInfoState.InfoModel info in _openInfoState.Infos)
                    {
                        if (info is OpenInfoState.CellInfoModel)
                        {
                            var form = ((OpenInfoState.CellInfoModel)info).CellForm;
                            cellContents.Add(form.GetCell().GetContent());
                        }
                    }

                    byte[] firstCellContent = CellUtils.MergeCell(cellContents);
                    var cell = CellUtils.GetCell(firstCellContent);
                    // With QR text, the PDF goes first to a GUID-named temporary file.
                    // QrCodeUtils.AddQrCodeToPdf then writes the stamped result to the chosen
                    // path, and the temporary file is deleted.
                    if (!string.IsNullOrEmpty(command.QrCodeContent))
                    {
                        var tempFilePath = Path.Combine(ComputerUtils.GetTemplatePath(), $"{Guid.NewGuid()}.pdf");
                        ExportPdf(cell, tempFilePath, !command.SigleColor);
                        QrCodeUtils.AddQrCodeToPdf(tempFilePath, filePath, command.QrCodeContent);
                        // 废止临时文件
                        File.Delete(tempFilePath);
                    }
                    else
                    {
                        ExportPdf(cell, filePath, !command.SigleColor);
                    }
                    // Released after either branch; the merged control exists only for this
                    // export.
                    cell.Release();
                    if (File.Exists(filePath))
                    {
                        ComputerUtils.OpenFolderAndSelectFile(filePath);
                    }
                }
            }
        }
        // Thin wrapper used by both branches of the all-tables PDF export; color is true unless
        // single-colour output was requested.
        private void ExportPdf(AxCell cell, string fileName, bool color)
        {
            cell.ExportPdf(fileName, color);
        }

        /// <summary>
        /// 单元格锁定与解锁
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<SetLockOrUnlockCommand>.Handle(SetLockOrUnlockCommand command)
        {
            // Lock toggling happens in CellForm.SetLockOrUnlock and is blocked while the tables
            // are readonly.
            if (_openInfoState == null)
            {
                return;
            }
            if (_openInfoState.IsCellReadonly)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            var cellForm = cellInfo.CellForm;
            cellForm.SetLockOrUnlock();
        }
        /// <summary>
        /// 撤销
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<UnDoCommand>.Handle(UnDoCommand command)
        {
            // Undo acts on the selected table form and is blocked while readonly.
            if (_openInfoState == null)
            {
                return;
            }
            if (_openInfoState.IsCellReadonly)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            var cellForm = cellInfo.CellForm;
            cellForm.UnDo();
        }
        /// <summary>
        /// 重做
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<ReDoCommand>.Handle(ReDoCommand command)
        {
            // Redo mirrors undo, with the same guards.
            if (_openInfoState == null)
            {
                return;
            }
            if (_openInfoState.IsCellReadonly)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            var cellForm = cellInfo.CellForm;
            cellForm.ReDo();
        }

        // Maps the selected tab to its table entry. This relies on Infos and the tab pages having
        // the same order and count, which OpenInfo keeps by adding one entry per page. Returns
        // null when no page is selected (index -1) or the page holds a web or caller form. Callers
        // must check _openInfoState first, because it is read here without a null test.
        private OpenInfoState.CellInfoModel GetCurrentCellInfo()
        {
            // 返回当前在焦点的表格
            int tabPageIndex = this.Invoke(() => TableTab.SelectedIndex);
            if (tabPageIndex >= 0)
            {
                var info = _openInfoState.Infos[tabPageIndex];
                if (info is OpenInfoState.CellInfoModel)
                {
                    return (OpenInfoState.CellInfoModel)info;
                }
            }

            return null;
        }
        /// <summary>
        /// 获取第一个找到的表格
        /// </summary>
        /// <returns></returns>
        private OpenInfoState.CellInfoModel GetCellInfo()
        {
            //返回第一个找到的cell
            foreach (OpenInfoState.InfoModel info in _openInfoState.Infos)
            {
                // Returns the first table entry in Infos, whatever tab is selected; the export-all
                // handlers use it only to confirm that a table exists. Like GetCurrentCellInfo, it
                // expects _openInfoState to be non-null.
                if (info is OpenInfoState.CellInfoModel)
                {
                    return (OpenInfoState.CellInfoModel)info;
                }
            }
            return null;
        }

        // Answers the bus query that OpenInfo, the tool window handlers and the tab-change refresh
        // use. ReturnCell is left unset when nothing is open, the open is readonly, or a non-table
        // tab is selected.
        void ICommandHandler<GetCurrentCellCommand>.Handle(GetCurrentCellCommand command)
        {
            if (_openInfoState == null)
            {
                return;
            }
            if (_openInfoState.IsCellReadonly)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            command.ReturnCell = cellInfo.CellForm.GetCell();
        }

        // Looks up by id instead of by selection and ignores the readonly flag, unlike the
        // current-cell query.
        void ICommandHandler<GetCellByIdCommand>.Handle(GetCellByIdCommand command)
        {
            if (_openInfoState == null)
            {
                return;
            }
            var info = _openInfoState.Infos.XFind(m => m.Id == command.Id);
            if (info is OpenInfoState.CellInfoModel)
            {
                var cellInfo = (OpenInfoState.CellInfoModel)info;
                command.ReturnCell = cellInfo.CellForm.GetCell();
            }
        }

        // The null-conditional chain leaves ReturnTableName null when a web or caller tab is
        // selected.
        void ICommandHandler<GetTableNameCommand>.Handle(GetTableNameCommand command)
        {
            if (_openInfoState == null)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            command.ReturnTableName = cellInfo?.CellForm?.GetTableName();
        }

        // Same lookup as the table name, returning the selected table form's number or null on a
        // non-table tab.
        void ICommandHandler<GetTableNumberCommand>.Handle(GetTableNumberCommand command)
        {
            if (_openInfoState == null)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            command.ReturnTableNumber = cellInfo?.CellForm?.GetTableNumber();
        }

        // Keeps every open tool window pointed at the selected table. It is detached while
        // OpenInfo rebuilds the tabs and reattached at the end, but stays attached during a close.
        private void TableTab_SelectedIndexChanged(object sender, EventArgs e)
        {
            AxCell cell = _commandSender.SendAndGetResult<AxCell, GetCurrentCellCommand>(new GetCurrentCellCommand(), m => m.ReturnCell);
            _cellVarManagerForm?.SetCell(cell);
            _jianV4SettingForm?.SetCell(cell);
            _jianGDSettingForm?.SetCell(cell);
            _jianTFSettingForm?.SetCell(cell);
            _randomSettingForm?.SetCell(cell);
            _random2SettingForm?.SetCell(cell);
            _hglSettingForm?.SetCell(cell);
            _gongLuBaoGaoDangSettingForm?.SetCell(cell);
            _gongLuPingDingBiaoSettingForm?.SetCell(cell);
            _hiddenEngineeringConfigForm?.SetCell(cell);
        }

        /// <summary>
        /// 粘贴
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<PasteCommand>.Handle(PasteCommand command)
        {
            // Paste goes to the selected table form, blocked while readonly.
            if (_openInfoState == null)
            {
                return;
            }
            if (_openInfoState.IsCellReadonly)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            var cellForm = cellInfo.CellForm;
            cellForm.Paste();
        }
        /// <summary>
        /// 选择性粘贴
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<PasteWhatCommand>.Handle(PasteWhatCommand command)
        {
            // Paste-special has the same guards as paste and delegates to CellForm.PasteWhat.
            if (_openInfoState == null)
            {
                return;
            }
            if (_openInfoState.IsCellReadonly)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            var cellForm = cellInfo.CellForm;
            cellForm.PasteWhat();
        }

        /// <summary>
        /// 单元格 全选
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<SelectAllCommand>.Handle(SelectAllCommand command)
        {
            // Select-all also sits behind the readonly check, like the commands that change the
            // table.
            if (_openInfoState == null)
            {
                return;
            }
            if (_openInfoState.IsCellReadonly)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            var cellForm = cellInfo.CellForm;
            cellForm.SelectAllCell();
        }
        /// <summary>
        /// 插入图片
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<InsertDefaultImageCommand>.Handle(InsertDefaultImageCommand command)
        {
            if (_openInfoState == null)
            {
                return;
            }
            if (_openInfoState.IsCellReadonly)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            var cellForm = cellInfo.CellForm;
            // Three built-in shapes, each with its own CellForm method; any other enum value does
            // nothing.
            if (command.Image == InsertDefaultImageCommand.ImageType.Sjx)
            {
                cellForm.CellAddSjx();
            }
            else if (command.Image == InsertDefaultImageCommand.ImageType.Fx)
            {
                cellForm.CellAddFx();
            }
            else if (command.Image == InsertDefaultImageCommand.ImageType.Yx)
            {
                cellForm.CellAddYx();
            }
        }
        /// <summary>
        /// 插入本地图片
        /// </summary>
        /// <param name="command"></param>
        void ICommandHandler<InsertImageFromFileCommand>.Handle(InsertImageFromFileCommand command)
        {
            // Choosing and inserting the image file both happen in CellForm.AddImageFromFile.
            if (_openInfoState == null)
            {
                return;
            }
            if (_openInfoState.IsCellReadonly)
            {
                return;
            }
            var cellInfo = GetCurrentCellInfo();
            if (cellInfo == null)
            {
                return;
            }
            var cellForm = cellInfo.CellForm;
            cellForm.AddImageFromFile();
        }
        #endregion

        // Record of the current open. Infos matches TableTab's pages position for position, which
        // GetCurrentCellInfo and TurnPageByIdAction rely on.
        private class OpenInfoState
        {
            public List<InfoModel> Infos { get; set; }
            /// <summary>
            /// Starts from the command's value and changes only through
            /// TurnCellReadonlyStateAction; the editing handlers read it before every change.
            /// </summary>
            public bool IsCellReadonly { get; set; }
            /// <summary>
            /// The caller's callback, run by the next OpenInfo or CloseInfo after the tables have
            /// been saved, just before the state is replaced or cleared.
            /// </summary>
            public XAction BeforeCloseAction { get; set; }

            public abstract class InfoModel
            {
                /// <summary>
                /// Caller-chosen key used by the return handler and GetCellByIdCommand to find an
                /// entry.
                /// </summary>
                public string Id { get; set; }
            }

            public class CellInfoModel : InfoModel
            {
                /// <summary>
                /// A pooled form, returned to its queue when its tab is torn down.
                /// </summary>
                public CellForm CellForm { get; set; }
            }

            public class PageInfoModel : InfoModel
            {
                /// <summary>
                /// A pooled web page form, returned to its queue the same way.
                /// </summary>
                public PageForm PageForm { get; set; }
            }

            public class FormInfoModel : InfoModel
            {
                /// <summary>
                /// The caller's own form, never pooled.
                /// </summary>
                public Form FormControl { get; set; }
            }
        }
    }
}
