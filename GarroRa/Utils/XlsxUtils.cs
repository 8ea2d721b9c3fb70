using SyroRex.Bus;
using SyroRex.Utils;
using System.IO;

namespace GarroRa.Utils
{
    /// <summary>
    /// xlsx 文件帮助类
    /// </summary>
    class XlsxUtils
    {
        /// <summary>
        /// 把 Excel 文件数据写到 outputFile（目录不存在时创建，文件存在时覆盖）
        /// </summary>
        public static void WriteXlsxFile(byte[] excelData, ICommandSender commandSender, string outputFile)
        {
            IOUtils.CreateDirectoryForFileIfNot(outputFile);
            File.WriteAllBytes(outputFile, excelData);
        }
    }
}
