/*
 * Carries a TableId string, paired with GetDefaultBydCommand's ReturnTableId.
 */
namespace GarroRa.Commands.AppDatas
{
    internal class SetDefaultBydCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 表格ID
        /// </summary>
        public string TableId { get; set; }
    }
}
