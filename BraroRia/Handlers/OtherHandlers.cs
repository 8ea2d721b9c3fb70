/*
 * Reapplies inspection-batch capacities after a summary sheet's content is loaded into the cell
 * control. It reads name, capacity and part from fixed area variables on each summary sheet,
 * checks them against the batch list supplied by the command, and copies changed capacities into
 * each batch's own content. For each changed batch a JianV4CellChangeCommand is sent through the
 * bus on the same control, and the result is handed to the batch's save action. The control is
 * shared: its content is replaced first by the summary and then by each batch in turn.
 */
using static BraroRia.CellVars;

using NortaNia;
using NortaNia.Models;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Exceptions;
using SyroRex.Utils;
using BraroRia.Commands.Jians;
using BraroRia.Commands.Others;
using BraroRia.Jians.JianUnity;

namespace BraroRia.Handlers
{
    using System;
    using System.Collections.Generic;
    using AppContext = SyroRex.AppContext;

    public class OtherHandlers:ICommandHandler<CapationUpdateCommand>
    {
        /// <summary>
        /// Resolved from the container on each access rather than stored.
        /// </summary>
        private ICommandSender _commandSender => AppContext.Container.GetObject<ICommandSender>();

        public OtherHandlers()
        {

        }

        public void Handle(CapationUpdateCommand command)
        {
            AxCELL50LibU.AxCell cell = command.Cell;
            CellUtils.SetContent(cell, command.XiangCellContent);
            // Each list is ordered over its area's cells, so index i in the name, capacity and
            // part lists points to the same summary row as serial number i.
            var xhPositons = CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, XiangCollectionVars.AREAVAR_XH)); //序号区域
            var ppmcPositions = CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, XiangCollectionVars.AREAVAR_JYPMC));//检验批位置
            var pprlPositions = CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, XiangCollectionVars.AREAVAR_JYPRL));//检验批容量
            var partPositions = CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, XiangCollectionVars.AREAVAR_PART));//部品
            var result1Positions = CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, XiangCollectionVars.AREAVAR_CHECK_RESULT1));//检查结果
            var result2Positions = CellUtils.GetCellPositions(cell, CellUtils.GetAreaVarArea(cell, XiangCollectionVars.AREAVAR_CHECK_RESULT2));//检查结果
            int xhCount = xhPositons.Count;
            // Sheet 0 is skipped when its label is the literal "报验单"; all later sheets are read at
            // the same cell positions.
            int startSheetIndex = cell.GetSheetLabel(0) == "报验单" ? 1 : 0; //开始统计页索引 
            if (xhPositons.Count == 0)
            {
                throw new BizException("统计页未设置“序号[]”区域");
            }
            // Count mismatches are tested before missing areas, so an area that is present but has
            // a different cell count gets the "set wrongly" error rather than "not supported".
            if (ppmcPositions.Count != 0 && ppmcPositions.Count != xhCount)
            {
                throw new BizException("统计页“检验批名称[]”区域设定错误");
            }
            if (pprlPositions.Count != 0 && pprlPositions.Count != xhCount)
            {
                throw new BizException("统计页“检验批容量[]”区域设定错误");
            }
            if (partPositions.Count != 0 && partPositions.Count != xhCount)
            {
                throw new BizException("统计页“部位/区段[]”区域设定错误");
            }
            if (pprlPositions.Count == 0)
            {
                throw new BizException("该表格不支持容量调整(未包含检验批容量)");
            }

            if (ppmcPositions.Count == 0)
            {
                throw new BizException("该表格不支持容量调整(未包含检验批名称)");
            }

            if (partPositions.Count == 0)
            {
                throw new BizException("该表格不支持容量调整(未包含部位/区段)");
            }
            List<CapationXiangJianItem> oldCountJianList = new List<CapationXiangJianItem>();
            // Collects xhCount rows per sheet in sheet order; e.g. 2 summary sheets with 10 rows
            // each give 20 items, which must line up one to one with the batch list.
            for (int sheetIndex = startSheetIndex; sheetIndex < cell.GetTotalSheets(); sheetIndex++)
            {
                for (int index = 0; index < xhCount; index++)
                {
                    var jppmCellPostion = ppmcPositions[index];
                    var jpprlCellPostion = pprlPositions[index];
                    var jppartCellPostion = partPositions[index];
                    var jpitem = new CapationXiangJianItem()
                    {
                        JianName = cell.GetCellString(jppmCellPostion.Col, jppmCellPostion.Row, sheetIndex),
                        Capacity = cell.GetCellString(jpprlCellPostion.Col, jpprlCellPostion.Row, sheetIndex),
                        Part = cell.GetCellString(jppartCellPostion.Col, jppartCellPostion.Row, sheetIndex),
                    };
                    oldCountJianList.Add(jpitem);
                }
            }
            // Trailing rows with all three fields empty are dropped; empty rows before the last
            // filled one stay and must still match a batch.
            while (true)
            {
                if (oldCountJianList.Count == 0)
                {
                    break;
                }
                var last = oldCountJianList[oldCountJianList.Count - 1];
                if (string.IsNullOrEmpty(last.Capacity) && string.IsNullOrEmpty(last.Part) &&
                    string.IsNullOrEmpty(last.JianName))
                {
                    oldCountJianList.Remove(last);
                }
                else
                {
                    break;
                }
            }
            //如果用户不要继续则返回
            if (!command.CheckContinuteFunc())
            {
                return;
            }
            // The batch list is fetched only after the user has chosen to continue.
            var jianModelList = command.GetJianListFunc();
            //以防数量匹配但部位部品不匹配的情况
            if (oldCountJianList.Count != jianModelList.Count)
            {
                throw new BizException("检验批数据不一致，请重新汇总后再调整容量。");
            }
            // Part is compared with jian.Name and the batch-name cell with FbfxName; any mismatch
            // throws before any batch content is changed.
            for (int i = 0; i < jianModelList.Count; i++)
            {
                var jian = jianModelList[i];
                var cxj = oldCountJianList[i];
                if (jian.Name != cxj.Part || jian.FbfxName != cxj.JianName)
                {
                    throw new BizException("检验批数据不一致，请重新汇总后再调整容量。");
                }
            }
            for (int i = 0; i < jianModelList.Count; i++)
            {
                // The continue check runs before each batch, so stopping partway leaves the
                // batches already saved changed.
                if (!command.CheckContinuteFunc())
                {
                    return;
                }
                var jian = jianModelList[i];
                var cxj = oldCountJianList[i];
                if (jian.Name == cxj.Part && jian.FbfxName == cxj.JianName)
                {
                    // Loading the batch replaces the summary content in the shared control, so
                    // everything needed from the summary was read beforehand.
                    byte[] cellContent = jian.GetCellContentFunc();
                    CellUtils.SetContent(cell, cellContent);
                    if (JianUtils.IsJian(cell))
                    {
                        var jianInfo = JianUtils.GetJian(cell);
                        if (jianInfo != null)
                        {
                            if (jianInfo.CapacityPosition != null)
                            {
                                // Only a capacity that differs is written, sent and saved; batches
                                // with the same text are not touched.
                                if (cxj.Capacity != CellUtils.GetCellString(cell, jianInfo.CapacityPosition))
                                {
                                    CellUtils.SetCellString(cell, jianInfo.CapacityPosition,
                                        cxj.Capacity);
                                    // The pass percent is drawn from RandomPassPercent to 100
                                    // inclusive, e.g. 90 gives 90 to 100; Random.Next throws if
                                    // RandomPassPercent is above 101.
                                    _commandSender.Send(new JianV4CellChangeCommand()
                                    {
                                        Cell = cell,
                                        BuildRandom = command.BuildRandom,
                                        GetPassPercentFunc = () => RandomUtils.CreateRandom().Next(command.RandomPassPercent, 101),
                                        CheckRecordFormatContent = command.JianCheckRecordFormat,
                                        ChangePosition = jianInfo.CapacityPosition
                                    });
                                    // The content is read after Send returns and passed to the
                                    // batch's save action.
                                    jian.SaveCellContentAction(CellUtils.GetContent(cell));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Holds one summary row: the batch name, capacity and part text read from the sheet.
        /// </summary>
        private class CapationXiangJianItem
        {
            public string JianName { get; set; }
            public string Capacity { get; set; }
            public string Part { get; set; }
        }
    }
}
