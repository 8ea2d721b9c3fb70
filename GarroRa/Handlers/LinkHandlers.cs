/*
 * Serves link data taken from the Links of the database model returned by GetDbDataCommand, and
 * builds readable path strings by walking each link's ParentId chain. It also works on cell
 * tables: it resets the input type of the statistics cells behind pass-judgement formulas, and it
 * fills string variables named by each link's Note with content from a caller-supplied function.
 */
using System;
using System.Windows.Forms;
using GarroRa.Commands.Links;
using SyroRex.Bus;
using SyroRex;
using GarroRa.Commands2.Commons;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Utils;
using SyroRex.Ioc;
using System.Linq;
using SyroRex.Logging;
using System.Collections.Generic;
using AppContext = SyroRex.AppContext;
using BraroRia.Formulas;
using BraroRia.Links;
using GarroRa.Commands.Common;
using NortaNia;
using NortaNia.Model;
using NortaNia.Models;

namespace GarroRa.Handlers
{
    class LinkHandlers :
        ICommandHandler<GetLinksCommand>,
        ICommandHandler<GetLinkPathStringCommand>,
        ICommandHandler<UnlockRandomStatInfoCommand>,
        ICommandHandler<SetLinkContentVarsCommand>
    {
        IContainer _container;
        ICommandSender _commandSender => _container.GetObject<ICommandSender>();
        IEventPublisher _eventPublisher => _container.GetObject<IEventPublisher>();
        ILog _log => _container.GetObject<ILogFactory>().Create<LinkHandlers>();
        /// <summary>
        /// Recursive, and it fetches the database model again at every level. It returns names from
        /// the root down: a link named "Leaf" whose parent is a root named "Root" yields ["Root",
        /// "Leaf"]. An unknown id returns null. If a parent id cannot be found, that level is
        /// skipped, and the path starts at the link itself.
        /// </summary>
        List<string> GetLinkFullPath(string id)
        {
            var list = _commandSender.SendAndGetResult<Models.DbModel, GetDbDataCommand>(
                     new GetDbDataCommand(), m => m.ReturnData)
                 .Links;
            var model = list?.Find(m => m.Id == id);
            if (model != null)
            {
                var paths = new List<string>();
                if (!string.IsNullOrEmpty(model.ParentId))
                {
                    var parentPaths = GetLinkFullPath(model.ParentId);
                    if (parentPaths != null)
                    {
                        paths.AddRange(parentPaths);
                    }
                }
                paths.Add(model.Name);
                return paths;
            }
            return null;
        }

        public LinkHandlers()
        {
            _container = AppContext.Container;
        }

        public void Handle(GetLinksCommand command)
        {
            //暂时使用文件数据库的方式
            var list = _commandSender.SendAndGetResult<Models.DbModel, GetDbDataCommand>(
                     new GetDbDataCommand(), m => m.ReturnData)
                 .Links;
            // Hands back the whole link list exactly as it sits in the database model.
            command.ReturnLinks = list;
        }

        public void Handle(GetLinkPathStringCommand command)
        {
            if (string.IsNullOrEmpty(command.LinkId))
            {
                throw new ArgumentNullException(nameof(command.LinkId));
            }
            // An id that cannot be resolved leaves ReturnPathString unset.
            var paths = GetLinkFullPath(command.LinkId);
            if (paths != null)
            {
                string prefix;
                // The category prefix is chosen by the first character of LinkId, and any other
                // character gives an empty prefix with the colon still added. For example, LinkId
                // "b12" with path ["P", "Q"] and SplitChar "/" yields "验收结论:P/Q".
                switch (command.LinkId[0])
                {
                    case 'a':
                        prefix = "工程概况";
                        break;
                    case 'b':
                        prefix = "验收结论";
                        break;
                    case 'd':
                        prefix = "分部信息";
                        break;
                    case 'e':
                        prefix = "其他设置";
                        break;
                    case 'f':
                        prefix = "签字图片";
                        break;
                    default:
                        prefix = string.Empty;
                        break;
                }
                command.ReturnPathString = prefix + ":" + string.Join(command.SplitChar, paths.ToArray());
            }
        }

        public void Handle(UnlockRandomStatInfoCommand command)
        {
            var cell = command.Cell;
            // The stat cells of each pass-judgement area are found by the variable names the
            // statistics are written under, as UpdateRandomStatInfoCommand does.
            foreach (var model in LinkUtils.GetCellLinkModels(cell))
            {
                // Link models with no formulas, or a null formula list, are skipped, since !(Count
                // > 0) is true for both.
                if (!(model.Formula?.Count > 0)) continue;
                foreach (var formula in model.Formula)
                {
                    CellArea area;
                    // Only single and multiple pass-judgement models supply an area; every other
                    // formula is skipped by the default branch.
                    switch (Analyzer.AnalyzeModel(formula))
                    {
                        case SinglePingDingModel single:
                            area = new CellArea { Sheet = single.Sheet, StartCol = single.StartCol, StartRow = single.StartRow, EndCol = single.EndCol, EndRow = single.EndRow };
                            break;
                        case MultiplePingDingModel multiple:
                            area = new CellArea { Sheet = multiple.Sheet, StartCol = multiple.StartCol, StartRow = multiple.StartRow, EndCol = multiple.EndCol, EndRow = multiple.EndRow };
                            break;
                        default:
                            continue;
                    }
                    // The three names (check number, pass number, pass rate) are built from the
                    // area by SinglePingDingModel even for the multiple case, so both kinds locate
                    // their cells the same way. A name with no matching cell is ignored.
                    foreach (var varName in new[] { SinglePingDingModel.GetCheckNumberVarName(area), SinglePingDingModel.GetPassNumberVarName(area), SinglePingDingModel.GetPassRateVarName(area) })
                    {
                        var position = CellUtils.GetCellPositionByCellVar(cell, varName);
                        if (position != null)
                        {
                            // Resets the located cell's input type to InputType.Normal.
                            CellUtils.SetInputType(cell, position.Sheet, position.Col, position.Row, InputType.Normal);
                        }
                    }
                }
            }
        }

        public void Handle(SetLinkContentVarsCommand command)
        {
            // A table that may not be edited keeps its variables as they are.
            if (!command.AllowEdit)
            {
                return;
            }
            // Each link model whose Note is set names a string variable in the cell. The content
            // for it comes from GetDisableContentFunc, and a null function or a null result leaves
            // that variable unchanged.
            var cell = command.Cell;
            foreach (var model in LinkUtils.GetCellLinkModels(cell))
            {
                if (string.IsNullOrEmpty(model.Note)) continue;
                var content = command.GetDisableContentFunc?.Invoke(model.Note);
                if (content != null)
                {
                    CellUtils.SetStringVarContent(cell, model.Note, content);
                }
            }
        }
    }
}
