using AxCELL50LibU;
using SyroRex.Bus;
using SyroRex.Delegates;

namespace GarroRa.Commands.Common
{
    /// <summary>
    /// 把单元格中各链接的设定内容写入以链接编码命名的字符串变量。
    /// </summary>
    class SetLinkContentVarsCommand : Command
    {
        public AxCell Cell { get; set; }

        /// <summary>
        /// 链接编码 >> 该链接的设定内容（没有设定时为null，变量不写）
        /// </summary>
        public XFunc<string, string> GetDisableContentFunc { get; set; }

        /// <summary>
        /// 表格是否可编辑；不可编辑时不改动单元格
        /// </summary>
        public bool AllowEdit { get; set; }

        public SetLinkContentVarsCommand(AxCell cell, XFunc<string, string> getDisableContentFunc, bool allowEdit)
        {
            Cell = cell;
            GetDisableContentFunc = getDisableContentFunc;
            AllowEdit = allowEdit;
        }
    }
}
