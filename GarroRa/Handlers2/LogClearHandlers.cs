/*
 * Deletes old dated log folders on a background thread started by the constructor. After a
 * two-minute delay, each pass scans day folders 8 to 99 days back, deletes their files and then
 * the folders, logs any failure and sleeps ten minutes.
 */
using SyroRex;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using AppContext = SyroRex.AppContext;

namespace GarroRa.Handlers2
{
    /// <summary>
    /// 日志清理处理器
    /// </summary>
    class LogClearHandlers
    {
        //批量清理大小
        private const int BatchClearSize = 100;

        /// <summary>
        /// 线程处理
        /// </summary>
        /// <param name="state"></param>
        private void ClearTempFiles(object state)
        {
            var logger = AppContext.Container.GetObject<ILogFactory>().Create<LogClearHandlers>();
            Thread.Sleep(120000);
            while (true)
            {
                try
                {
                    var files = new List<string>();
                    var directorys = new List<string>();
                    // Starting at 8 keeps the folders for today and the seven days before it; on
                    // day D the scan runs from D-8 to D-99 and builds each path as log/yyyyMMdd
                    // under the startup folder.
                    for (var i = 8; i < BatchClearSize; i++)
                    {
                        var days = DateTime.Now.Date.AddDays(-1 * i);
                        var path = IOUtils.PathCombine(Application.StartupPath, "log", days.ToString("yyyyMMdd"));
                        if (Directory.Exists(path))
                        {
                            //确定日志文件
                            var nsFiles = Directory.GetFiles(path);
                            if(nsFiles.Length > 0)
                            {
                                files.AddRange(nsFiles);
                            }

                            directorys.Add(path);
                        }

                        // This is checked only after a whole day's files are added, so one large
                        // folder can push the list past 100; older folders are left for a later
                        // pass.
                        if (files.Count >= BatchClearSize)
                        {
                            break;
                        }
                    }

                    foreach (var path in files.Take(BatchClearSize))
                    {
                        File.Delete(path);
                    }
                    foreach (var path in directorys)
                    {
                        // The recursive delete also removes any files in a gathered folder that
                        // the 100-file limit above skipped.
                        Directory.Delete(path,true);
                    }
                }
                catch (Exception ex)
                {
                    logger.Error($"LogClearHandlers error", ex);
                }

                Thread.Sleep(600000); //10分钟清理一次
            }
        }

        public LogClearHandlers()
        {
            var thread = new Thread(new ParameterizedThreadStart(this.ClearTempFiles));
            // As a background thread it does not keep the process alive when the application
            // exits.
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
