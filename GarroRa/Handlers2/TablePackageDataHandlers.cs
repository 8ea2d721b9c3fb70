/*
 * Caches table package sets and each set's packages, serves them through command handlers, and
 * keeps that cache in step with server calls made through the container's command sender. Sets are
 * loaded into _sets once and reloaded on request. A set's package list is reloaded when its cached
 * version falls behind the set's DataVersion. Create and delete handlers call the server first and
 * then patch only the cached lists that already exist. The search handler loads every set and its
 * packages, scores each package by looking up its item nodes, and returns the highest-scoring
 * packages.
 */
using SyroRex;
using SyroRex.Bus;
using SyroRex.Extensions;
using SyroRex.Ioc;
using GarroRa.Commands.Apis.TablePackages;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.TablePackageDatas;
using GarroRa.Models;
using System;
using System.Collections.Generic;
using AppContext = SyroRex.AppContext;

namespace GarroRa.Handlers2
{
    /// <summary>
    /// 检定项分包数据处理
    /// </summary>
    class TablePackageDataHandlers:
        HandlerBase,
        ICommandHandler<GetOrLoadSetsCommand>,
        ICommandHandler<GetOrLoadSetPackagesCommand>,
        ICommandHandler<Commands2.TablePackageDatas.CreateSetCommand>,
        ICommandHandler<CreatePackageCommand>,
        ICommandHandler<CreatePackagesCommand>,
        ICommandHandler<Commands2.TablePackageDatas.DeleteSetCommand>,
        ICommandHandler<DeletePackageCommand>,
        ICommandHandler<SearchPackageCommand>
    {
        /// <summary>
        /// Stays null until the first GetOrLoadSetsCommand; the create and delete set handlers skip
        /// their cache update while it is null. Writes to it are guarded by _setsLocker.
        /// </summary>
        private List<TablePackageSetModel> _sets;
        private object _setsLocker = new object();

        /// <summary>
        /// Maps a set id to its loaded packages. Writes lock on the dictionary itself.
        /// </summary>
        private Dictionary<long, List<TablePackageModel>> _setPackages = new Dictionary<long, List<TablePackageModel>>();
        /// <summary>
        /// Holds the data version each cached package list was loaded at, keyed by set id, so it
        /// can be compared with the set's current DataVersion.
        /// </summary>
        private Dictionary<long, long> _setPackageDataVersions = new Dictionary<long, long>();

        private IContainer _container;
        /// <summary>
        /// The sender is resolved from the container on every access rather than being held in a
        /// field.
        /// </summary>
        private ICommandSender _commandSender { get { return this._container.GetObject<ICommandSender>(); } }

        public TablePackageDataHandlers()
        {
            this._container = AppContext.Container;
        }

        /// <summary>
        /// 获取或者加载检定项分包集合集
        /// </summary>
        public void Handle(GetOrLoadSetsCommand command)
        {
            if(command.MustRefresh ||
                this._sets == null)
            {
                var result = this._commandSender.SendAndGetResult<List<TablePackageSetModel>, GetTablePackageSetsCommand>(
                    new GetTablePackageSetsCommand(),
                    m => m.ReturnList);
                // A null server result becomes an empty list, so callers get a non-null list after
                // a load.
                var newSets = result == null ? new List<TablePackageSetModel>() : result;

                lock(this._setsLocker)
                {
                    this._sets = newSets;
                }
            }
            command.ReturnList = this._sets;
        }

        public void Handle(GetOrLoadSetPackagesCommand command)
        {
            // The lookup expects _sets to be loaded already and to contain SetId, because the
            // set's DataVersion and PackageDataFileUrl are read below.
            var set = this._sets.Find(m => m.Id == command.SetId);

            // Example: if the cached version is 3 and set.DataVersion is 3, the cached list is
            // returned. If set.DataVersion is 4, the package file is fetched again.
            if(!command.MustRefresh &&
                this._setPackages.ContainsKey(command.SetId) &&
                this._setPackageDataVersions[command.SetId] >= set.DataVersion)
            {
                //从缓存中取
                command.ReturnList = this._setPackages[command.SetId];
                return;
            }

            TablePackageSetDataModel newData = this._commandSender.SendAndGetResult<TablePackageSetDataModel, GetTablePackageSetDataCommand>(
                new GetTablePackageSetDataCommand() { PackageDataFileUrl = set.PackageDataFileUrl },
                m => m.ReturnData);

            //1.套餐集更新
            if(set.DataVersion != newData.DataVersion)
            {
                // The set takes the version of the file just fetched, so the next call finds the
                // cached version equal to it and hits the cache.
                set.DataVersion = newData.DataVersion;
            }

            //2.该集合数据版本
            lock(this._setPackageDataVersions)
            {
                if(this._setPackageDataVersions.ContainsKey(set.Id))
                {
                    this._setPackageDataVersions[set.Id] = newData.DataVersion;
                }
                else
                {
                    this._setPackageDataVersions.Add(set.Id, newData.DataVersion);
                }
            }

            //3.该集合数据
            var newPackages = newData.Packages;
            lock(this._setPackages)
            {
                if(this._setPackages.ContainsKey(set.Id))
                {
                    this._setPackages[set.Id] = newPackages;
                }
                else
                {
                    this._setPackages.Add(set.Id, newPackages);
                }
            }
            command.ReturnList = newPackages;
        }

        public void Handle(Commands2.TablePackageDatas.CreateSetCommand command)
        {
            var newSet = this._commandSender.SendAndGetResult<TablePackageSetModel, Commands.Apis.TablePackages.CreateSetCommand>(
                new Commands.Apis.TablePackages.CreateSetCommand { Name = command.Name, SortNo = command.SortNo },
                m => m.ReturnSet);

            // When sets were never loaded, nothing is cached yet; the next load gets the new set
            // from the server.
            if(this._sets != null)
            {
                lock(this._setsLocker)
                {
                    this._sets.Add(newSet);
                }
            }
            command.ReturnSet = newSet;
        }

        public void Handle(CreatePackageCommand command)
        {
            // SetId must be positive; it is checked before any server call.
            if(command.SetId <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(command.SetId));
            }

            //1.向服务器创建
            var newId = this._commandSender.SendAndGetResult<long, CreateTablePackageCommand>(
                new CreateTablePackageCommand
                {
                    Name = command.Name,
                    SortNo = command.SortNo,
                    ParentId = command.ToPackageId,
                    Descript = command.Descript,
                    TBTablePackageId = command.TbTablePackageId,
                    Items = command.Items?.Mapping(m => new CreateTablePackageCommand.ItemModel
                    {
                        MbFolderName = m.MbFolderName,
                        MbNodeId = m.MbNodeId,
                        OfficialMb = m.OfficialMb
                    })
                },
                m => m.ReturnId);

            //2.成功后添加到本地数据,缓存中存在的集合才添加
            var newPackage = new TablePackageModel
            {
                Id = newId,
                Name = command.Name,
                ParentId = command.ToPackageId,
                SortNo = command.SortNo,
                Descript = command.Descript,
                SetId = command.SetId,
                Items = command.Items,
                TbTablePackageId = command.TbTablePackageId
            };
            // The new package goes only into a package list that is already cached; an unloaded
            // set picks it up on its next load.
            lock(this._setPackages)
            {
                if(this._setPackages.ContainsKey(command.SetId))
                {
                    this._setPackages[command.SetId].Add(newPackage);
                }
            }
            command.ReturnPackage = newPackage;
        }

