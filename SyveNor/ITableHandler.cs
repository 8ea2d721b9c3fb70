namespace SyveNor
{
    /// <summary>
    /// 实现此接口的类将会显示在左侧二级属性列表中，
    /// 单击列表项右侧将会显示控制面板
    /// </summary>
    public interface ITableHandler
    {
        /// <summary>
        /// 导出工具的导出软件名
        /// </summary>
        string Name { get; }

        /// <summary>
        /// 使用报研软件的模板打开打印预览之后调用
        /// 此时应该创建控制面板
        /// </summary>
        void Handle(AxCELL50LibU.AxCell cell,InfoCellFileType type,string part,string mbTitle,string mbNumber);
    }
}
