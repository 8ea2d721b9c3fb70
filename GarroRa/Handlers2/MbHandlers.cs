/*
 * Answers queries about Mb templates and their node trees, for both official templates and
 * self-defined ones, and keeps in-memory dictionaries in front of the commands it sends through
 * the command sender. Official nodes accumulate in one shared dictionary from three sources:
 * single lookups, batch loads in pages, and whole-template loads that read an encrypted local data
 * file or download it. Self-defined nodes are fetched anew on every request. The name and path
 * handlers walk up parent links from a Jian, Xiang or Zhi node to build a joined label or a 2- or
 * 3-slot array. Search sends GetCurrentMbsCommand and GetMbNodesCommand, which this class also
 * handles, then scores every node by keyword hits along its ancestor titles. The province handler
 * returns nothing until GetCurrentMbsCommand has set a default province.
 */
using SyroRex.Bus;
using SyroRex.Ioc;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SyroRex.Securitys;
using GarroRa.Models;
using GarroRa.Commands2.Mbs;
using SyroRex.Logging;
using GarroRa.Utils;
using GarroRa.Commands2.SelfMbs;
using GarroRa.Commands.Apis.Mb;
using GarroRa.Commands.MbCells;
using SyroRex.Utils;
using SyroRex.Extensions;
using System.Net;
using PathUtils = GarroRa.Utils.PathUtils;

