/*
 * Supplies an ITableHandler whose Name is the fixed label "测试处理2"; Handle takes the cell and
 * template details and returns without using them.
 */
using AxCELL50LibU;
using SyveNor;

namespace SyveNor.Impl
{
    class Test2Handler:ITableHandler
    {
        #region ITableHandler 成员

        public string Name
        {
            get
            {
                return "测试处理2";
            }
        }

        public void Handle(AxCell cell, InfoCellFileType type, string part, string mbTitle, string mbNumber)
        {
        }

        #endregion
    }
}
