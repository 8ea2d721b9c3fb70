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
using GarroRa.Forms;
using GarroRa.Forms.MbManager;
using GarroRa.Models;
using System.Windows.Forms;

namespace GarroRa.Handlers2
{
    /// <summary>
    /// Each command opens one modal template-manager window.
    /// </summary>
    internal class MainFormHandlers :
        HandlerBase,
        ICommandHandler<ShowUserTableMbManagerFormCommand>,
        ICommandHandler<ShowBaoYanDanMbManagerFormCommand>
    {
        private Form _mainForm;
        private IContainer _container;

        /// <summary>
        /// Services are resolved from the container on each access rather than cached, so the
        /// dialog gets whatever the container returns at the time it opens.
        /// </summary>
        private ICommandSender _commandSender => _container.GetObject<ICommandSender>();
        private IEventPublisher _eventPublisher => _container.GetObject<IEventPublisher>();
        private ILogFactory _logFactory => _container.GetObject<ILogFactory>();
        private IWebViewFactory _webViewFactory => _container.GetObject<IWebViewFactory>();

        private bool _isAdmin;

        public MainFormHandlers(Form mainForm, bool isAdmin)
        {
            _container = AppContext.Container;
            _isAdmin = isAdmin;
            _mainForm = mainForm;
        }

        void ICommandHandler<ShowUserTableMbManagerFormCommand>.Handle(ShowUserTableMbManagerFormCommand command)
        {
            // The permission is fetched fresh on every command rather than taken from _isAdmin, so
            // being an admin alone does not open this window.
            var permission = _commandSender.SendAndGetResult<PermissionModel, GetPermissionCommand>(new GetPermissionCommand(), m => m.ReturnPermission);
            if (!permission.IsManager)
            {
                throw new BizException("权限不足");
            }

            // Marshals onto the main form's UI thread, since the handler may run on a worker
            // thread; Invoke blocks the caller until the dialog closes.
            _mainForm.Invoke(() =>
            {
                using (var form = new UserTableMbManager(_commandSender, _eventPublisher, _logFactory, _webViewFactory, _isAdmin))
                {
                    form.StartPosition = FormStartPosition.CenterScreen;
                    form.WindowState = FormWindowState.Maximized;
                    // Modal over the main form; the using block disposes the dialog after it
                    // closes, because ShowDialog does not dispose it.
                    form.ShowDialog(_mainForm);
                }
            });
        }

        void ICommandHandler<ShowBaoYanDanMbManagerFormCommand>.Handle(ShowBaoYanDanMbManagerFormCommand command)
        {
            // Same manager check as the user-table window; a non-manager gets a BizException
            // before any UI is touched.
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
    }
}
