/*
 * Resolves node commands against cached node lists and forwards them to lower-level commands sent
 * through the command sender, keeping the caches and the cell store in step. The instance keeps
 * three caches: the own-project list `_nodes`, per-project lists in `_projectNodes`, and an id map
 * `_selfMbNodes`. `_nodes` stays null until the first load, so the create, get and delete paths
 * update it only once it has been loaded. Cell data is read from the cell store first, and on a
 * miss it is downloaded from a file URL and saved back.
 */
using System;
using System.Collections.Generic;
using SyroRex;
using SyroRex.Extensions;
using GarroRa.Commands;
using GarroRa.Commands.Apis.Common;
using GarroRa.Commands.Apis.OtherProjects;
using GarroRa.Commands.Apis.SelfMbs;
using GarroRa.Commands.SelfMbCells;
using GarroRa.Commands2.SelfMbs;
using GarroRa.Models;
using SyroRex.Delegates;
using SyroRex.Bus;
using SyroRex.Ioc;
using AppContext = SyroRex.AppContext;

namespace GarroRa.Handlers2
{
	internal class SelfMbHandlers 
		: HandlerBase
		, ICommandHandler<GetOrLoadNodesCommand>
		, ICommandHandler<GetNodeCommand>
		, ICommandHandler<GetOrLoadProjectNodesCommand>
		, ICommandHandler<CreateNodeCommand>
		, ICommandHandler<UpdateNodeCellDataCommand>
		, ICommandHandler<GetNodeCellDataCommand>
		, ICommandHandler<GarroRa.Commands2.SelfMbs.DeleteNodeCommand>
	{
		private List<SelfMbNodeModel> _nodes;
		private IContainer _container;
		/// <summary>
		/// Resolved from the container on every access rather than captured once.
		/// </summary>
		private ICommandSender _commandSender
		{
			get { return _container.GetObject<ICommandSender>(); }
		}
		private IEventPublisher _eventPublisher
		{
			get { return _container.GetObject<IEventPublisher>(); }
		}
		/// <summary>
		/// Checks the loaded list first and fetches only on a miss. A fetched node is appended to
		/// `_nodes` only when the list already exists, so a later full load is not skipped.
		/// </summary>
		private SelfMbNodeModel GetNode(long id)
		{
			var node = _nodes?.XFind(m => m.Id == id);
			if (node == null)
			{
				node = _commandSender.SendAndGetResult(
					new GetSelfNodeCommand { Id = id },
					m => m.ReturnNode);
				if (node == null) return null;
				if (_nodes != null)
				{
					_nodes.Add(node);
				}
				lock (_selfMbNodes)
				{
					if (_selfMbNodes.ContainsKey(node.Id))
					{
						_selfMbNodes[node.Id] = node;
					}
					else
					{
						_selfMbNodes.Add(node.Id, node);
					}
				}
			}
			return node;
		}

		private Dictionary<long, List<SelfMbNodeModel>> _projectNodes = new Dictionary<long, List<SelfMbNodeModel>>();
		private Dictionary<long, SelfMbNodeModel> _selfMbNodes = new Dictionary<long, SelfMbNodeModel>();

		public SelfMbHandlers()
		{
			this._container = AppContext.Container;
		}
		/// <summary>
		/// Without `MustRefresh`, a loaded list is returned as is. A refresh replaces the list
		/// reference, so callers holding the earlier list keep the old contents.
		/// </summary>
		public void Handle(GetOrLoadNodesCommand command)
		{
			if (!command.MustRefresh)
			{
				if (_nodes != null)
				{
					command.ReturnNodes = _nodes;
					return;
				}
			}
			var result = _commandSender.SendAndGetResult(
				new GetNodesCommand(),
				m => m.ReturnNodes);
			// A null result becomes an empty list, so `_nodes` counts as loaded and later calls
			// without refresh do not fetch again.
			_nodes = result ?? new List<SelfMbNodeModel>();
			lock (_selfMbNodes)
			{
				foreach (var node in _nodes)
				{
					if (_selfMbNodes.ContainsKey(node.Id))
					{
						_selfMbNodes[node.Id] = node;
					}
					else
					{
						_selfMbNodes.Add(node.Id, node);
					}
				}
			}
			command.ReturnNodes = _nodes;
		}

		public void Handle(GetNodeCommand command)
		{
			command.ReturnNode = GetNode(command.Id);
		}

		/// <summary>
		/// Caches per project id. An empty or null fetch is stored as an empty list, so a later
		/// call for that project returns it without refetching unless `MustRefresh` is set.
		/// </summary>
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
			var result = _commandSender.SendAndGetResult(
				new GetOtherProjectSelfMbNodesCommand { ProjectId = command.ProjectId },
				m => m.ReturnNodes) ?? new List<SelfMbNodeModel>();
			lock (_projectNodes)
			{
				if(_projectNodes.ContainsKey(command.ProjectId))
				{
					_projectNodes[command.ProjectId] = result;
				}
				else
				{
					_projectNodes.Add(command.ProjectId, result);
				}
			}
			command.ReturnNodes = _projectNodes[command.ProjectId];
		}

