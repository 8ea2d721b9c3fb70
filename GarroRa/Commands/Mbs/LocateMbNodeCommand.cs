using SyroRex.Delegates;

namespace GarroRa.Commands.Mbs
{
    // 定位检验批节点（官方范本，企业自建）
    public class LocateMbNodeCommand : SyroRex.Bus.Command
    {
        // 节点是否是企业自建
        public bool IsSel { get; set; }

        // 节点ID
        public long NodeId { get; set; }

        // 定位成功之后的动作
        public XAction SuccessAction { get; set; }

        // 没有定位到元素的时候的动作
        public XAction NotFoundAction { get; set; }
    }
}
