using System;
using System.Diagnostics;
using System.IO;
using System.Management;

namespace SyroRex.Utils
{
    /// <summary>
    /// 本机相关的帮助类
    /// </summary>
    public static class ComputerUtils
    {
        /// <summary>
        /// 存放临时文件的文件夹（系统临时文件夹）
        /// </summary>
        public static string GetTemplatePath()
        {
            return Path.GetTempPath();
        }

        /// <summary>
        /// 打开文件所在的文件夹：Windows 下用资源管理器并选中该文件，其他系统打开文件夹
        /// </summary>
        public static void OpenFolderAndSelectFile(string filePath)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                Process.Start("explorer.exe", "/select,\"" + filePath + "\"");
            }
            else
            {
                Process.Start("xdg-open", "\"" + Path.GetDirectoryName(filePath) + "\"");
            }
        }

        /// <summary>
        /// 第一个处理器的 ProcessorId（WMI），取不到时为 null。不支持 WMI 的系统上抛出异常
        /// </summary>
        public static string GetFirstCpuNumber()
        {
            return GetFirstWmiValue("SELECT ProcessorId FROM Win32_Processor", "ProcessorId");
        }

        /// <summary>
        /// 第一个本地磁盘分区的卷序列号（WMI），取不到时为 null。不支持 WMI 的系统上抛出异常
        /// </summary>
        public static string GetFirstDiskNumber()
        {
            return GetFirstWmiValue("SELECT VolumeSerialNumber FROM Win32_LogicalDisk WHERE DriveType = 3", "VolumeSerialNumber");
        }

        private static string GetFirstWmiValue(string query, string propertyName)
        {
            using (var searcher = new ManagementObjectSearcher(query))
            using (ManagementObjectCollection results = searcher.Get())
            {
                foreach (ManagementBaseObject item in results)
                {
                    using (item)
                    {
                        var value = item[propertyName];
                        if (value != null)
                        {
                            return value.ToString().Trim();
                        }
                    }
                }
            }
            return null;
        }
    }
}
