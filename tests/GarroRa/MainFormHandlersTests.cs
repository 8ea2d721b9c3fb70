using System.Windows.Forms;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Identities;
using GarroRa.Handlers2;
using SyroRex.Bus.Impls;
using SyroRex.Exceptions;
using Xunit;

namespace NYCCPApp.Tests.GarroRa
{
    [Collection("AppContext")]
    public class MainFormHandlersTests
    {
        [Fact]
        public void ManagerWindows_RefusedToNonManager()
        {
            var bus = GarroRaStart.NewBus();
            bus.Register(new IdentityHandlers());
            bus.Register(new MainFormHandlers(new Form(), true));
            bus.Send(new UpdatePermissionCommand { IsManager = false });

            Assert.Equal("权限不足", Assert.Throws<BizException>(() => bus.Send(new ShowUserTableMbManagerFormCommand())).Message);
            Assert.Equal("权限不足", Assert.Throws<BizException>(() => bus.Send(new ShowBaoYanDanMbManagerFormCommand())).Message);
        }
    }
}
