/*
 * Keeps an in-memory cache of link contents per unit project, keyed by link id, and writes changes
 * back through the command bus. GetOrLoadLinksCommand fills the cache from GetLinkSettingsCommand,
 * and reading a single link goes to the cache only. Saves merge into the cache and then send
 * SaveLinkSettingsCommand on a worker thread. It also builds the suggested material info from
 * command fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyroRex.Ioc;
using SyroRex.Bus;
using GarroRa.Commands2.UnitProjectDatas;

using SyroRex.Extensions;
using SyroRex.Utils;
using GarroRa.Utils;
using GarroRa.Commands.Apis.Common;
using SyroRex.Logging;

namespace GarroRa.Handlers2
{
    internal class UnitProjectDataHandlers:
        ICommandHandler<GetOrLoadLinksCommand>,
        ICommandHandler<GetLinkContentCommand>,
        ICommandHandler<SaveLinksCommand>,
        ICommandHandler<SaveLinkCommand>,
        ICommandHandler<GarroRa.Commands2.Commons.GetYnMaterialInfoCommand.GetYnMaterialInfoCommandData>
    {
        /// <summary>
        /// Maps each unit project id to its link id to content map; this dictionary is also the
        /// lock object for merges and reloads.
        /// </summary>
        Dictionary<long, Dictionary<string, string>> _unitProjectLinks = new Dictionary<long, Dictionary<string, string>>();

        #region =========private===========================

        /// <summary>
        /// Merges saveLinks into the cached map, counting new keys and changed values; unchanged
        /// values count nothing, so saving identical content sends no command. For a project not
        /// yet cached, the caller's dictionary itself becomes the cache entry and counts as one
        /// change, even when empty. The full merged map, not just the changes, is sent
        /// asynchronously, and a failure there is only logged.
        /// </summary>
        void SaveLinks(long unitProjectId, Dictionary<string, string> saveLinks)
        {
            Dictionary<string, string> links;
            int changedCount = 0;
            lock (_unitProjectLinks)
            {
                if (_unitProjectLinks.ContainsKey(unitProjectId))
                {
                    links = _unitProjectLinks[unitProjectId];
                    foreach (var kv in saveLinks)
                    {
                        if (links.ContainsKey(kv.Key))
                        {
                            if (links[kv.Key] != kv.Value)
                            {
                                links[kv.Key] = kv.Value;
                                changedCount++;
                            }
                        }
                        else
                        {
                            links.Add(kv.Key, kv.Value);
                            changedCount++;
                        }
                    }
                }
                else
                {
                    _unitProjectLinks.Add(unitProjectId, saveLinks);
                    changedCount++;
                    links = saveLinks;
                }
            }
            if (changedCount == 0)
            {
                return;
            }
            ThreadUtils.QueueUserWorkItem((obj) =>
            {
                try
                { 
                _commandSender.Send(new SaveLinkSettingsCommand()
                {
                    UnitProjectId = unitProjectId,
                    LinkAndSettings = links
                });
                }
                catch (Exception e)
                {
                        _logFactory?.Create<UnitProjectDataHandlers>().Error(e);
                }
            }, null);
        }

        #endregion

        #region _container,_commandSender,_eventPublisher
        IContainer _container = null;
        ILogFactory _logFactory
        {
            get { return _container.GetObject<ILogFactory>(); }
        }

        ICommandSender _commandSender
        {
            get { return _container.GetObject<ICommandSender>(); }
        }

        IEventPublisher _eventPublisher
        {
            get { return _container.GetObject<IEventPublisher>(); }
        }
        #endregion

        public UnitProjectDataHandlers()
        {
            _container = SyroRex.AppContext.Container;
        }

        /// <summary>
        /// Serves the cached map unless MustRefresh is set or nothing is cached. In either of those
        /// cases it fetches with GetLinkSettingsCommand and replaces the whole cache entry, so a
        /// refresh drops any cached content the store does not return.
        /// </summary>
        public void Handle(GetOrLoadLinksCommand command)
        {
            if (!command.MustRefresh)
            {
                if (_unitProjectLinks.ContainsKey(command.UnitProjectId))
                {
                    command.ReturnLinks = _unitProjectLinks[command.UnitProjectId];
                    return;
                }
            }
            var originalLinks = _commandSender.SendAndGetResult(new GetLinkSettingsCommand() { UnitProjectId = command.UnitProjectId }, m => m.ReturnLinkAndSettings);
            lock (_unitProjectLinks)
            {
                if (_unitProjectLinks.ContainsKey(command.UnitProjectId))
                {
                    _unitProjectLinks[command.UnitProjectId] = originalLinks;
                }
                else
                {
                    _unitProjectLinks.Add(command.UnitProjectId, originalLinks);
                }
            }
            command.ReturnLinks= originalLinks;
        }
        /// <summary>
        /// Requires the project to be cached already, since the indexer throws for an unknown
        /// UnitProjectId. An unknown LinkId leaves ReturnContent untouched.
        /// </summary>
        public void Handle(GetLinkContentCommand command)
        {
            string content;
            if (_unitProjectLinks[command.UnitProjectId].TryGetValue(command.LinkId, out content))
            {
                command.ReturnContent = content;
            }
        }

        public void Handle(SaveLinksCommand command)
        {
            SaveLinks(command.UnitProjectId, command.Links);
        }

        public void Handle(SaveLinkCommand command)
        {
            // Wraps the single link in a one-entry dictionary so it goes through the same merge
            // and save path.
            SaveLinks(command.UnitProjectId, new Dictionary<string, string>().AddItem(command.LinkId, command.Content).ToDictionary());
        }

        /// <summary>
        /// 原材料信息的建议值：选定的名称，检测单位未选定时取单位工程设置中的第一行
        /// </summary>
        public void Handle(GarroRa.Commands2.Commons.GetYnMaterialInfoCommand.GetYnMaterialInfoCommandData command)
        {
            var appraiseUnitName = command.AppraiseUnitName;
            if (string.IsNullOrEmpty(appraiseUnitName))
            {
                // Splits the multi-line setting on carriage return and line feed characters, drops
                // empty entries and takes the first remaining line; for example, A followed by a
                // newline and B gives A. A null setting, or one with no text lines, leaves the
                // name null.
                appraiseUnitName = command.AppraiseUnitSettingProjectMever?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ElementAtOrDefault(0);
            }
            command.ReturnInfo = new GarroRa.Commands2.Commons.GetYnMaterialInfoCommand.YnMaterialInfoModel()
            {
                AppraiseUnitName = appraiseUnitName,
                BuildUnitName = command.BuildUnitName
            };
        }
    }
}