namespace GarroRa.Handlers2
{
    /// <summary>
    /// One instance handles all sixteen command types listed here, and every handler shares the
    /// caches declared below. Most handlers reach each other's logic through the private helpers;
    /// search and node path instead send commands.
    /// </summary>
    class MbHandlers :
        ICommandHandler<GetCurrentMbsCommand>,
        ICommandHandler<Commands2.Mbs.GetMbCommand>,
        ICommandHandler<GetMbNodeCellDataCommand>,
        ICommandHandler<GetUniteMbNodeCommand>,
        ICommandHandler<GetMbInfoByNodeIdCommand>,
        ICommandHandler<GetMbNodesCommand>,
        ICommandHandler<Commands2.Mbs.GetNextLevelNodesCommand>,
        ICommandHandler<GetFbfxNameCommand>,
        ICommandHandler<GetFbfxPathCommand>,
        ICommandHandler<GetUserProvinceInfoForBYDCommand>,
        ICommandHandler<GetMbCellDataCommand>,
        ICommandHandler<BatchGetOrLoadOfficialMbNodesCommand>,
        ICommandHandler<GetNodePathCommand>,
        ICommandHandler<SearchNodeCommand>,
        ICommandHandler<GetMbNodeCommand>,
        ICommandHandler<GetMbParaInfoCommand>
    {
        #region Private Fields
        /// <summary>
        /// Set by Handle(GetCurrentMbsCommand) from the first Mb with a nonzero province in sorted
        /// order. It stays null until then, and while null the province handler leaves its result
        /// unset.
        /// </summary>
        private Province? _defaultProvinceId;

        /// <summary>
        /// Mb cache keyed by MbId and written only through AppendOrSetMb, so a later model with the
        /// same id replaces the earlier one.
        /// </summary>
        private Dictionary<long, MbModel> _allMbs = new Dictionary<long, MbModel>();
        /// <summary>
        /// Last project Mb list fetched. It is null before the first GetCurrentMbsCommand and is
        /// reused while non-empty unless MustRefresh is set.
        /// </summary>
        private List<MbModel> _currentMbs = null;
        /// <summary>
        /// Lock object taken only around replacing _currentMbs.
        /// </summary>
        private Object _currentMbsLocker = new Object();
        /// <summary>
        /// Official node cache keyed by node Id. Single lookups, batch loads and whole-template
        /// loads all write to it, and a later write for the same Id replaces the earlier node.
        /// </summary>
        private Dictionary<long, MbNodeModel> _mbNodes = new Dictionary<long, MbNodeModel>();
        /// <summary>
        /// MbId to the full node list parsed from that template's data file. An entry means the
        /// file has already been read in this session, so GetMbNodesCommand skips the disk and the
        /// network, and GetNextLevelNodesCommand filters children from it.
        /// </summary>
        private Dictionary<long, List<MbNodeModel>> _mbNodesMapping = new Dictionary<long, List<MbNodeModel>>();
        /// <summary>
        /// NodeId to the child list returned by the API. It is used only when the parent's template
        /// has not been loaded whole into _mbNodesMapping.
        /// </summary>
        private Dictionary<long, List<MbNodeModel>> _nextLevelNodes = new Dictionary<long, List<MbNodeModel>>();

        /// <summary>
        /// Taken from the static application container in the constructor. The services below are
        /// looked up from it on each access.
        /// </summary>
        private IContainer _container;
        #endregion

        #region Private Properties
        /// <summary>
        /// Resolved from the container on every read rather than stored in a field.
        /// </summary>
        private ICommandSender _commandSender
        {
            get
            {
                return _container.GetObject<ICommandSender>();
            }
        }

        private IEventPublisher _eventPublisher
        {
            get
            {
                return _container.GetObject<IEventPublisher>();
            }
        }

        private ILogFactory _logFactory
        {
            get
            {
                return _container.GetObject<ILogFactory>();
            }
        }

        /// <summary>
        /// Creates a fresh logger through the factory each time it is read.
        /// </summary>
        private ILog _log
        {
            get
            {
                return _logFactory.Create<MbHandlers>();
            }
        }
        #endregion

        #region Construct Method

        public MbHandlers()
        {
            // SyroRex.AppContext.Container must already be set when this class is constructed,
            // because every service property goes through it.
            _container = SyroRex.AppContext.Container;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Insert-or-replace under a lock on the dictionary itself, so concurrent writers do not
        /// corrupt it.
        /// </summary>
        private void AppendOrSetMb(MbModel mb)
        {
            lock (_allMbs)
            {
                if (_allMbs.ContainsKey(mb.MbId))
                {
                    _allMbs[mb.MbId] = mb;
                }
                else
                {
                    _allMbs.Add(mb.MbId, mb);
                }
            }
        }

        /// <summary>
        /// Same insert-or-replace rule as AppendOrSetMb, applied to the node cache.
        /// </summary>
        private void AppendOrSetMbNode(MbNodeModel mbNode)
        {
            lock (_mbNodes)
            {
                if (_mbNodes.ContainsKey(mbNode.Id))
                {
                    _mbNodes[mbNode.Id] = mbNode;
                }
                else
                {
                    _mbNodes.Add(mbNode.Id, mbNode);
                }
            }
        }

        /// <summary>
        /// Tries the locally stored cell bytes first. If none are stored, it asks for the cell file
        /// URL, downloads it, and saves the bytes with SaveCellCommand so the next call for the
        /// same CellInfoId is answered locally. It returns null only when the download itself
        /// yields null.
        /// </summary>
        private byte[] GetCellData(long cellInfoId)
        {
            var cellData = _commandSender.SendAndGetResult(new GetCellCommand() { CellInfoId = cellInfoId }, m => m.ReturnCellData);
            if (cellData is null)
            {
                var url = _commandSender.SendAndGetResult(new GetMbCellFileUrlCommand { CellInfoId = cellInfoId }, m => m.ReturnCellFileUrl);
                using (var f = new WebClient())
                {
                    cellData = f.DownloadData(url);
                }
                if (cellData is null)
                {
                    return null;
                }
                // Saving only after a non-null download keeps null results out of local storage.
                _commandSender.Send(new SaveCellCommand { CellInfoId = cellInfoId, CellData = cellData });
            }
            return cellData;
        }

        /// <summary>
        /// Checks the cache under the lock, then falls back to the API. A null API result is not
        /// cached, so a missing id is queried again on every call.
        /// </summary>
        private MbNodeModel GetOfficialNodeById(long mbNodeId)
        {
            MbNodeModel cached;
            bool found;
            lock (_mbNodes)
            {
                found = _mbNodes.TryGetValue(mbNodeId, out cached);
            }
            if (found)
            {
                return cached;
            }
            else
            {
                var node = _commandSender.SendAndGetResult(new Commands.Apis.Mb.GetNodeCommand() { Id = mbNodeId }, m => m.ReturnNode);
                if (node is null)
                {
                    return null;
                }
                AppendOrSetMbNode(node);
                return node;
            }
        }

        /// <summary>
        /// Cache-or-fetch for a Mb. A fetched model is stored in _allMbs, but a null result is not,
        /// so unknown ids reach the API each time.
        /// </summary>
        private MbModel GetMb(long mbId)
        {
            MbModel mb = null;
            if (_allMbs.ContainsKey(mbId))
            {
                mb = _allMbs[mbId];
            }
            else
            {
                mb = _commandSender.SendAndGetResult(new Commands.Apis.Mb.GetMbCommand() { MbId = mbId }, m => m.ReturnMbInfo);
                if (mb != null)
                {
                    AppendOrSetMb(mb);
                }
            }
            return mb;
        }

        /// <summary>
        /// Self-defined nodes are never cached here, so each call sends a command. Walking up k
        /// parents therefore costs k commands.
        /// </summary>
        private SelfMbNodeModel GetSelfNodeById(long id)
        {
            return _commandSender.SendAndGetResult(new Commands2.SelfMbs.GetNodeCommand() { Id = id }, m => m.ReturnNode);
        }

        /// <summary>
        /// Label rule used throughout: TableName unless it equals "", otherwise Title. Only an
        /// empty TableName falls back to Title; a null TableName passes the test and `?? ""` turns
        /// it into "". With no parent the Xiang's own label is returned. Under a Zhi, the Zhi
        /// helper decides. Under a Bu, only the Bu label is returned and the Xiang's label is
        /// dropped.
        /// </summary>
        private string GetFbfxNameByXiang(MbNodeModel xiangNode)
        {
            MbNodeModel parentNode = xiangNode.ParentNodeId != null ? GetOfficialNodeById(xiangNode.ParentNodeId.Value) : null;
            if (parentNode is null)
            {
                return (xiangNode.TableName != "" ? xiangNode.TableName : xiangNode.Title) ?? "";
            }
            else
            {
                if (parentNode.NodeType == MbNodeType.Zhi)
                {
                    return GetFbfxNameByZhi(parentNode);
                }
                else if (parentNode.NodeType == MbNodeType.Bu)
                {
                    return (parentNode.TableName != "" ? parentNode.TableName : parentNode.Title) ?? "";
                }
            }
            // Reached when the parent exists but is neither Zhi nor Bu.
            return null;
        }

        /// <summary>
        /// Under a Bu parent the result is "Bu(Zhi)": a Bu labelled "A" over a Zhi labelled "B"
        /// gives "A(B)". Under any other parent the Zhi's own label is returned. With no parent, or
        /// a parent the lookup cannot find, the result is null.
        /// </summary>
        private string GetFbfxNameByZhi(MbNodeModel zhiNode)
        {
            MbNodeModel parentNode = zhiNode.ParentNodeId != null ? GetOfficialNodeById(zhiNode.ParentNodeId.Value) : null;
            if (parentNode != null)//bu can't exist zhi
            {
                if (parentNode.NodeType == MbNodeType.Bu)
                {
                    // String concatenation treats a null label as empty, so a null label here
                    // yields "(B)" or "A()" rather than null.
                    return (parentNode.TableName != "" ? parentNode.TableName : parentNode.Title)
                        + "(" + (zhiNode.TableName != "" ? zhiNode.TableName : zhiNode.Title) + ")";
                }
                else
                {
                    return (zhiNode.TableName != "" ? zhiNode.TableName : zhiNode.Title) ?? "";
                }
            }
            return null;
        }

        /// <summary>
        /// Same rules as GetFbfxNameByXiang, but each parent comes from GetSelfNodeById, so every
        /// level is a command round trip.
        /// </summary>
        private string GetSelfMbFbfxNameByXiang(SelfMbNodeModel xiangNode)
        {
            SelfMbNodeModel parentNode = xiangNode.ParentNodeId != null ? GetSelfNodeById(xiangNode.ParentNodeId.Value) : null;
            if (parentNode is null)
            {
                return (xiangNode.TableName != "" ? xiangNode.TableName : xiangNode.Title) ?? "";
            }
            else
            {
                if (parentNode.NodeType == MbNodeType.Zhi)
                {
                    return GetSelfMbFbfxNameByZhi(parentNode);
                }
                else if (parentNode.NodeType == MbNodeType.Bu)
                {
                    return (parentNode.TableName != "" ? parentNode.TableName : parentNode.Title) ?? "";
                }
            }
            return null;
        }

        /// <summary>
        /// Self-defined twin of GetFbfxNameByZhi with identical branches and the same "Bu(Zhi)"
        /// format.
        /// </summary>
        private string GetSelfMbFbfxNameByZhi(SelfMbNodeModel zhiNode)
        {
            SelfMbNodeModel parentNode = zhiNode.ParentNodeId != null ? GetSelfNodeById(zhiNode.ParentNodeId.Value) : null;
            if (parentNode != null)//bu can't exist zhi
            {
                if (parentNode.NodeType == MbNodeType.Bu)
                {
                    return (parentNode.TableName != "" ? parentNode.TableName : parentNode.Title)
                        + "(" + (zhiNode.TableName != "" ? zhiNode.TableName : zhiNode.Title) + ")";
                }
                else
                {
                    return (zhiNode.TableName != "" ? zhiNode.TableName : zhiNode.Title) ?? "";
                }
            }
            return null;
        }

        /// <summary>
        /// Returns two slots, [Bu label, Zhi label]. Slot 0 is "" when the parent is not a Bu, and
        /// both slots are null when there is no parent. Unlike the name helpers, no `?? ""` is
        /// applied, so a null TableName leaves a null slot.
        /// </summary>
        private string[] GetFbfxPathByZhi(MbNodeModel zhiNode)
        {

            MbNodeModel parentNode = zhiNode.ParentNodeId != null ? GetOfficialNodeById(zhiNode.ParentNodeId.Value) : null;

            if (parentNode != null)//bu can't exist zhi
            {
                if (parentNode.NodeType == MbNodeType.Bu)
                {
                    return new string[] {
                        parentNode.TableName != "" ? parentNode.TableName : parentNode.Title,
                        zhiNode.TableName != "" ? zhiNode.TableName : zhiNode.Title
                        };
                }
                else
                {
                    return new string[] {
                        "",
                        zhiNode.TableName != "" ? zhiNode.TableName : zhiNode.Title
                        };
                }
            }
            // A Zhi with no resolvable parent yields two nulls, which the Xiang path helper copies
            // into its first two slots.
            return new string[] { null, null };
        }

        /// <summary>
        /// Returns three slots whose positions depend on depth. Given Bu "A" &gt; Zhi "B" &gt;
        /// Xiang "C", the result is ["A","B","C"]. A Xiang directly under Bu "A" gives
        /// ["A","C",""]. A Xiang with no parent gives ["C","",""].
        /// </summary>
        private string[] GetSelfMbFbfxPathByXiang(SelfMbNodeModel xiangNode)
        {
            SelfMbNodeModel parentNode = xiangNode.ParentNodeId != null ? GetSelfNodeById(xiangNode.ParentNodeId.Value) : null;
            if (parentNode is null)
            {
                return new string[] {
                    xiangNode.TableName != "" ? xiangNode.TableName : xiangNode.Title,
                    "",
                    ""
                };
            }
            else
            {
                if (parentNode.NodeType == MbNodeType.Zhi)
                {
                    var paths = new string[3];
                    var midPaths = GetSelfMbFbfxPathByZhi(parentNode);
                    // midPaths always has two elements here, so this fills slots 0 and 1; slot 2
                    // is set next.
                    for (int i = 0; i < midPaths.Length; i++)
                    {
                        paths[i] = midPaths[i];
                    }
                    paths[2] = xiangNode.TableName != "" ? xiangNode.TableName : xiangNode.Title;
                    return paths;
                }
                else if (parentNode.NodeType == MbNodeType.Bu)
                {
                    return new string[] {
                        parentNode.TableName != "" ? parentNode.TableName : parentNode.Title,
                        xiangNode.TableName != "" ? xiangNode.TableName : xiangNode.Title,
                        ""
                    };
                }
            }
            // Reached when the parent is neither Zhi nor Bu; every slot is null.
            return new string[] { null, null, null };
        }

        /// <summary>
        /// Self-defined twin of GetFbfxPathByZhi with the same two-slot layout and null handling.
        /// </summary>
        private string[] GetSelfMbFbfxPathByZhi(SelfMbNodeModel zhiNode)
        {
            SelfMbNodeModel parentNode = zhiNode.ParentNodeId != null ? GetSelfNodeById(zhiNode.ParentNodeId.Value) : null;

            if (parentNode != null)//bu can't exist zhi
            {
                if (parentNode.NodeType == MbNodeType.Bu)
                {
                    return new string[] {
                        parentNode.TableName != "" ? parentNode.TableName : parentNode.Title,
                        zhiNode.TableName != "" ? zhiNode.TableName : zhiNode.Title
                        };
                }
                else
                {
                    return new string[] {
                        "",
                        zhiNode.TableName != "" ? zhiNode.TableName : zhiNode.Title
                        };
                }
            }
            return new string[] { null, null };
        }

        /// <summary>
        /// Official-node twin of GetSelfMbFbfxPathByXiang; the three-slot layout and depth examples
        /// are identical.
        /// </summary>
        private string[] GetFbfxPathByXiang(MbNodeModel xiangNode)
        {
            MbNodeModel parentNode = xiangNode.ParentNodeId != null ? GetOfficialNodeById(xiangNode.ParentNodeId.Value) : null;
            if (parentNode is null)
            {
                return new string[] {
                    xiangNode.TableName != "" ? xiangNode.TableName : xiangNode.Title,
                    "",
                    ""
                };
            }
            else
            {
                if (parentNode.NodeType == MbNodeType.Zhi)
                {
                    var paths = new string[3];
                    var midPaths = GetFbfxPathByZhi(parentNode);
                    for (int i = 0; i < midPaths.Length; i++)
                    {
                        paths[i] = midPaths[i];
                    }
                    paths[2] = xiangNode.TableName != "" ? xiangNode.TableName : xiangNode.Title;
                    return paths;
                }
                else if (parentNode.NodeType == MbNodeType.Bu)
                {
                    return new string[] {
                        parentNode.TableName != "" ? parentNode.TableName : parentNode.Title,
                        xiangNode.TableName != "" ? xiangNode.TableName : xiangNode.Title,
                        ""
                    };
                }
            }
            return new string[] { null, null, null };
        }



        #endregion

        #region Command Handlers
        /// <summary>
        /// Serves the cached list unless MustRefresh is set or the cache is null or empty.
        /// Otherwise it fetches the project Mbs, sorts them by Province and then SortNo, registers
        /// each in _allMbs, updates the default province, and swaps in the new list.
        /// </summary>
        public void Handle(GetCurrentMbsCommand command)
        {
            // An empty cached list counts as missing, so an empty project result is fetched again
            // on every call.
            if (!command.MustRefresh && _currentMbs?.Count > 0)
            {
                command.ReturnMbs = _currentMbs;
                return;
            }

            var mbs = _commandSender.SendAndGetResult(new GetProjectMbsCommand(), m => m.ReturnMbs)
                .OrderBy(m => (int)m.Province, true, m => m.SortNo, true);
            if (mbs?.Count > 0)
            {
                foreach (var mb in mbs)
                {
                    AppendOrSetMb(mb);
                }
            }
            // Because of the sort above, this picks the first Mb in sorted order whose province is
            // nonzero. If no Mb qualifies, the previous default is kept rather than cleared.
            var defProvinceId = mbs.XFind(m => (int)m.Province != 0)?.Province;
            if (defProvinceId != null)
            {
                _defaultProvinceId = (Province)(defProvinceId.Value);
            }
            lock (_currentMbsLocker)
            {
                _currentMbs = mbs;
            }
            command.ReturnMbs = mbs;
        }

        /// <summary>
        /// Uses GetMb, so ReturnMb is null when neither the cache nor the API knows the id.
        /// </summary>
        public void Handle(Commands2.Mbs.GetMbCommand command)
        {
            command.ReturnMb = GetMb(command.Id);
        }

        /// <summary>
        /// MbId must be positive; zero or a negative value throws. An unknown Mb leaves ReturnNodes
        /// unset. After the first load of a template, later calls return the same list instance
        /// from _mbNodesMapping.
        /// </summary>
        public void Handle(GetMbNodesCommand command)
        {
            if (!(command.MbId > 0))
            {
                throw new ArgumentOutOfRangeException(nameof(command.MbId));
            }

            MbModel mb = null;
            // Same cache-or-fetch as GetMb, written out so an unknown Mb can return early.
            if (!_allMbs.ContainsKey(command.MbId))
            {
                mb = _commandSender.SendAndGetResult(new Commands.Apis.Mb.GetMbCommand() { MbId = command.MbId }, m => m.ReturnMbInfo);
                if (mb is null)
                {
                    return;
                }
                else
                {
                    AppendOrSetMb(mb);
                }
            }
            else
            {
                mb = _allMbs[command.MbId];
            }

            //weather contain
            List<MbNodeModel> mappedNodes;
            bool mapped;
            lock (_mbNodesMapping)
            {
                mapped = _mbNodesMapping.TryGetValue(mb.MbId, out mappedNodes);
            }
            if (mapped)
            {
                command.ReturnNodes = mappedNodes;
                return;
            }

            string d;
            // The file path is built from both MbId and MbVersion, so each version of a template
            // has its own cached file.
            string fileName = PathUtils.GetMbDataFilePath(mb.MbId, mb.MbVersion);
            // weather cache
            if (File.Exists(fileName))
            {
                d = File.ReadAllText(fileName, Encoding.UTF8);
                // The cached file holds encrypted text and must be decrypted before JSON parsing.
                d = SecurityHelper.Decrypt(d);
            }
            else
            {//download
                using (var wc = new WebClient())
                {
                    // The downloaded bytes are decoded as UTF-8 and written back encrypted, so
                    // later runs take the File.Exists branch instead of downloading.
                    var fileBytes = wc.DownloadData(mb.MbDataUrl);
                    d = Encoding.UTF8.GetString(fileBytes);
                    IOUtils.CreateDirectoryForFileIfNot(fileName);
                    File.WriteAllText(fileName, SecurityHelper.Encrypt(d), Encoding.UTF8);
                }
            }
            // Empty or null JSON, or JSON without Nodes, gives an empty list. That empty list is
            // still recorded in _mbNodesMapping, so the template is not read again this session.
            var nodes = JsonConvert.DeserializeObject<MbNodesModel>(d ?? string.Empty)?.Nodes
                ?? new List<MbNodeModel>();
            // Nodes from the file replace any same-Id node cached earlier by a single lookup or
            // batch load.
            lock (_mbNodes)
            {
                foreach (var node in nodes)
                {
                    if (_mbNodes.ContainsKey(node.Id))
                    {
                        _mbNodes[node.Id] = node;
                    }
                    else
                    {
                        _mbNodes.Add(node.Id, node);
                    }
                }
            }
            // Checks again under the lock, since another call may have stored this MbId between
            // the earlier lookup and now.
            lock (_mbNodesMapping)
            {
                if (_mbNodesMapping.ContainsKey(mb.MbId))
                {
                    _mbNodesMapping[mb.MbId] = nodes;
                }
                else
                {
                    _mbNodesMapping.Add(mb.MbId, nodes);
                }
            }
            command.ReturnNodes = nodes;
        }

        /// <summary>
        /// OfficialMb selects the source, and the node is wrapped in the shared UniteMbNodeModel
        /// shape. An unknown id leaves ReturnInfo null.
        /// </summary>
        public void Handle(GetUniteMbNodeCommand command)
        {
            if (command.OfficialMb)
            {
                var node = GetOfficialNodeById(command.MbNodeId);
                if (node != null)
                {
                    command.ReturnInfo = UniteMbNodeModel.FromOfficialMbNode(node);
                }
            }
            else
            {
                var node = GetSelfNodeById(command.MbNodeId);
                if (node != null)
                {
                    command.ReturnInfo = UniteMbNodeModel.FromSelfMbNode(node);
                }
            }
        }

        /// <summary>
        /// For official nodes, the node's CellInfoId goes through GetCellData (local first, then
        /// download). An official node without a CellInfoId, or a missing node, leaves the result
        /// null. Self-defined nodes are answered by a single command.
        /// </summary>
        public void Handle(GetMbNodeCellDataCommand command)
        {
            if (command.OfficialMb)
            {
                var officialNode = GetOfficialNodeById(command.MbNodeId);
                if (officialNode?.CellInfoId != null)
                {
                    command.ReturnCellData = GetCellData(officialNode.CellInfoId.Value);
                }
            }
            else
            {
                command.ReturnCellData = _commandSender
                   .SendAndGetResult(new GetNodeCellDataCommand() { NodeId = command.MbNodeId }, m => m.ReturnCellData);
            }
        }

        /// <summary>
        /// Deduplicates the ids, takes cached nodes first, and fetches the rest in pages of 500.
        /// For example, 1203 uncached ids are fetched at i = 0, 500 and 1000, in pages of 500, 500
        /// and 203. The result lists cached nodes in input order, then fetched nodes in API order.
        /// Ids the API does not return are simply absent.
        /// </summary>
        public void Handle(BatchGetOrLoadOfficialMbNodesCommand command)
        {
            var mbNodeIds = command.MbNodeIds.XDistinct();

            var nodes = new List<MbNodeModel>();
            var needs = new List<long>();
            foreach (var mbNodeId in mbNodeIds)
            {
                MbNodeModel m;
                lock (_mbNodes)
                {
                    _mbNodes.TryGetValue(mbNodeId, out m);
                }
                if (m != null)
                {
                    nodes.Add(m);
                }
                else
                {
                    needs.Add(mbNodeId);
                }
            }

            if (needs.Count > 0)
            {
                var pageSize = 500;
                for (int i = 0; i < needs.Count; i += pageSize)
                {
                    // Each page covers needs[i] through needs[i + 499], or fewer entries on the
                    // last page.
                    var remainingIds = needs.Skip(i);
                    var pageIds = remainingIds.Take(pageSize);
                    var ns = _commandSender
                        .SendAndGetResult(new BatchGetNodesCommand() { NodeIds = pageIds }, m => m.ReturnNodes);
                    foreach (var n in ns)
                    {
                        AppendOrSetMbNode(n);
                        nodes.Add(n);
                    }
                }
            }
            command.ReturnNodes = nodes.Mapping(m => UniteMbNodeModel.FromOfficialMbNode(m));
        }

        /// <summary>
        /// The Mb is looked up from the node's MbId. ReturnMbInfo can therefore hold a node
        /// together with a null Mb when the Mb cannot be found.
        /// </summary>
        public void Handle(GetMbInfoByNodeIdCommand command)
        {
            var officalNode = GetOfficialNodeById(command.MbNodeId);
            if (officalNode != null)
            {
                var officalMb = GetMb(officalNode.MbId);
                command.ReturnMbInfo = new GetMbInfoByNodeIdCommand.MbInfoModel
                {
                    Mb = officalMb,
                    MbNode = officalNode
                };
            }
        }

        /// <summary>
        /// A Jian node is named through its parent, which is treated as a Xiang. Xiang and Zhi
        /// nodes are named directly. Any other node type, or a Jian whose parent is missing, leaves
        /// ReturnName null.
        /// </summary>
        public void Handle(GetFbfxNameCommand command)
        {
            if (command.OfficialMb)
            {
                var officialNode = GetOfficialNodeById(command.MbNodeId);
                if (officialNode != null)
                {
                    if (officialNode.NodeType == MbNodeType.Jian)
                    {
                        var parentNode = officialNode.ParentNodeId != null ? GetOfficialNodeById(officialNode.ParentNodeId.Value) : null;
                        if (parentNode != null)
                        {
                            command.ReturnName = GetFbfxNameByXiang(parentNode);
                        }
                    }
                    else if (officialNode.NodeType == MbNodeType.Xiang)
                    {
                        command.ReturnName = GetFbfxNameByXiang(officialNode);
                    }
                    else if (officialNode.NodeType == MbNodeType.Zhi)
                    {
                        command.ReturnName = GetFbfxNameByZhi(officialNode);
                    }
                }
            }
            else
            {
                var node = GetSelfNodeById(command.MbNodeId);
                if (node != null)
                {
                    if (node.NodeType == MbNodeType.Jian)
                    {
                        var parentNode = node.ParentNodeId != null ? GetSelfNodeById(node.ParentNodeId.Value) : null;
                        if (parentNode != null)
                        {
                            command.ReturnName = GetSelfMbFbfxNameByXiang(parentNode);
                        }
                    }
                    else if (node.NodeType == MbNodeType.Xiang)
                    {
                        command.ReturnName = GetSelfMbFbfxNameByXiang(node);
                    }
                    else if (node.NodeType == MbNodeType.Zhi)
                    {
                        command.ReturnName = GetSelfMbFbfxNameByZhi(node);
                    }
                }
            }
        }

        /// <summary>
        /// Same dispatch as GetFbfxNameCommand, but ReturnName receives an array: three slots for
        /// Jian or Xiang, two for Zhi.
        /// </summary>
        public void Handle(GetFbfxPathCommand command)
        {
            if (command.OfficialMb)
            {
                var officialNode = GetOfficialNodeById(command.MbNodeId);
                if (officialNode != null)
                {
                    if (officialNode.NodeType == MbNodeType.Jian)
                    {
                        var parentNode = officialNode.ParentNodeId != null ? GetOfficialNodeById(officialNode.ParentNodeId.Value) : null;
                        if (parentNode != null)
                        {
                            command.ReturnName = GetFbfxPathByXiang(parentNode);
                        }
                    }
                    else if (officialNode.NodeType == MbNodeType.Xiang)
                    {
                        command.ReturnName = GetFbfxPathByXiang(officialNode);
                    }
                    else if (officialNode.NodeType == MbNodeType.Zhi)
                    {
                        command.ReturnName = GetFbfxPathByZhi(officialNode);
                    }
                }
            }
            else
            {
                var node = GetSelfNodeById(command.MbNodeId);
                if (node != null)
                {
                    if (node.NodeType == MbNodeType.Jian)
                    {
                        var parentNode = node.ParentNodeId != null ? GetSelfNodeById(node.ParentNodeId.Value) : null;
                        if (parentNode != null)
                        {
                            command.ReturnName = GetSelfMbFbfxPathByXiang(parentNode);
                        }
                    }
                    else if (node.NodeType == MbNodeType.Xiang)
                    {
                        command.ReturnName = GetSelfMbFbfxPathByXiang(node);
                    }
                    else if (node.NodeType == MbNodeType.Zhi)
                    {
                        command.ReturnName = GetSelfMbFbfxPathByZhi(node);
                    }
                }
            }
        }

        /// <summary>
        /// If the node is cached and its whole template is already in _mbNodesMapping, children are
        /// filtered from that list in file order with no network call. Otherwise the per-node child
        /// cache or the API answers. Whatever the API returns, including null, is stored under
        /// NodeId and served on later calls.
        /// </summary>
        public void Handle(Commands2.Mbs.GetNextLevelNodesCommand command)
        {
            MbNodeModel mbNode;
            lock (_mbNodes)
            {
                _mbNodes.TryGetValue(command.NodeId, out mbNode);
            }
            if (mbNode != null)
            {
                var mbId = mbNode.MbId;
                List<MbNodeModel> mbNodes;
                lock (_mbNodesMapping)
                {
                    _mbNodesMapping.TryGetValue(mbId, out mbNodes);
                }
                if (mbNodes != null)
                {
                    command.ReturnNodes = mbNodes.XFindAll(m => m.ParentNodeId == command.NodeId);
                    return;
                }
            }
            if (_nextLevelNodes.ContainsKey(command.NodeId))
            {
                command.ReturnNodes = _nextLevelNodes[command.NodeId];
            }
            else
            {
                var nodes = _commandSender.SendAndGetResult(new Commands.Apis.Mb.GetNextLevelNodesCommand { NodeId = command.NodeId }, m => m.ReturnNodes);
                lock (_nextLevelNodes)
                {
                    if (_nextLevelNodes.ContainsKey(command.NodeId))
                    {
                        _nextLevelNodes[command.NodeId] = nodes;
                    }
                    else
                    {
                        _nextLevelNodes.Add(command.NodeId, nodes);
                    }
                }
                command.ReturnNodes = nodes;
            }

        }

        /// <summary>
        /// Returns without a result until GetCurrentMbsCommand has found a nonzero province. When
        /// one is set, ReturnProvinceStandard gets the display text of the matching enum value.
        /// </summary>
        public void Handle(GetUserProvinceInfoForBYDCommand command)
        {
            if (_defaultProvinceId is null)
            {
                return;
            }

            foreach (Province m in Enum.GetValues(typeof(Province)))
            {
                if (m == _defaultProvinceId.Value)
                {
                    command.ReturnProvinceStandard = m.GetDisplay<Province>();
                }
            }
        }

        /// <summary>
        /// Same cell lookup as the official branch of GetMbNodeCellDataCommand, but keyed directly
        /// by CellInfoId.
        /// </summary>
        public void Handle(GetMbCellDataCommand command)
        {
            command.ReturnCellData = GetCellData(command.CellInfoId);
        }
        #endregion

        #region Search
        /// <summary>
        /// Returns ancestors with the farthest first and the direct parent last. A level of 2 or
        /// less yields just the parent, and level n yields up to n − 1 ancestors. For example,
        /// level 3 gives [grandparent, parent]. The walk stops early when an id is not in mbNodes.
        /// </summary>
        private List<MbNodeModel> GetParentNodes(List<MbNodeModel> mbNodes, long? parentNodeId, int level)
        {
            var result = new List<MbNodeModel>();
            if (parentNodeId is null)
            {
                return result;
            }
            var parentNode = mbNodes?.XFind(m => m.Id == parentNodeId.Value);
            if (parentNode is null)
            {
                return result;
            }

            if (level > 2)
            {
                var parentParentNodes = GetParentNodes(mbNodes, parentNode.ParentNodeId, level - 1);
                if (parentParentNodes?.Count > 0)
                {
                    result.AddRange(parentParentNodes);
                }
            }

            result.Add(parentNode);
            return result;
        }


        /// <summary>
        /// Holds a node with its score so results can be sorted; only Node is returned to the
        /// caller.
        /// </summary>
        private class SearchNodeModel
        {
            public MbNodeModel Node { get; set; }
            public MbModel Mb { get; set; }
            public int Score { get; set; }
        }
        /// <summary>
        /// A node scores only if its own Title contains at least one keyword. After that, each
        /// keyword found anywhere in its ancestor-title path earns 10, and the node type adds a
        /// bonus.
        /// </summary>
        private int ComputeMatchScore(
            MbModel mb,
            MbNodeModel node,
            List<MbNodeModel> mbNodes,
            List<string> keywords,
            int upQueryLevel
            )
        {
            if (!keywords.XAny(m => node.Title.Contains(m)))
            {
                return 0;
            }

            // upQueryLevel bounds how many ancestors are joined in, following GetParentNodes'
            // level rule.
            var parentNodes = GetParentNodes(mbNodes, node.ParentNodeId, upQueryLevel) ?? new List<MbNodeModel>();
            // Titles are joined with no separator, so a keyword can match across the boundary of
            // two titles; for example, parent "…ab" followed by node "c…" matches "bc".
            var parentPath = string.Join(string.Empty, parentNodes.Mapping(m => m.Title).ToArray()) + node.Title;

            int score = 0;
            foreach (var keyword in keywords)
            {
                //同一path，两个不同关键字匹配，则会多次计分。
                if (parentPath.Contains(keyword))
                {
                    score += 10;
                }
            }

            // The gate above ensures a keyword appears in the node's title, which ends the path,
            // so score is at least 10 here. Example: keywords X and Y both found in the path of a
            // Xiang node give 20 + 10 = 30.
            if (score > 0)
            {
                switch (node.NodeType)
                {
                    case (MbNodeType.Bu):
                        score += 0;
                        break;
                    case (MbNodeType.Zhi):
                        score += 5;
                        break;
                    case (MbNodeType.Xiang):
                        score += 10;
                        break;
                    case (MbNodeType.Shi):
                        score += 15;
                        break;
                    // Jian receives the largest bonus. Node types not listed here, such as Folder,
                    // add nothing.
                    case (MbNodeType.Jian):
                        score += 18;
                        break;
                }
            }
            return score;
        }

        /// <summary>
        /// Size must be positive and Keywords non-empty; a null or empty Keywords list throws
        /// ArgumentNullException. Every node of every current Mb is scored, and the top Size nodes
        /// by descending score are returned.
        /// </summary>
        public void Handle(SearchNodeCommand command)
        {
            if (!(command.Size > 0))
            {
                throw new ArgumentOutOfRangeException(nameof(command.Size));
            }
            if (!(command.Keywords?.Count > 0))
            {
                throw new ArgumentNullException(nameof(command.Keywords));
            }
            var nodeList = new List<SearchNodeModel>();
            // Going through the command sender means the cached Mb list and per-Mb node lists are
            // reused. The first search may read or download every template's data file.
            var mbs = _commandSender.SendAndGetResult(new GetCurrentMbsCommand(), m => m.ReturnMbs);
            foreach (var mb in mbs)
            {
                var nodes = _commandSender.SendAndGetResult(
                    new GetMbNodesCommand { MbId = mb.MbId }, m => m.ReturnNodes);
                // A template with no nodes, or one whose MbId is not positive or unknown,
                // contributes nothing.
                if (!(nodes?.Count > 0))
                {
                    continue;
                }

                foreach (var node in nodes)
                {
                    var s = ComputeMatchScore(mb, node, nodes, command.Keywords, command.UpQueryLevel);
                    if (s > 0)
                    {
                        nodeList.Add(new SearchNodeModel { Node = node, Mb = mb, Score = s });
                    }
                }
            }
            command.ReturnNodes = nodeList.OrderByDesc(m => m.Score).Take(command.Size).Mapping(m => m.Node);
        }

        /// <summary>
        /// Climbs from the given id to the root and returns the nodes root-first, ending with the
        /// node for that id. For example, Bu &gt; Zhi gives [Bu, Zhi]. The result is null when the
        /// starting id is absent; if a higher ancestor is absent, the path simply starts at the
        /// highest node found.
        /// </summary>
        private List<MbNodeModel> GetPath(List<MbNodeModel> db, long partentId)
        {
            var child = db.XFind(m => m.Id == partentId);
            if (child is null)
            {
                return null;
            }
            var result = new List<MbNodeModel>();
            if (child.ParentNodeId.HasValue)
            {
                var path = GetPath(db, child.ParentNodeId.Value);
                if (path?.Count > 0)
                {
                    result.AddRange(path);
                }
            }
            result.Add(child);
            return result;
        }

        /// <summary>
        /// Needs the node already in _mbNodes and its Mb in _allMbs; otherwise ReturnPaths is left
        /// unset. The path runs to the node's parent, so the node itself is excluded: for Bu &gt;
        /// Zhi &gt; Xiang, asking for the Xiang returns [Bu, Zhi].
        /// </summary>
        public void Handle(GetNodePathCommand command)
        {
            MbNodeModel node;
            lock (_mbNodes)
            {
                _mbNodes.TryGetValue(command.NodeId, out node);
            }
            if (node == null)
            {
                return;
            }

            // A root node has no parent to build a path to, so it returns nothing.
            if (!node.ParentNodeId.HasValue)
            {
                return;
            }
            if (!_allMbs.ContainsKey(node.MbId))
            {
                return;
            }

            var mb = _allMbs[node.MbId];
            var nodes = _commandSender
                .SendAndGetResult(new GetMbNodesCommand() { MbId = mb.MbId }, m => m.ReturnNodes);
            command.ReturnPaths = GetPath(nodes, node.ParentNodeId.Value);
        }
        #endregion

        #region 目录基础
        /// <summary>
        /// Same cache-then-API lookup as the other official handlers; unknown ids give null.
        /// </summary>
        public void Handle(GetMbNodeCommand command)
        {
            command.ReturnNode = GetOfficialNodeById(command.NodeId);
        }

        /// <summary>
        /// 模板参数信息：只有存在的官方表格节点才有；模板没有标题前缀，前缀为空
        /// </summary>
        public void Handle(GetMbParaInfoCommand command)
        {
            // Unknown ids and Folder nodes leave ReturnInfo null. Any other official node gets a
            // default MbParaInfoModel with no fields set here.
            var node = GetOfficialNodeById(command.NodeId);
            if (node != null && node.NodeType != MbNodeType.Folder)
            {
                command.ReturnInfo = new MbParaInfoModel();
            }
        }
        #endregion

        /// <summary>
        /// Shape of a template data file: a top-level object whose Nodes array is deserialized in
        /// GetMbNodesCommand.
        /// </summary>
        private class MbNodesModel
        {
            public List<MbNodeModel> Nodes { get; set; }
        }
    }
}
