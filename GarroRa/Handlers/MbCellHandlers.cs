/*
 * Stores template cells and XML templates on disk by id. Cells are encrypted with SecurityHelper
 * version V1 on save and decrypted on read. XML templates are kept as Base64 of their UTF-8 text
 * in a UTF-8 file and decoded on read. When the file is missing, a read returns and leaves the
 * return property unset.
 */
using System.IO;
using System.Text;
using SyroRex.Bus;
using SyroRex.Securitys;
using SyroRex.Utils;
using GarroRa.Commands.MbCells;
using GarroRa.Utils;
using PathUtils = GarroRa.Utils.PathUtils;

namespace GarroRa.Handlers
{
    class MbCellHandlers :
        ICommandHandler<GetCellCommand>,
        ICommandHandler<SaveCellCommand>,
        ICommandHandler<GetXmlTemplateCommand>,
        ICommandHandler<SaveXmlTemplateCommand>
    {
        public void Handle(GetCellCommand command)
        {
            var path = PathUtils.GetMbCellPath(command.CellInfoId);
            if (!File.Exists(path))
            {
                return;
            }
            var cellData = File.ReadAllBytes(path);
            command.ReturnCellData = SecurityHelper.DecryptCell(cellData);
        }

        public void Handle(SaveCellCommand command)
        {
            // Null and empty data are both rejected. Otherwise any existing file at the path is
            // overwritten.
            if (command.CellData == null
                || command.CellData.Length == 0)
            {
                throw new System.ArgumentNullException(nameof(command.CellData));
            }
            var path = PathUtils.GetMbCellPath(command.CellInfoId);
            IOUtils.CreateDirectoryForFileIfNot(path);
            var cellData = SecurityHelper.EncryptCell(command.CellData, SecurityHelper.EncryptCellVersion.V1);
            File.WriteAllBytes(path, cellData);
        }

        public void Handle(GetXmlTemplateCommand command)
        {
            var path = PathUtils.GetMbXmlTemplatePath(command.TemplateId);
            if (!File.Exists(path))
            {
                return;
            }
            var template = File.ReadAllText(path, Encoding.UTF8);
            // Content that is not valid Base64 makes Convert.FromBase64String throw
            // FormatException.
            command.ReturnTemplate
                = Encoding.UTF8.GetString(System.Convert.FromBase64String(template));
        }

        public void Handle(SaveXmlTemplateCommand command)
        {
            var path = PathUtils.GetMbXmlTemplatePath(command.TemplateId);
            IOUtils.CreateDirectoryForFileIfNot(path);
            // A null Template makes Encoding.GetBytes throw ArgumentNullException before anything
            // is written.
            var val = System.Convert.ToBase64String(Encoding.UTF8.GetBytes(command.Template));
            File.WriteAllText(path, val, Encoding.UTF8);
        }
    }
}
