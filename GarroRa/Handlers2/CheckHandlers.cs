using SyroRex;
using SyroRex.Bus;
using SyroRex.Extensions;
using SyroRex.Ioc;
using NortaNia;
using GarroRa.Commands.Check;
using GarroRa.Commands2.BaoYanDans;
using System;
using System.IO;
using AppContext = SyroRex.AppContext;

namespace GarroRa.Handlers2
{
    /// <summary>
    /// 报验单模板的检查表：报验单保存的表格（报验单模板的表格文件），没有时按模板生成空白表格；
    /// 交给 Excel 表格窗体显示，所以数据是 Excel 文件数据
    /// </summary>
    class CheckHandlers :
        ICommandHandler<GetCheckTableCommand>,
        ICommandHandler<GetCheckCellDataCommand>,
        ICommandHandler<GetCheckCellDataByMbCommand>
    {
        private IContainer _container;

        private ICommandSender _commandSender { get { return _container.GetObject<ICommandSender>(); } }

        public CheckHandlers()
        {
            _container = AppContext.Container;
        }

        public void Handle(GetCheckTableCommand command)
        {
            var nodes = _commandSender.SendAndGetResult(new GetOrLoadNodesCommand(), m => m.ReturnNodes);
            var node = nodes?.XFind(m => m.Id == command.BaoYanDanId);
            command.IsExit = node?.CellCloudFileId != null;
        }

        public void Handle(GetCheckCellDataCommand command)
        {
            // 表格文件取不到时返回空，由调用方提示
            var cellData = _commandSender.SendAndGetResult(new GetNodeCellDataCommand { NodeId = command.BaoYanDanId }, m => m.ReturnCellData);
            if (cellData == null)
            {
                return;
            }
            command.ReturnCheckCellData = ToExcelData(cellData);
        }

        public void Handle(GetCheckCellDataByMbCommand command)
        {
            // 与报验单模板管理一样：模板没有表格文件时是空白表格
            var cellData = _commandSender.SendAndGetResult(new GetNodeCellDataCommand { NodeId = command.BaoYanDan.Id }, m => m.ReturnCellData)
                ?? CellUtils.GetBlankCellContent();
            command.ReturnCheckCellData = ToExcelData(cellData);
        }

        /// <summary>
        /// 表格数据导出为 Excel 文件数据（经临时文件）
        /// </summary>
        private static byte[] ToExcelData(byte[] cellData)
        {
            var cell = CellUtils.GetCellFromPool(cellData);
            var excelFile = SyroRex.Utils.PathUtils.GetTempPath(Guid.NewGuid().ToString("N") + ".xls");
            try
            {
                CellUtils.ExportExcel(cell, excelFile);
                return File.ReadAllBytes(excelFile);
            }
            finally
            {
                CellUtils.ReleaseCellToPool(cell);
                File.Delete(excelFile);
            }
        }
    }
}