		public void Handle(CreateNodeCommand command)
		{
			// An explicit file path takes precedence over raw data. Only when the path is null or
			// empty is `CellData` uploaded. With neither, the node is added without a cell file.
			string path;
			if(!string.IsNullOrEmpty(command.CellFilePath))
			{
				path = command.CellFilePath;
			}
			else if (command.CellData != null)
			{
				path = UploadData(command.CellData);
			}
			else
			{
				path = null;
			}
			var result = _commandSender.SendAndGetResult(
				new AddNodeCommand
				{
					CellFilePath = path,
					NodeType = command.NodeType,
					ParentNodeId = command.ParentNodeId,
					SortNo = command.SortNo,
					TableName = command.TableName,
					TableNumber = command.TableNumber,
					Title = command.Title
				}, 
				m => m.ReturnResult);
			// Only `Id` and `CellFileId` come from the add result. The other fields are copied
			// from the command.
			var node = new SelfMbNodeModel
			{
				Id = result.Id,
				CellFileId = result.CellFileId,
				NodeType = command.NodeType,
				ParentNodeId = command.ParentNodeId,
				SortNo = command.SortNo,
				TableName = command.TableName,
				TableNumber = command.TableNumber,
				Title = command.Title
			};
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
			if (command.CellData == null) throw new ArgumentNullException("CellData");
			// Steps run in order: upload, point the node at the new path to obtain its file id,
			// save the data locally under that id, then drop the previous cell.
			var path = UploadData(command.CellData);
			var fileId = _commandSender.SendAndGetResult(
				new UpdateNodeCellCommand { Id = command.NodeId, CellFilePath = path },
				m => m.ReturnCellFileId);
			_commandSender.Send(new SaveCellCommand
			{
				CellFileId = fileId,
				CellData = command.CellData
			});

			// The previous cell file id is known only from the cached node, so the old cell is
			// deleted only when `_nodes` is loaded and contains this node.
			var node = _nodes?.XFind(m => m.Id == command.NodeId);
			if (node != null)
			{
				var oldFileId = node.CellFileId;
				if (oldFileId != null)
				{
					_commandSender.Send(new DeleteCellCommand { CellFileId = oldFileId.Value });
				}
				node.CellFileId = fileId;
			}
		}

		public void Handle(GetNodeCellDataCommand command)
		{
			SelfMbNodeModel node;
			// For another project, the node is looked up only in that project's cached list and
			// never fetched. An uncached project leaves `ReturnCellData` unset.
			if (command.OtherProjectId != null)
			{
				node = _projectNodes.ContainsKey(command.OtherProjectId.Value) ?
					_projectNodes[command.OtherProjectId.Value].XFind(m => m.Id == command.NodeId) :
					null;
			}
			else
			{
				node = GetNode(command.NodeId);
			}
			if (node == null) return;
			if (node.CellFileId == null) return;
			var cellData = _commandSender.SendAndGetResult(
				new GetCellCommand { CellFileId = node.CellFileId.Value },
				m => m.ReturnCellData);
			if (cellData != null)
			{
				command.ReturnCellData = cellData;
			}
			else
			{
				// Another project's file is resolved through its file info URL. An own file is
				// resolved through the file URL command.
				var url = command.OtherProjectId != null ?
					 _commandSender.SendAndGetResult(
						new GetOtherProjectFileInfoCommand
						{
							FileId = node.CellFileId.Value,
							ProjectId = command.OtherProjectId.Value
						},
						m => m.ReturnFileInfo)?.Url :
					_commandSender.SendAndGetResult(
						new GetFileUrlCommand { FileId = node.CellFileId.Value },
						m => m.ReturnFileUrl);
				if (string.IsNullOrEmpty(url)) return;
				using (var client = new System.Net.WebClient())
				{
					cellData = client.DownloadData(url);
				}
				if (cellData == null) return;
				// The downloaded bytes are stored under the node's cell file id, so the next
				// request is served from the cell store.
				_commandSender.Send(new SaveCellCommand { CellFileId = node.CellFileId.Value, CellData = cellData });
				command.ReturnCellData = cellData;
			}
		}

		public void Handle(GarroRa.Commands2.SelfMbs.DeleteNodeCommand command)
		{
			// The node is deleted remotely first. Then it is removed from `_nodes` and its local
			// cell is deleted, but only if the node is cached.
			_commandSender.Send(new GarroRa.Commands.Apis.SelfMbs.DeleteNodeCommand
			{
				NodeId = command.NodeId
			});
			var node = _nodes?.XFind(m => m.Id == command.NodeId);
			if (node != null)
			{
				_nodes.Remove(node);
				if(node.CellFileId != null)
				{
					_commandSender.Send(new DeleteCellCommand { CellFileId = node.CellFileId.Value });
				}
			}
		}
	}
}
