/*
 * Bus command that submits signature Xml, table Json and TbXml for form InfoId; ReturnStatus
 * reports the outcome.
 */
namespace GarroRa.Commands.Apis.Signature
{
    /// <summary>
    /// Its StatusModel matches SetSignSettingCommand.StatusModel in shape but is a separate type,
    /// so values cannot be assigned across.
    /// </summary>
    internal class SubmitSignCommand : SyroRex.Bus.Command
    {
        //表格ID
        public long InfoId { get; set; }
        //是否是提交流转
        public bool IsSubmitFlow { get; set; }
        //返回—提交状态信息
        public StatusModel ReturnStatus { get; set; }
        //签章信息
        public string Xml { get; set; }
        //表格数据
        public string Json { get; set; }

        public string TbXml { get; set; }

        //状态信息模型
        public class StatusModel
        {
            //失败
            public const int FAILED = 0;
            //成功
            public const int SUCCESSED = 1;
            //代码
            public int Code { get; set; }
            //消息
            public string Message { get; set; }
        }
    }
}
