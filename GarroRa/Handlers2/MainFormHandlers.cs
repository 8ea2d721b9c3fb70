/*
 * Opens modal dialogs on the main form's UI thread in response to four bus commands. The two
 * template-manager commands first ask the bus for the user's permission and refuse non-managers
 * with a BizException before any window is built. The two project-profile commands share one
 * routine that loads the current unit project's settings, shows them in a dialog, and on save
 * writes them back, refreshes project data and posts a notice. Services come from the application
 * container on each use.
 */
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Ioc;
using SyroRex.Logging;
using SyroRex.WebViews;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Identities;
using GarroRa.Commands2.Projects;
using GarroRa.Forms;
using GarroRa.Forms.MbManager;
using GarroRa.Models;
using GarroRa.Utils;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GarroRa.Handlers2
{
    /// <summary>
    /// Each command opens one modal window: a template manager, or the unit project's profile (工程概况).
    /// </summary>
    internal class MainFormHandlers :
        HandlerBase,
        ICommandHandler<ShowUserTableMbManagerFormCommand>,
        ICommandHandler<ShowBaoYanDanMbManagerFormCommand>,
        ICommandHandler<ShowProjectSettingFormCommand>,
        ICommandHandler<ShowUnitProjectInfoEditCommand>
    {
        /// <summary>
        /// Owner of every dialog and the control whose thread the dialogs run on.
        /// </summary>
        private Form _mainForm;
        private IContainer _container;

        /// <summary>
        /// Each of these resolves from the container on every access rather than being cached at
        /// construction.
        /// </summary>
        private ICommandSender _commandSender => _container.GetObject<ICommandSender>();
        private IEventPublisher _eventPublisher => _container.GetObject<IEventPublisher>();
        private ILogFactory _logFactory => _container.GetObject<ILogFactory>();
        private IWebViewFactory _webViewFactory => _container.GetObject<IWebViewFactory>();

        /// <summary>
        /// Passed unchanged to both template managers; the manager gate below does not consult it.
        /// </summary>
        private bool _isAdmin;

        public MainFormHandlers(Form mainForm, bool isAdmin)
        {
            // The container is captured once here, so AppContext.Container must already be set
            // when this handler is built.
            _container = AppContext.Container;
            _isAdmin = isAdmin;
            _mainForm = mainForm;
        }

        void ICommandHandler<ShowUserTableMbManagerFormCommand>.Handle(ShowUserTableMbManagerFormCommand command)
        {
            // Checked before Invoke, so a refusal is thrown on the calling thread and no form is
            // created.
            var permission = _commandSender.SendAndGetResult<PermissionModel, GetPermissionCommand>(new GetPermissionCommand(), m => m.ReturnPermission);
            if (!permission.IsManager)
            {
                throw new BizException("权限不足");
            }

            // Invoke runs the lambda synchronously on the UI thread, so the handler blocks until
            // the dialog closes; the using block then disposes the form.
            _mainForm.Invoke(() =>
            {
                using (var form = new UserTableMbManager(_commandSender, _eventPublisher, _logFactory, _webViewFactory, _isAdmin))
                {
                    form.StartPosition = FormStartPosition.CenterScreen;
                    form.WindowState = FormWindowState.Maximized;
                    form.ShowDialog(_mainForm);
                }
            });
        }

        void ICommandHandler<ShowBaoYanDanMbManagerFormCommand>.Handle(ShowBaoYanDanMbManagerFormCommand command)
        {
            // Same manager gate as the user-table manager.
            var permission = _commandSender.SendAndGetResult<PermissionModel, GetPermissionCommand>(new GetPermissionCommand(), m => m.ReturnPermission);
            if (!permission.IsManager)
            {
                throw new BizException("权限不足");
            }

            _mainForm.Invoke(() =>
            {
                using (var form = new BaoYanDanMbManager(_commandSender, _eventPublisher, _logFactory, _webViewFactory, _isAdmin))
                {
                    form.StartPosition = FormStartPosition.CenterScreen;
                    form.WindowState = FormWindowState.Maximized;
                    form.ShowDialog(_mainForm);
                }
            });
        }

        void ICommandHandler<ShowProjectSettingFormCommand>.Handle(ShowProjectSettingFormCommand command)
        {
            // 启动时刚选了模板的工程还没有填概况，列出全部链接；其他时候只列已填的，可切到全部
            ShowProjectSetting(!command.IsNullProject);
        }

        void ICommandHandler<ShowUnitProjectInfoEditCommand>.Handle(ShowUnitProjectInfoEditCommand command)
        {
            // Profile editing always starts with every item listed.
            ShowProjectSetting(false);
        }

        /// <summary>
        /// 工程概况：当前单位工程的链接设置；改过的内容存入单位工程设置，再刷新单位工程的数据
        /// </summary>
        private void ShowProjectSetting(bool onlyFilled)
        {
            // Fails before any dialog opens when no unit project is current.
            var unitProject = _commandSender.SendAndGetResult<UnitProjectModel, GetCurrentUnitProjectCommand>(new GetCurrentUnitProjectCommand(), m => m.ReturnUnitProject);
            if (unitProject == null)
            {
                throw new BizException("请先选择单位工程");
            }
            // Bound to the project Id read now, so a later change of current project does not
            // redirect saves.
            var settingAccess = new DefaultUnitProjectSettingAccess(_commandSender, unitProject.Id);
            // 逐项取内容读的是已载入的设置，所以先载入
            settingAccess.GetItems();
            // Shared by both dialogs; settings are saved before the refresh so the refreshed data
            // reflects them, and the notice comes last.
            System.Action<Form, Dictionary<string, string>> save = (form, data) =>
            {
                settingAccess.SaveItems(data);
                _commandSender.Send(new Commands.UnitProjects.RefreshDataCommand());
                _commandSender.Send(new ShowNotifyCommand { Content = "保存成功" });
            };

            _mainForm.Invoke(() =>
            {
                // The trailing callback opens a second dialog with the filter off but the same
                // reader and save action, so edits there follow the same save path.
                using (var form = new FormWbs1.ProjectSettingDialog(FormWbs1.ProjectSettingDialog.TableType.GongLu, "工程概况", onlyFilled, settingAccess.GetItem, save, onlyFilled,
                    () =>
                    {
                        using (var allForm = new FormWbs1.ProjectSettingDialog(FormWbs1.ProjectSettingDialog.TableType.GongLu, "工程概况", false, settingAccess.GetItem, save))
                        {
                            allForm.StartPosition = FormStartPosition.CenterScreen;
                            // Owned by the main form rather than the outer dialog.
                            allForm.ShowDialog(_mainForm);
                        }
                    }))
                {
                    form.StartPosition = FormStartPosition.CenterScreen;
                    form.ShowDialog(_mainForm);
                }
            });
        }
    }
}
