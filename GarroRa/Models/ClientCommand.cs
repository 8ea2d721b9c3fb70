namespace GarroRa.Models
{
    /// <summary>
    /// 客户端指令(服务器下发或工具栏按钮携带)
    /// </summary>
    public class ClientCommand
    {
        /// <summary>
        /// 指令代码，取值见 ServerCommands.CommandCodes
        /// </summary>
        public string CommandCode { get; set; }

        /// <summary>
        /// 指令参数
        /// </summary>
        public string CommandParameter { get; set; }
    }
}
