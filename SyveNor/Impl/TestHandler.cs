/*
 * Implements ITableHandler in the same shape as Test2Handler, with the label "测试处理1" so the two
 * entries differ by Name.
 */
using AxCELL50LibU;
using SyveNor;

namespace SyveNor.Impl
{
    class TestHandler:ITableHandler
    {
        public string Name
        {
            get
            {
                return "测试处理1";
            }
        }

        public void Handle(AxCell cell, InfoCellFileType type, string part, string mbTitle, string mbNumber)
        {
            
        }
    }
}
