namespace GarroRa.Commands.Apis.Signature
{
    //是否允许签章流转
    internal class GetSubmittableStatusCommand : SyroRex.Bus.Command
    {
        //参数--工程ID
        public long UnitProjectId { get; set; }
        //参数--检验批节点ID
        public long MbNodeId { get; set; }
        //返回—是否允许签章流转
        public bool ReturnSubmittable { get; set; }
    }
}
