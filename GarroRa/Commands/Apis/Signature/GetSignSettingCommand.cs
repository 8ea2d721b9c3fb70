/*
 * Bus command keyed by InfoId; the handler places the matching SignSettingModel in
 * ReturnSignSetting.
 */
using GarroRa.Models;

namespace GarroRa.Commands.Apis.Signature
{
    internal class GetSignSettingCommand : SyroRex.Bus.Command
    {
        //表格ID
        public long InfoId { get; set; }
        //返回—获取到的签章配置
        public SignSettingModel ReturnSignSetting { get; set; }
    }
}
