/*
 * Implements IUnitProjectSettingAccess for one unit project by turning each get or save into a
 * command sent through the injected ICommandSender. The project id is fixed at construction and
 * set on every command. Reads take their value from a property of the command after the send;
 * writes only send.
 */
using System.Collections.Generic;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using GarroRa.Commands2.UnitProjectDatas;

namespace GarroRa.Utils
{
    class DefaultUnitProjectSettingAccess : IUnitProjectSettingAccess
    {
        private long _unitProjectId;
        private ICommandSender _commandSender;

        public DefaultUnitProjectSettingAccess(ICommandSender commandSender, long unitProjectId)
        {
            _commandSender = commandSender;
            _unitProjectId = unitProjectId;
        }

        public string GetItem(string key)
        {
            // The setting key is passed as the link id, so each setting is read and written as the
            // content of a link on the unit project.
            return _commandSender.SendAndGetResult(new GetLinkContentCommand
            {
                LinkId = key,
                UnitProjectId = _unitProjectId
            }, m => m.ReturnContent);
        }

        public Dictionary<string, string> GetItems()
        {
            return _commandSender.SendAndGetResult(new GetOrLoadLinksCommand
            {
                UnitProjectId = _unitProjectId
            }, m => m.ReturnLinks);
        }

        public void SaveItem(string key, string value)
        {
            _commandSender.Send(new SaveLinkCommand
            {
                UnitProjectId = _unitProjectId,
                LinkId = key,
                Content = value
            });
        }

        public void SaveItems(Dictionary<string, string> items)
        {
            _commandSender.Send(new SaveLinksCommand
            {
                Links = items,
                UnitProjectId = _unitProjectId
            });
        }
    }
}
