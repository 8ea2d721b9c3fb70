/*
 * Serves node-tree commands for one main list of nodes and for per-project node lists, keeping
 * both in memory after the first load so later reads skip the service. Reads go through the
 * GetOrLoad handlers, while create, update and delete call the service first and then patch the
 * cached main list when it is loaded. A node's cell data is identified by its cloud file id.
 * Updates upload new bytes, store them under the new id and remove the old entry, while reads try
 * the stored copy before downloading from a file URL and storing what they got.
 */
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Ioc;
using GarroRa.Commands2.BaoYanDans;
using GarroRa.Models;
using System;
using System.Collections.Generic;
using System.Net;
using AppContext = SyroRex.AppContext;

namespace GarroRa.Handlers2
{
    class BaoYanDanHandlers : HandlerBase,
        ICommandHandler<GetOrLoadNodesCommand>,
        ICommandHandler<GetOrLoadProjectNodesCommand>,
        ICommandHandler<CreateNodeCommand>,
        ICommandHandler<UpdateNodeCellDataCommand>,
        ICommandHandler<GetNodeCellDataCommand>,
        ICommandHandler<DeleteNodeCommand>
    {
        /// <summary>
        /// Null until the first GetOrLoadNodesCommand. It is handed out by reference, so callers
        /// share the same list that create and delete later change.
        /// </summary>
        private List<BaoYanDanModel> _nodes;
        private IContainer _container;

        /// <summary>
        /// Resolved from the container on every use rather than kept in a field.
        /// </summary>
        private ICommandSender _commandSender { get { return _container.GetObject<ICommandSender>(); } }
        private IEventPublisher _eventPublisher { get { return _container.GetObject<IEventPublisher>(); } }

        /// <summary>
        /// Keyed by project id. Each entry is replaced as a whole on refresh, and create, update
        /// and delete never touch it.
        /// </summary>
        private Dictionary<long, List<BaoYanDanModel>> _projectNodes = new Dictionary<long, List<BaoYanDanModel>>();

        public BaoYanDanHandlers()
        {
            _container = AppContext.Container;
        }

        public void Handle(GetOrLoadNodesCommand command)
        {
            // Without MustRefresh a loaded list is returned as is. An empty loaded list still
            // counts as loaded, because only null triggers a fetch.
            if (!command.MustRefresh)
            {
                if (_nodes != null)
                {
                    command.ReturnNodes = _nodes;
                    return;
                }
            }

            var nodesResult = _commandSender.SendAndGetResult(new Commands.Apis.BaoYanDanMbs.GetBaoYanDanListCommand(),
                m => m.ReturnBaoYanDanList);
            // A null service reply becomes an empty list, so the cache is marked loaded and
            // callers never get null.
            _nodes = nodesResult ?? new List<BaoYanDanModel>();

            command.ReturnNodes = _nodes;
        }

        public void Handle(GetOrLoadProjectNodesCommand command)
        {
            if (!command.MustRefresh)
            {
                if (_projectNodes.ContainsKey(command.ProjectId))
                {
                    command.ReturnNodes = _projectNodes[command.ProjectId];
                    return;
                }
            }

            var nodes = _commandSender.SendAndGetResult(
                new Commands.Apis.BaoYanDanMbs.GetOtherProjectBaoYanDanNodesCommand()
                {
                    ProjectId = command.ProjectId
                },
                m => m.ReturnNodes) ?? new List<BaoYanDanModel>();

            // Writes to the dictionary are serialized on the dictionary itself. A refresh swaps in
            // a new list for the project, so lists handed out earlier keep their old contents.
            lock (_projectNodes)
            {
                if (_projectNodes.ContainsKey(command.ProjectId))
                {
                    _projectNodes[command.ProjectId] = nodes;
                }
                else
                {
                    _projectNodes.Add(command.ProjectId, nodes);
                }
            }

            command.ReturnNodes = _projectNodes[command.ProjectId];
        }

        public void Handle(CreateNodeCommand command)
        {
            string cellFilePath;
            // An explicit file path wins over raw bytes. With neither, the node is created with no
            // cell file.
            if (!string.IsNullOrEmpty(command.CellFilePath))
            {
                cellFilePath = command.CellFilePath;
            }
            else if (command.CellData != null)
            {
                cellFilePath = UploadData(command.CellData);
            }
            else
            {
                cellFilePath = null;
            }

            var result = _commandSender.SendAndGetResult(
                new Commands.Apis.BaoYanDanMbs.AddBaoYanDanCommand
                {
                    CellFilePath = cellFilePath,
                    Type = command.NodeType,
                    ParentId = command.ParentNodeId,
                    SortNo = command.SortNo,
                    Title = command.Title
                },
                m => m.ReturnResult);

            var node = new BaoYanDanModel
            {
                Id = result.Id,
                CellCloudFileId = result.CellFileId,
                SortNo = command.SortNo,
                Title = command.Title,
                ParentId = command.ParentNodeId,
                Type = command.NodeType
            };

            // The node is added only to a list that is already loaded. If none is loaded, the next
            // load fetches it from the service instead.
            if (_nodes != null)
            {
                lock (_nodes)
                {
                    _nodes.Add(node);
                }
            }

            command.ReturnNode = node;
        }

        public void Handle(UpdateNodeCellDataCommand command)
        {
            if (command.CellData == null)
            {
                throw new ArgumentNullException("CellData");
            }

            // The upload comes first because the service update needs the path it returns.
            string _cellCloudFilePath = UploadData(command.CellData);

            var cellCloudFileId = _commandSender.SendAndGetResult(
                new Commands.Apis.BaoYanDanMbs.UpdateBaoYanDanCellCommand()
                {
                    BaoYanDanId = command.NodeId,
                    CellCloudFilePath = _cellCloudFilePath
                },
                m => m.ReturnCellCloudFileId);

            // Stores the bytes under the new id so a later GetNodeCellDataCommand finds them
            // without downloading.
            _commandSender.Send(new Commands.BaoYanDanMbCells.SaveBaoYanDanMbCellCommand()
            {
                CellFileId = cellCloudFileId,
                CellData = command.CellData,
            });

            // Only nodes in the loaded main list are updated locally. For any other node, the
            // stored cell under the old id is left in place.
            var node = _nodes?.XFind(m => m.Id == command.NodeId);

            if (node != null)
            {
                var oldCellCloudFileId = node.CellCloudFileId;

                // The old entry is deleted only after the new one is saved, and then the node
                // points at the new id.
                if (oldCellCloudFileId.HasValue)
                {
                    _commandSender.Send(new Commands.BaoYanDanMbCells.DeleteBaoYanDanMbCellCommand()
                    {
                        CellFileId = oldCellCloudFileId.Value
                    });
                }

                node.CellCloudFileId = cellCloudFileId;
            }
        }

        public void Handle(GetNodeCellDataCommand command)
        {
            BaoYanDanModel node;

            // Lookup uses only lists already cached. A project not loaded through
            // GetOrLoadProjectNodesCommand yields no node, and ReturnCellData stays unset.
            if (command.OtherProjectId.HasValue)
            {
                if (_projectNodes.ContainsKey(command.OtherProjectId.Value))
                {
                    node = _projectNodes[command.OtherProjectId.Value].XFind(m => m.Id == command.NodeId);
                }
                else
                {
                    node = null;
                }
            }
            else
            {
                node = _nodes?.XFind(m => m.Id == command.NodeId);
            }

            if (node == null)
            {
                return;
            }


            if (!node.CellCloudFileId.HasValue)
            {
                return;
            }

            byte[] cellData = _commandSender.SendAndGetResult(
                new Commands.BaoYanDanMbCells.GetBaoYanDanMbCellCommand()
                {
                    CellFileId = node.CellCloudFileId.Value
                },
                m => m.ReturnCellData);

            // A stored copy avoids any network call.
            if (cellData != null)
            {
                command.ReturnCellData = cellData;
                return;
            }

            string fileUrl;

            // Other projects' files are resolved through that project's file info, while the
            // node's own project uses the common file URL lookup. Either may give no URL, which
            // ends with no data returned.
            if (command.OtherProjectId.HasValue)
            {
                var fileInfo = _commandSender.SendAndGetResult(
                    new Commands.Apis.OtherProjects.GetOtherProjectFileInfoCommand
                    {
                        FileId = node.CellCloudFileId.Value,
                        ProjectId = command.OtherProjectId.Value
                    },
                    m => m.ReturnFileInfo);

                fileUrl = fileInfo?.Url;
            }
            else
            {
                fileUrl = _commandSender.SendAndGetResult(
                    new Commands.Apis.Common.GetFileUrlCommand()
                    {
                        FileId = node.CellCloudFileId.Value
                    },
                    m => m.ReturnFileUrl);
            }

            if (string.IsNullOrEmpty(fileUrl))
            {
                return;
            }

            using (WebClient client = new WebClient())
            {
                cellData = client.DownloadData(fileUrl);
            }

            if (cellData == null)
            {
                return;
            }

            // Saved under the same file id so the next request for this node is served from the
            // store.
            _commandSender.Send(new Commands.BaoYanDanMbCells.SaveBaoYanDanMbCellCommand()
            {
                CellFileId = node.CellCloudFileId.Value,
                CellData = cellData,
            });

            command.ReturnCellData = cellData;
        }

        public void Handle(DeleteNodeCommand command)
        {
            // The service delete is sent first, even when the node is not in the cache. The local
            // list and the stored cell are cleaned up only for a cached node.
            _commandSender.Send(new Commands.Apis.BaoYanDanMbs.DeleteBaoYanDanCommand()
            {
                BaoYanDanId = command.NodeId
            });

            var node = _nodes?.XFind(m => m.Id == command.NodeId);
            if (node != null)
            {
                _nodes.Remove(node);

                if (node.CellCloudFileId.HasValue)
                {
                    _commandSender.Send(new Commands.BaoYanDanMbCells.DeleteBaoYanDanMbCellCommand()
                    {
                        CellFileId = node.CellCloudFileId.Value
                    });
                }
            }
        }


    }
}