        public void Handle(CreatePackagesCommand command)
        {
            if(command.SetId <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(command.SetId));
            }

            // Null and empty lists are both rejected here.
            if(!(command.Packages?.Count > 0))
            {
                throw new ArgumentNullException(nameof(command.Packages));
            }

            //1.向服务器批量创建
            var newIds = this._commandSender.SendAndGetResult<List<long>, CreateTablePackagesCommand>(
                new CreateTablePackagesCommand
                {
                    ParentId = command.ToPackageId,
                    SetId = command.SetId,
                    Packages = command.Packages.Mapping(package => new CreateTablePackagesCommand.PackageModel
                    {
                        Name = package.Name,
                        SortNo = package.SortNo,
                        Descript = package.Descript,
                        TbTablePackageId = package.TbTablePackageId,
                        Items = package.Items?.Mapping(m => new CreateTablePackagesCommand.ItemModel
                        {
                            MbFolderName = m.MbFolderName,
                            MbNodeId = m.MbNodeId,
                            OfficialMb = m.OfficialMb
                        })
                    })
                },
                m => m.ReturnIds);

            // The server's ids are matched to the requested packages by position, so a count
            // mismatch throws before the cache is touched.
            if(newIds.Count != command.Packages.Count)
            {
                throw new InvalidOperationException();
            }

