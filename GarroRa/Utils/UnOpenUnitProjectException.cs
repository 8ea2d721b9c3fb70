using SyroRex.Exceptions;

namespace GarroRa.Utils
{
    /// <summary>
    /// 没有打开单位工程时做需要单位工程的操作
    /// </summary>
    class UnOpenUnitProjectException : BizException
    {
        public UnOpenUnitProjectException() : base("请先打开单位工程")
        {
        }
    }
}
