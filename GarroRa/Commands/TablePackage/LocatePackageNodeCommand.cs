using SyroRex.Delegates;

namespace GarroRa.Commands.TablePackage
{
    // 定位表格包树中的节点
    internal class LocatePackageNodeCommand : SyroRex.Bus.Command
    {
        // 表格包ID
        public long PackageId { get; set; }

        // 目标节点ID，有的话定位的时候展开包节点里的树型结构
        public long? MbNodeId { get; set; }

        // 官方范本，如果MbNodeId = null则忽略此项属性，否则需要设置官方范本才有效
        public bool? OfficialMb { get; set; }

        // 定位成功之后的动作
        public XAction SuccessAction { get; set; }

        // 没有定位到元素的时候的动作
        public XAction NotFoundAction { get; set; }
    }
}
