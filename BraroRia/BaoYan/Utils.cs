/*
 * Reports whether the cell holds a non-empty "global_baoyan_data" variable, the same one
 * BaoYanModel reads and writes.
 */
namespace BraroRia.BaoYan
{
    public class Utils
    {
        public static bool IsV2BaoYan(AxCELL50LibU.AxCell cell)
        {
            string setting = null;
            if (cell.GetStringVar("global_baoyan_data", ref setting))
            {
                if (!string.IsNullOrEmpty(setting))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
