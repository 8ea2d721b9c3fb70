namespace GarroRa.Commands.TablePackage
{
    /// <summary>
    /// 是否启用添加表格包
    /// </summary>
    public class StartAddingPackageCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 启用状态
        /// </summary>
        public bool Enabled { get; set; }
    }
}
