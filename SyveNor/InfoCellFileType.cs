/*
 * Lists the file kinds passed to ITableHandler.Handle, with explicit numeric values that do not
 * follow declaration order.
 */
namespace SyveNor
{
    public enum InfoCellFileType
    {
        Table=1,YuanShi=3,BaoYan=2,
    }
}
