/*
 * Stores, loads and removes encrypted cell data files for two kinds of templates, each kind
 * located by its own PathUtils mapping from a CellFileId. Saving rejects empty data, creates the
 * parent directory and writes the data encrypted in the V2 format. Loading decrypts the whole file
 * into ReturnCellData, and both loading and deleting do nothing when the file is absent.
 */
using SyroRex.Bus;
using SyroRex.Securitys;
using SyroRex.Utils;
using GarroRa.Commands.SelfMbCells;
using GarroRa.Commands.BaoYanDanMbCells;
using GarroRa.Utils;
using System;
using System.IO;
using PathUtils = GarroRa.Utils.PathUtils;

namespace GarroRa.Handlers
{
	class SelfMbCellHandlers :
		ICommandHandler<GetCellCommand>,
		ICommandHandler<SaveCellCommand>,
        ICommandHandler<DeleteCellCommand>,
        ICommandHandler<GetBaoYanDanMbCellCommand>,
        ICommandHandler<SaveBaoYanDanMbCellCommand>,
        ICommandHandler<DeleteBaoYanDanMbCellCommand>
    {
		public void Handle(GetCellCommand command)
		{
			var cellPath = PathUtils.GetSelfMbCellPath(command.CellFileId);
			// A missing file raises no exception and leaves ReturnCellData at whatever value the
			// command already held.
			if (!File.Exists(cellPath))
			{

			}
			else
			{
				var strData = File.ReadAllBytes(cellPath);
				command.ReturnCellData = SecurityHelper.DecryptCell(strData);
			}
		}

		public void Handle(SaveCellCommand command)
		{
			// Null and zero-length data both raise ArgumentNullException naming CellData, before
			// any directory or file is touched.
			if (command.CellData == null || command.CellData.Length == 0)
			{
				throw new ArgumentNullException("CellData");
			}
			var cellPath = PathUtils.GetSelfMbCellPath(command.CellFileId);
			// This runs before WriteAllBytes, which fails when the target directory does not
			// exist.
			IOUtils.CreateDirectoryForFileIfNot(cellPath);
			var enData = SecurityHelper.EncryptCell(command.CellData, SecurityHelper.EncryptCellVersion.V2);
			// WriteAllBytes replaces any existing file at this path entirely.
			File.WriteAllBytes(cellPath, enData);
		}

        public void Handle(DeleteCellCommand command)
        {
            var cellPath = PathUtils.GetSelfMbCellPath(command.CellFileId);
            // Deleting an id with no file is a silent no-op.
            if (File.Exists(cellPath))
            {
                File.Delete(cellPath);
            }
        }

        // 自建报验单模板的表格文件：与自建模板相同的存法，存在 baoYanDan_mb_node_data 下

        public void Handle(GetBaoYanDanMbCellCommand command)
        {
            var cellPath = PathUtils.GetBaoYanDanCellPath(command.CellFileId);
            if (File.Exists(cellPath))
            {
                // This follows the same read rule as GetCellCommand, only through the other path
                // mapping.
                command.ReturnCellData = SecurityHelper.DecryptCell(File.ReadAllBytes(cellPath));
            }
        }

        public void Handle(SaveBaoYanDanMbCellCommand command)
        {
            if (command.CellData == null || command.CellData.Length == 0)
            {
                throw new ArgumentNullException("CellData");
            }
            var cellPath = PathUtils.GetBaoYanDanCellPath(command.CellFileId);
            IOUtils.CreateDirectoryForFileIfNot(cellPath);
            File.WriteAllBytes(cellPath, SecurityHelper.EncryptCell(command.CellData, SecurityHelper.EncryptCellVersion.V2));
        }

        public void Handle(DeleteBaoYanDanMbCellCommand command)
        {
            var cellPath = PathUtils.GetBaoYanDanCellPath(command.CellFileId);
            if (File.Exists(cellPath))
            {
                File.Delete(cellPath);
            }
        }
    }
}
