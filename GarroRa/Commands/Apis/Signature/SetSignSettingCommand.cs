/*
 * Bus command sending a SignSettingModel for form InfoId; ReturnStatus carries the result.
 */
using GarroRa.Models;

namespace GarroRa.Commands.Apis.Signature
{
    /// <summary>
    /// The nested StatusModel gives Code the values FAILED = 0 and SUCCESSED = 1, and it is a
    /// distinct type from SubmitSignCommand.StatusModel.
    /// </summary>
    internal class SetSignSettingCommand : SyroRex.Bus.Command
    {
        //表格ID
        public long InfoId { get; set; }
        //参数--签章配置模型
        public SignSettingModel SignSetting { get; set; }
        //返回—设置状态信息
        public StatusModel ReturnStatus { get; set; }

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
