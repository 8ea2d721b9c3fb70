using System.IO;

namespace SyroRex.Utils
{
    /// <summary>
    /// 文件和路径帮助类
    /// </summary>
    public static class IOUtils
    {
        /// <summary>
        /// 合并多段路径，同 Path.Combine
        /// </summary>
        public static string PathCombine(params string[] paths)
        {
            return Path.Combine(paths);
        }

        /// <summary>
        /// 文件所在的文件夹不存在时创建它
        /// </summary>
        public static void CreateDirectoryForFileIfNot(string filePath)
        {
            string directory = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }
    }
}
