/*
 * Hands out fresh temporary file paths and a per-day working folder under the template path's
 * nyccp subfolder, and purges old day folders in the background. Both handlers build the same
 * folder from today's date formatted as yyyyMMdd and create it on demand, so everything issued on
 * one day lands together. The constructor starts a background cleaner thread that deletes day
 * folders from two or more days back, so issued paths are meant to be used within that window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SyroRex.Bus;
using GarroRa.Commands2.TemplateFiles;

using SyroRex.Ioc;
using SyroRex.Extensions;
using SyroRex.Utils;
using SyroRex.Logging;
using System.Threading;


namespace GarroRa.Handlers2
{
    internal class TemplateFileHandlers :
        ICommandHandler<ApplyTemplatePathCommand>,
        ICommandHandler<ApplyTemplateDirectoryPathCommand>
    {
        /// <summary>
        /// Upper bound on day folders deleted in one cleaner pass; any others wait for the next
        /// hourly pass.
        /// </summary>
        const int BatchClearSize = 30;
        const string AppFolder = "nyccp";
        #region _container,_logFactory

        IContainer _container = null;
        ILogFactory _logFactory
        {
            get { return _container.GetObject<ILogFactory>(); }
        }
        #endregion

        #region ClearTempFiles
        /// <summary>
        /// Runs forever on the background thread. After a 5 second start delay it scans the folders
        /// for 2 to 99 days ago, deletes up to BatchClearSize of them recursively, then sleeps one
        /// hour (3600000 ms). Starting at i = 2 keeps today's and yesterday's folders. Any
        /// exception in a pass is logged and the loop carries on.
        /// </summary>
        void ClearTempFiles(object state)
        {            
            var logger = _logFactory.Create<TemplateFileHandlers>();
            Thread.Sleep(5000);
            while (true)
            {
                try
                {
                    var dirs = new List<string>();
                    for (int i = 2; i < 100; i++)
                    {
                        var date = DateTime.Now.Date.AddDays(-1 * i);
                        var dir = IOUtils.PathCombine(ComputerUtils.GetTemplatePath(), AppFolder, date.ToString("yyyyMMdd"));
                        if (Directory.Exists(dir))
                        {
                            dirs.Add(dir);
                        }
                    }

                    var clearDirs = dirs.Take(BatchClearSize);

                    foreach (var dir in clearDirs)
                    {
                        Directory.Delete(dir, true);
                    }
                }
                catch (Exception e)
                {
                    logger.Error("ClearTempFiles error",e);
                }
                Thread.Sleep(3600000);
            }
        }
        #endregion
        public TemplateFileHandlers()
        {
            _container = SyroRex.AppContext.Container;
            var cleaner = new Thread(new ParameterizedThreadStart(ClearTempFiles));
            cleaner.IsBackground = true;
            cleaner.Start();
        }

        /// <summary>
        /// Picks the extension from Extensions exactly as given, so it should carry its own dot.
        /// Otherwise it takes the extension from FileName, and falls back to .data. For example,
        /// FileName report.xlsx yields &lt;day folder&gt;/&lt;guid&gt;.xlsx, while a FileName with
        /// no extension gives a path with none. Only the path is returned; no file is created.
        /// </summary>
        public void Handle(ApplyTemplatePathCommand command)
        {
            string extension;
            if (!string.IsNullOrEmpty(command.Extensions))
            {
                extension = command.Extensions;
            }
            else if (!string.IsNullOrEmpty(command.FileName))
            {
                extension = Path.GetExtension(command.FileName);
            }
            else
            {
                extension = ".data";
            }

            var templateFolder = IOUtils.PathCombine(ComputerUtils.GetTemplatePath(), AppFolder, DateTime.Now.Date.ToString("yyyyMMdd"));

            if (!Directory.Exists(templateFolder))
            {
                Directory.CreateDirectory(templateFolder);
            }

            var returnFilePath = IOUtils.PathCombine(templateFolder, Guid.NewGuid().ToString() + extension);
            command.ReturnFilePath = returnFilePath;
        }

        public void Handle(ApplyTemplateDirectoryPathCommand command)
        {
            var templateFolder = IOUtils.PathCombine(ComputerUtils.GetTemplatePath(), AppFolder, DateTime.Now.Date.ToString("yyyyMMdd"));

            if (!Directory.Exists(templateFolder))
            {
                Directory.CreateDirectory(templateFolder);
            }
   
            command.ReturnDirectoryPath = templateFolder;
        }
    }
}
