using SyroRex.Bus;

namespace GarroRa.Commands2.Projects
{
    /// <summary>
    /// 设置当前单位工程。
    /// </summary>
    class SetCurrentUnitProjectCommand : Command
    {
        /// <summary>
        /// 单位工程标识。
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        /// 单位工程名称。
        /// </summary>
        public string Name { get; set; }
    }
}
