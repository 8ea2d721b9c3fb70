using System.IO;

namespace SyroRex.Utils
{
    /// <summary>
    /// 路径帮助类
    /// </summary>
    public static class PathUtils
    {
        /// <summary>
        /// 系统临时文件夹下的文件路径
        /// </summary>
        public static string GetTempPath(string fileName)
        {
            return Path.Combine(Path.GetTempPath(), fileName);
        }
    }
}
