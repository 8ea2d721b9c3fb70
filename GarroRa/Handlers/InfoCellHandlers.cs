/*
 * Keeps encrypted cell files for one project on disk, with each file id mapped to a path by
 * PathUtils.GetCellPath. Reads decrypt the stored bytes with SecurityHelper.DecryptCell. Saves
 * encrypt with SecurityHelper.EncryptCell version V1, write the result to a temporary path
 * obtained by sending ApplyTemplatePathCommand, copy it into place and then remove the temporary
 * file. Deletes remove the file only if it exists.
 */
using System.IO;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Securitys;
using SyroRex.Utils;
using GarroRa.Commands.InfoCells;
using GarroRa.Commands2.TemplateFiles;
using GarroRa.Utils;
using PathUtils = GarroRa.Utils.PathUtils;

namespace GarroRa.Handlers
{
    class InfoCellHandlers :
        ICommandHandler<GetFileDataCommand>,
        ICommandHandler<SaveFileDataCommand>,
        ICommandHandler<DeleteFileDataCommand>
    {
        /// <summary>
        /// Set once in the constructor; it selects the project folder that every handler in this
        /// class reads and writes.
        /// </summary>
        long _projectId;
        /// <summary>
        /// Resolved from the application container on each access rather than stored.
        /// </summary>
        ICommandSender _commandSender => AppContext.Container.GetObject<ICommandSender>();

        public InfoCellHandlers(long projectId)
        {
            _projectId = projectId;
        }

        public void Handle(GetFileDataCommand command)
        {
            var path = PathUtils.GetCellPath(command.FileId, _projectId);
            // A missing file returns without touching ReturnFileData, so the caller sees whatever
            // value the command already held.
            if (!File.Exists(path))
            {
                return;
            }
            var fileData = File.ReadAllBytes(path);
            command.ReturnFileData = SecurityHelper.DecryptCell(fileData);
        }

        /// <summary>
        /// Static, so copies are serialized across every instance and every project in the process,
        /// not just within one handler.
        /// </summary>
        static object _writeFileLocker = new object();
        public void Handle(SaveFileDataCommand command)
        {
            // Null and zero-length data are both rejected with ArgumentNullException before
            // anything is encrypted or written.
            if (command.FileData == null
                || command.FileData.Length == 0)
            {
                throw new System.ArgumentNullException(nameof(command.FileData));
            }
            var fileData = SecurityHelper.EncryptCell(command.FileData, SecurityHelper.EncryptCellVersion.V1);

            //先保存成一个临时文件，再复制到指定路径
            var tempFile = _commandSender.SendAndGetResult<string, ApplyTemplatePathCommand>(
                    new ApplyTemplatePathCommand(), m => m.ReturnFilePath);
            File.WriteAllBytes(tempFile, fileData);

            var path = PathUtils.GetCellPath(command.FileId, _projectId);
            if (!File.Exists(path))
            {
                IOUtils.CreateDirectoryForFileIfNot(path);

                lock (_writeFileLocker)
                {
                    File.Copy(tempFile, path, true);
                }
            }

            // Removing the temporary file is best effort: any exception is swallowed so that a
            // save whose data was already handled does not fail at this last step.
            try
            {
                File.Delete(tempFile);
            }
            catch { }
        }

        public void Handle(DeleteFileDataCommand command)
        {
            var path = PathUtils.GetCellPath(command.FileId, _projectId);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
    }
}