            //2.成功后添加到本地数据,缓存中存在的集合才添加
            var newPackages = new List<TablePackageModel>();
            for(var i = 0;i < newIds.Count;i++)
            {
                var id = newIds[i];
                var package = command.Packages[i];

                var newPackage = new TablePackageModel
                {
                    Id = id,
                    Name = package.Name,
                    SortNo = package.SortNo,
                    Descript = package.Descript,
                    ParentId = command.ToPackageId,
                    SetId = command.SetId,
                    TbTablePackageId = package.TbTablePackageId,
                    Items = package.Items
                };
                lock(this._setPackages)
                {
                    if(this._setPackages.ContainsKey(command.SetId))
                    {
                        this._setPackages[command.SetId].Add(newPackage);
                    }
                }
                newPackages.Add(newPackage);
            }
            command.ReturnPackages = newPackages;
        }

        public void Handle(Commands2.TablePackageDatas.DeleteSetCommand command)
        {
            // The server delete runs first; if it throws, the cached list stays as it was.
            this._commandSender.Send(new Commands.Apis.TablePackages.DeleteSetCommand { Id = command.Id });

            if(this._sets != null)
            {
                lock(this._setsLocker)
                {
                    var set = this._sets.XFind(m => m.Id == command.Id);
                    if(set != null)
                    {
                        this._sets.Remove(set);
                    }
                }
            }
        }

        public void Handle(DeletePackageCommand command)
        {
            if(command.SetId <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(command.SetId));
            }

            // Only this one package is removed from the cache; other packages whose ParentId
            // points to it stay in the list.
            this._commandSender.Send(new Commands.Apis.TablePackages.DeleteTablePackageCommand { Id = command.Id });

            if(this._setPackages.ContainsKey(command.SetId))
            {
                var package = this._setPackages[command.SetId].XFind(m => m.Id == command.Id);
                if(package != null)
                {
                    lock(this._setPackages)
                    {
                        this._setPackages[command.SetId].Remove(package);
                    }
                }
            }
        }

        #region 数据查询

        /// <summary>
        /// Walks up from parentNodeId and returns ancestors with the topmost first and the starting
        /// node last. It returns level-1 nodes when level is 2 or more, and one node below that.
        /// For example, level 4 gives [great-grandparent, grandparent, parent]. A missing id or a
        /// null parent ends the chain early.
        /// </summary>
        private List<MbNodeModel> GetParentNodes(List<MbNodeModel> mbNodes,long? parentNodeId,int level)
        {
            var nodeList = new List<MbNodeModel>();
            if(parentNodeId == null)
            {
                return nodeList;
            }

            var node = mbNodes == null ? null : mbNodes.XFind(m => m.Id == parentNodeId.Value);
            if(node == null)
            {
                return nodeList;
            }

            //增加祖级节说明
            if(level > 2)
            {
                var parentList = this.GetParentNodes(mbNodes, node.ParentNodeId, level - 1);
                if(parentList?.Count > 0)
                {
                    nodeList.AddRange(parentList);
                }
            }
            nodeList.Add(node);
            return nodeList;
        }

        private int ComputeMatchScore(TablePackageModel package,TablePackageModel parentNode,
            List<string> keywords,int upQueryLevel)
        {
            // A package without items scores 0 even when its name matches a keyword.
            if(!(package.Items?.Count > 0))
            {
                return 0;
            }

            var nodes = new List<UniteMbNodeModel>();
            foreach (var packageItem in package.Items)
            {
                var node = this._commandSender.SendAndGetResult<UniteMbNodeModel,GetUniteMbNodeCommand>(
                    new GetUniteMbNodeCommand
                    {
                        OfficialMb=packageItem.OfficialMb,
                        MbNodeId=packageItem.MbNodeId
                    },
                    m=>m.ReturnInfo);
                if(node != null)
                {
                    nodes.Add(node);
                }
            }
            if(nodes.Count == 0)
            {
                return 0;
            }

            //计算匹配度
            var score = 0;
            foreach (var node in nodes)
            {
                var title = string.Empty;
                var score2 = 0;
                // The type bonus and the ancestor titles are added only when a keyword occurs in
                // the node's own title. Otherwise only the package name below is matched.
                if (keywords.XAny(m => node.Title.Contains(m)))
                {
                    //父节点标题
                    if(node.OfficialMb)
                    {
                        var mbNode = this._commandSender.SendAndGetResult<MbNodeModel, GetMbNodeCommand>(
                            new GetMbNodeCommand { NodeId = node.Id },
                            m => m.ReturnNode);
                        if(mbNode != null)
                        {
                            var mbNodes = this._commandSender.SendAndGetResult<List<MbNodeModel>, GetMbNodesCommand>(
                                new GetMbNodesCommand { MbId = mbNode.MbId },
                                m => m.ReturnNodes);

                            var parentNodes = this.GetParentNodes(mbNodes, mbNode.ParentNodeId, upQueryLevel);
                            if(parentNodes == null)
                            {
                                parentNodes = new List<MbNodeModel>();
                            }
                            // Ancestor titles are joined with no separator in front of the node
                            // title, so keywords that span titles can match too.
                            title = string.Join(string.Empty, parentNodes.Mapping(m => m.Title).ToArray()) + node.Title;
                        }
                        else
                        {
                            title = node.Title;
                        }
                    }
                    else
                    {
                        title = node.Title;
                    }
                 

                    //父节点包含关键字
                    if(node.NodeType == MbNodeType.Bu)
                    {
                        score2 += 0;
                    }
                    else if(node.NodeType == MbNodeType.Zhi)
                    {
                        score2 += 5;
                    }
                    else if(node.NodeType == MbNodeType.Xiang)
                    {
                        score2 += 10;
                    }
                    else if(node.NodeType == MbNodeType.Shi)
                    {
                        score2 += 15;
                    }
                    else if(node.NodeType == MbNodeType.Jian)
                    {
                        score2 += 18;
                    }
                }
                else
                {
                    title = string.Empty;//不要
                }

                // Each keyword found in the combined title adds 10. Example: with keywords k1 and
                // k2, a Shi node whose title holds k1 and a package name holding k2 scores
                // 15+10+10 = 35.
                title = title + package.Name;
                foreach (var keyword in keywords)
                {
                    if(title.Contains(keyword))
                    {
                        score2 += 10;
                    }
                }

                //计算最终得分
                if(score < score2)
                {
                    score = score2;
                }
            }

            return score;
        }

        /// <summary>
        /// Pairs a matched package with its set and score so the results can be ranked.
        /// </summary>
        class SearchNodeModel
        {
            public TablePackageSetModel Set { get; set; }

            public TablePackageModel Package { get; set; }

            public int Score { get; set; }
        }

        public void Handle(SearchPackageCommand command)
        {
            if(command.Size <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(command.Size));
            }

            if(!(command.Keywords?.Count > 0))
            {
                throw new ArgumentNullException(nameof(command.Keywords));
            }

            // Sets and their packages are fetched through GetOrLoadSetsCommand and
            // GetOrLoadSetPackagesCommand, so cached data is used where it is current.
            var sets = this._commandSender.SendAndGetResult<List<TablePackageSetModel>, GetOrLoadSetsCommand>(
                new GetOrLoadSetsCommand(), 
                m=>m.ReturnList);

            var matchNodes = new List<SearchNodeModel>();
            foreach (var set in sets)
            {
                var packages = this._commandSender.SendAndGetResult<List<TablePackageModel>, GetOrLoadSetPackagesCommand>(
                     new GetOrLoadSetPackagesCommand { SetId = set.Id },
                     m => m.ReturnList);

                if(!(packages?.Count > 0))
                {
                    continue;
                }

                foreach (var package in packages)
                {
                    // The parent is looked up within the same set's packages; it is passed on to
                    // scoring.
                    var parentPackage = package.ParentId == null ? null : packages.XFind(m => m.Id == package.ParentId.Value);
                    var matchScore = ComputeMatchScore(package, parentPackage,
                        command.Keywords, command.UpQueryLevel);
                    // Packages that score 0 are left out of the results.
                    if(matchScore > 0)
                    {
                        matchNodes.Add(new SearchNodeModel
                        {
                            Set = set,
                            Package = package,
                            Score = matchScore
                        });
                    }
                }

                // This runs again after each set. Because matchNodes keeps growing, the final
                // value ranks all sets together; it is never assigned when there are no sets.
                command.ReturnList = matchNodes
                    .OrderByDesc(m => m.Score)
                    .Take(command.Size)
                    .Mapping(m => m.Package);
            }
        }

        #endregion

    }
}
