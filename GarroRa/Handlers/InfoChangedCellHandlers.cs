/*
 * Keeps a persisted outbox of changed cell files for one project and uploads them in the
 * background. A save writes the bytes to a new GUID-named file, marks older entries for the same
 * info id and cell type as Deleted, and adds a ChangedFileModel to _list and _commonQueue. The
 * constructor starts four endless background threads. SyncTask makes first upload attempts and
 * moves failures to _failQueue, and SyncTask2 retries those failures. SaveTask writes _list to
 * JSON when _listChanged is set, and ClearTask deletes the files and entries flagged Deleted.
 * _listLocker guards the list, both queues and the dirty flag, and two AutoResetEvents wake the
 * save and sync threads early.
 */
using SyroRex;
using SyroRex.Bus;
using SyroRex.Extensions;
using SyroRex.Ioc;
using SyroRex.Logging;
using SyroRex.Utils;
using GarroRa.Commands.Apis.Info;
using GarroRa.Commands.InfoChangedCells;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Models;
using GarroRa.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using SyroRex.Delegates;
using AppContext = SyroRex.AppContext;
using PathUtils = GarroRa.Utils.PathUtils;
using UpdateCellCommand = GarroRa.Commands2.InfoDatas.UpdateCellCommand;

namespace GarroRa.Handlers
{
    class InfoChangedCellHandlers :
        ICommandHandler<GetFileDataCommand>,
        ICommandHandler<SaveFileDataCommand>,
        ICommandHandler<RemoveFileDataCommand>,
        ICommandHandler<GetFileCountCommand>,
        ICommandHandler<GetFileFolderLastUploadTimeCommand>
    {
        long _projectId;
        /// <summary>
        /// Holds every tracked entry, both pending and Deleted, and is persisted as JSON. The
        /// queues hold the same objects, so setting Deleted through the list is also seen by a
        /// queued entry. Entries leave the list only in ClearTask.
        /// </summary>
        List<ChangedFileModel> _list = new List<ChangedFileModel>();
        /// <summary>
        /// Entries not yet attempted in this run, consumed by SyncTask.
        /// </summary>
        Queue<ChangedFileModel> _commonQueue = new Queue<ChangedFileModel>();
        /// <summary>
        /// Entries whose upload failed at least once (SubmitTimes &gt; 0), retried by SyncTask2
        /// until they succeed or are marked Deleted.
        /// </summary>
        Queue<ChangedFileModel> _failQueue = new Queue<ChangedFileModel>();
        object _listLocker = new object();
        /// <summary>
        /// 信息项ID >> 本次运行中最后一次上传成功的时间
        /// </summary>
        Dictionary<long, DateTime> _lastUploadTimes = new Dictionary<long, DateTime>();
        /// <summary>
        /// Captured once in the constructor; the services below are resolved from it on every
        /// access.
        /// </summary>
        IContainer _container;
        ICommandSender _commandSender => _container.GetObject<ICommandSender>();
        IEventPublisher _eventPublisher => _container.GetObject<IEventPublisher>();
        ILogFactory _logFactory => _container.GetObject<ILogFactory>();
        /// <summary>
        /// Signaled whenever the list changes so SaveTask writes before its 3000 ms timeout runs
        /// out.
        /// </summary>
        AutoResetEvent _saveTaskResetEvent = new AutoResetEvent(false);
        /// <summary>
        /// Signaled by a save so that SyncTask leaves its empty-queue wait at once.
        /// </summary>
        AutoResetEvent _syncTaskResetEvent = new AutoResetEvent(false);
        /// <summary>
        /// Dirty flag read by SaveTask; handlers and worker threads set it under _listLocker.
        /// </summary>
        bool _listChanged = false;
        /// <summary>
        /// Delays in milliseconds. They are shared by several loops: for example
        /// SaveTaskWaitMilliSeconds is also SyncTask's start-up delay and SyncTask2's idle sleep.
        /// </summary>
        const int ErrorWaitMilliSeconds = 2000;
        const int SaveTaskWaitMilliSeconds = 3000;
        const int ClearTaskWaitMilliSeconds = 10000;
        const int SyncEmptyWaitMilliSeconds = 3000;

        #region 队列
        /// <summary>
        /// Returns the persisted list. A missing file gives an empty list, and so does JSON that
        /// deserializes to null.
        /// </summary>
        List<ChangedFileModel> GetList(long projectId)
        {
            var path = GetChangeCellListPath(projectId);
            if (File.Exists(path))
            {
                var getText = File.ReadAllText(path, System.Text.Encoding.UTF8);
                return JsonConvert.DeserializeObject<List<ChangedFileModel>>(getText)
                    ?? new List<ChangedFileModel>();
            }
            else
            {
                return new List<ChangedFileModel>();
            }
        }

        /// <summary>
        /// Resolves the V2 list path and moves a file from the old location there on first use.
        /// Both GetList and SaveList call this, so the migration runs on whichever comes first.
        /// Once the new file exists, the old path is no longer looked at.
        /// </summary>
        private string GetChangeCellListPath(long projectId)
        {
            //原文件路径
            var oldPath = PathUtils.GetChangeCellListPathOld(projectId);
            //新文件路径
            var newPath = PathUtils.GetChangeCellListPathV2(projectId);

            //如果新路径已经存在
            //则直接使用新路径
            if (File.Exists(newPath))
            {
                return newPath;
            }

            //如果新路径不存在
            //则需要创建目录
            IOUtils.CreateDirectoryForFileIfNot(newPath);

            //如果旧路径存在
            //则复制到新路径并删除
            if (File.Exists(oldPath))
            {
                File.Move(oldPath, newPath);
            }
            return newPath;
        }

        void SaveList(long projectId, List<ChangedFileModel> list)
        {
            var path = GetChangeCellListPath(projectId);
            IOUtils.CreateDirectoryForFileIfNot(path);
            // A null list is written as an empty JSON array, so a later GetList never needs to
            // handle a missing array.
            File.WriteAllText(path, JsonConvert.SerializeObject(list ?? new List<ChangedFileModel>()), System.Text.Encoding.UTF8);
        }

        /// <summary>
        /// Uploads the current bytes of one entry through UpdateCellCommand. A missing backing file
        /// returns silently, and the callers then count the entry as a success. Exceptions from
        /// Send reach the caller, which decides whether to retry. The upload time is recorded,
        /// keyed by InfoId, only after Send returns.
        /// </summary>
        void SyncToServer(ChangedFileModel file)
        {
            var path = PathUtils.GetChangeCellPath(_projectId, file.Id);
            if (!File.Exists(path))
            {
                return;
            }
            var fileData = File.ReadAllBytes(path);
            _commandSender.Send(new UpdateCellCommand()
            {
                InfoId = file.InfoId,
                CellFileType = file.CellFileType,
                CellData = fileData
            });
            // Guarded by its own lock rather than _listLocker, so reading upload times does not
            // wait on queue or list work.
            lock (_lastUploadTimes)
            {
                _lastUploadTimes[file.InfoId] = DateTime.Now;
            }
        }

        /// <summary>
        /// Worker for first attempts. The entry is dequeued under the lock, but the upload itself
        /// runs outside it, so a slow server does not block the save, remove and get handlers.
        /// </summary>
        void SyncTask()
        {
            var logger = _logFactory.Create("NYCCPApp.Handlers.InfoChangedCellHandlers.SyncTask");
            Thread.Sleep(SaveTaskWaitMilliSeconds);
            while (true)
            {
                try
                {
                    ChangedFileModel file = null;
                    lock (_listLocker)
                    {
                        if (_commonQueue.Count > 0)
                        {
                            file = _commonQueue.Dequeue();
                        }
                        else
                        {
                            file = null;
                        }
                    }
                    if (file != null)
                    {
                        logger.Info($"get a file,projectId:{_projectId} id:{file.Id} infoId:{file.InfoId} type:{file.CellFileType} dt:{file.DateTime}");
                        bool success;
                        try
                        {
                            SyncToServer(file);
                            success = true;
                        }
                        catch (Exception ex)
                        {
                            success = false;
                            logger.Error("sync error, id:" + file.Id, ex);
                        }
                        lock (_listLocker)
                        {
                            // An entry marked Deleted while it was uploading, by a newer save or a
                            // remove, is left as it is: it is neither retried nor marked dirty
                            // again. Success sets Deleted so ClearTask can later drop the file and
                            // the entry. Failure increments SubmitTimes and hands the entry to
                            // SyncTask2.
                            if (!file.Deleted)
                            {
                                if (success)
                                {
                                    file.Deleted = true;
                                }
                                else
                                {
                                    file.SubmitTimes += 1;
                                    _failQueue.Enqueue(file);
                                }
                                _listChanged = true;
                                _saveTaskResetEvent.Set();
                            }
                        }
                    }
                    else
                    {
                        // With nothing queued, the thread waits on _syncTaskResetEvent: a save
                        // wakes it at once, and otherwise it polls every 3000 ms.
                        _syncTaskResetEvent.WaitOne(SyncEmptyWaitMilliSeconds);
                    }
                }
                catch (Exception ex)
                {
                    logger.Error("do error", ex);
                    _syncTaskResetEvent.WaitOne(ErrorWaitMilliSeconds);
                }
            }
        }

        /// <summary>
        /// Retry worker for _failQueue. Before uploading it sends CheckInfoExistsCommand. If the
        /// info no longer exists or the entry is already Deleted, the entry is counted as a success
        /// without uploading, so it is dropped instead of retried. A failed entry goes to the tail
        /// of the queue with SubmitTimes incremented.
        /// </summary>
        void SyncTask2()
        {
            var logger = _logFactory.Create("NYCCPApp.Handlers.InfoChangedCellHandlers.SyncTask2");
            Thread.Sleep(SyncEmptyWaitMilliSeconds);
            while (true)
            {
                try
                {
                    ChangedFileModel file = null;
                    lock (_listLocker)
                    {
                        if (_failQueue.Count > 0)
                        {
                            file = _failQueue.Dequeue();
                        }
                        else
                        {
                            file = null;
                        }
                    }
                    if (file != null)
                    {
                        logger.Info($"get a file,projectId:{_projectId} id:{file.Id} infoId:{file.InfoId} type:{file.CellFileType} dt:{file.DateTime} SubmitTimes:{file.SubmitTimes}");
                        bool success;
                        bool exists;
                        try
                        {
                            exists = _commandSender.SendAndGetResult<bool, CheckInfoExistsCommand>(
                                new CheckInfoExistsCommand() { InfoId = file.InfoId }, m => m.ReturnExists);
                            if (exists && !file.Deleted)
                            {
                                SyncToServer(file);
                                success = true;
                            }
                            else
                            {
                                success = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            success = false;
                            logger.Error("sync error, id:" + file.Id, ex);
                        }
                        lock (_listLocker)
                        {
                            if (!file.Deleted)
                            {
                                if (success)
                                {
                                    file.Deleted = true;
                                }
                                else
                                {
                                    file.SubmitTimes += 1;
                                    _failQueue.Enqueue(file);
                                }
                                _listChanged = true;
                                _saveTaskResetEvent.Set();
                            }
                        }
                        if (!success)
                        {
                            // Waits 2000 ms outside the list lock, so the other threads and the
                            // save and remove handlers are not paused.
                            Thread.Sleep(ErrorWaitMilliSeconds);
                        }
                    }
                    else
                    {
                        // The idle wait is a plain sleep; no event wakes this thread early.
                        Thread.Sleep(SaveTaskWaitMilliSeconds);
                    }
                }
                catch (Exception ex)
                {
                    logger.Error("do error", ex);
                    Thread.Sleep(ErrorWaitMilliSeconds);
                }
            }
        }

        /// <summary>
        /// Persists _list whenever the dirty flag is set. It waits up to 3000 ms or until signaled,
        /// once before the loop and again at the top of each pass.
        /// </summary>
        void SaveTask()
        {
            var logger = _logFactory.Create("NYCCPApp.Handlers.InfoChangedCellHandlers.SaveTask");
            _saveTaskResetEvent.WaitOne(SaveTaskWaitMilliSeconds);
            while (true)
            {
                _saveTaskResetEvent.WaitOne(SaveTaskWaitMilliSeconds);
                try
                {
                    if (_listChanged)
                    {
                        SaveList(_projectId, _list);
                        lock (_listLocker)
                        {
                            // The flag is cleared only after SaveList returns. A write that throws
                            // therefore leaves it set, and the save is tried again on a later
                            // pass.
                            _listChanged = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Error("doerror", ex);
                    _saveTaskResetEvent.WaitOne(ErrorWaitMilliSeconds);
                }
            }
        }

        /// <summary>
        /// Every 10000 ms, collects the entries flagged Deleted, deletes each backing file if
        /// present and removes the entry from _list. It then marks the list dirty and signals
        /// SaveTask so the JSON stops listing them.
        /// </summary>
        void ClearTask()
        {
            var logger = _logFactory.Create("NYCCPApp.Handlers.InfoChangedCellHandlers.SaveTask");
            Thread.Sleep(ClearTaskWaitMilliSeconds);
            while (true)
            {
                try
                {
                    List<ChangedFileModel> list;
                    lock (_listLocker)
                    {
                        list = _list.XFindAll(m => m.Deleted);
                    }
                    if(list?.Count > 0)
                    {
                        foreach (var item in list)
                        {
                            var path = PathUtils.GetChangeCellPath(_projectId, item.Id);
                            if (File.Exists(path))
                            {
                                File.Delete(path);
                            }
                            lock (_listLocker)
                            {
                                _list.Remove(item);
                            }
                        }
                        lock (_listLocker)
                        {
                            _listChanged = true;
                        }
                        _saveTaskResetEvent.Set();
                    }
                    Thread.Sleep(ClearTaskWaitMilliSeconds);
                }
                catch (Exception ex)
                {
                    logger.Error("do error", ex);
                    Thread.Sleep(ErrorWaitMilliSeconds);
                }
            }
        }

        /// <summary>
        /// One saved version of a cell file. Id is the GUID that names its file under
        /// GetChangeCellPath, and DateTime picks the newest version. Deleted means superseded,
        /// removed or uploaded, and so ready for ClearTask. SubmitTimes counts failed uploads and
        /// decides which queue the entry rejoins on load.
        /// </summary>
        class ChangedFileModel
        {
            public string Id { get; set; }
            public long InfoId { get; set; }
            public InfoCellFileType CellFileType { get; set; }
            public DateTime DateTime { get; set; }
            public bool Deleted { get; set; }
            public int SubmitTimes { get; set; }
        }
        #endregion
        /// <summary>
        /// Loads the persisted list and puts each entry not yet Deleted back in a queue. An entry
        /// with SubmitTimes &gt; 0 goes to _failQueue, otherwise to _commonQueue. Each instance
        /// then starts its own four background threads, which run for the life of the process;
        /// being background threads, they do not keep it alive.
        /// </summary>
        public InfoChangedCellHandlers(long projectId)
        {
            _container = AppContext.Container;
            _projectId = projectId;
            _list = GetList(projectId);
            foreach (var item in _list.XFindAll(m => !m.Deleted))
            {
                if (item.SubmitTimes > 0)
                {
                    _failQueue.Enqueue(item);
                }
                else
                {
                    _commonQueue.Enqueue(item);
                }
            }

            //开始保存队列
            new Thread(SyncTask) { IsBackground = true }.Start();
            new Thread(SyncTask2) { IsBackground = true }.Start();
            new Thread(SaveTask) { IsBackground = true }.Start();
            new Thread(ClearTask) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Returns the bytes of the newest version for the command's InfoId and CellFileType, but
        /// only while it is still pending. For example, after two saves for one info id and type,
        /// the first is already Deleted, and the second is returned until its upload marks it
        /// Deleted too. Any early return leaves ReturnFileData unset.
        /// </summary>
        public void Handle(GetFileDataCommand command)
        {
            //获取对应的最后修改的文件
            var file = _list.XFindAll(m =>
                 m.InfoId == command.InfoId
                 && m.CellFileType == command.CellFileType)
                .OrderByDesc(m => m.DateTime)
                .FirstOrDefault();
            if (file == null)
            {
                return;
            }
            //如果文件已有服务端已经保存的，则说明文件已保存到服务端
            //所以直接返回null
            if (file.Deleted)
            {
                return;
            }
            //获取文件所在路径
            var path = PathUtils.GetChangeCellPath(_projectId, file.Id);
            if (!File.Exists(path))
            {
                return;
            }
            command.ReturnFileData = File.ReadAllBytes(path);
        }

        /// <summary>
        /// Null or empty data is rejected. Otherwise the bytes are stored as given, without
        /// encryption, and queued for upload.
        /// </summary>
        public void Handle(SaveFileDataCommand command)
        {
            if (command.FileData == null
                || command.FileData.Length == 0)
            {
                throw new ArgumentNullException(nameof(command.FileData));
            }

            //将上次保存的文件状态设置为Deleted
            //目前设置为处理一次，更新模块当前需求不需要处理多个已修改的问题
            var list = _list.XFindAll(m =>
                 m.InfoId == command.InfoId
                 && m.CellFileType == command.CellFileType);
            // Earlier versions of the same info id and type are only flagged here; ClearTask
            // deletes their files later.
            if (list?.Count > 0)
            {
                lock (_listLocker)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        var item = list[i];
                        item.Deleted = true;
                    }
                    _listChanged = true;
                }
                _saveTaskResetEvent.Set();
            }

            //保存文件
            var id = Guid.NewGuid().ToString();
            var path = PathUtils.GetChangeCellPath(_projectId, id);
            IOUtils.CreateDirectoryForFileIfNot(path);
            File.WriteAllBytes(path, command.FileData);
            lock (_listLocker)
            {
                var file = new ChangedFileModel()
                {
                    Id = id,
                    InfoId = command.InfoId,
                    CellFileType = command.CellFileType,
                    DateTime = DateTime.Now
                };
                _list.Add(file);
                // The new entry is added both to the persisted list and as a first attempt for
                // SyncTask. The two signals below wake the saver and the uploader right away.
                _commonQueue.Enqueue(file);
                _listChanged = true;
            }
            _saveTaskResetEvent.Set();
            _syncTaskResetEvent.Set();
        }

        /// <summary>
        /// Flags every entry for the info id and type as Deleted, so pending uploads of them are
        /// skipped and ClearTask removes their files. Nothing is added, and the sync thread is not
        /// woken. When no entry matches, nothing changes.
        /// </summary>
        public void Handle(RemoveFileDataCommand command)
        {
            //将上次保存的文件状态设置为Deleted
            var list = _list.XFindAll(m =>
                 m.InfoId == command.InfoId
                 && m.CellFileType == command.CellFileType);
            if (list?.Count > 0)
            {
                lock (_listLocker)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        var item = list[i];
                        item.Deleted = true;
                    }
                    _listChanged = true;
                    _saveTaskResetEvent.Set();
                }
            }
        }

        public void Handle(GetFileCountCommand command)
        {
            // Counts pending entries across all info ids and cell types of the project.
            command.ReturnAmount = _list.XFindAll(m => !m.Deleted).Count;
        }

        /// <summary>
        /// Gives the time of the last successful upload in this run as local time in "yyyy-MM-dd
        /// HH:mm:ss" form. FileFolderId is looked up against the InfoId keys written by
        /// SyncToServer. With no upload yet, ReturnTime is left unset.
        /// </summary>
        public void Handle(GetFileFolderLastUploadTimeCommand command)
        {
            lock (_lastUploadTimes)
            {
                if (_lastUploadTimes.TryGetValue(command.FileFolderId, out var time))
                {
                    command.ReturnTime = time.ToString("yyyy-MM-dd HH:mm:ss");
                }
            }
        }
    }
}
