/*
 * Keeps permission state in memory and serves it through bus commands: a single manager flag and a
 * per-unit-project map of edit and design flags. Update commands change only the fields whose
 * nullable values are set and leave the rest as they were. Get commands return fresh copies, so
 * callers cannot alter the stored models.
 */
using GarroRa.Commands2.Identities;
using SyroRex.Bus;
using System.Collections.Generic;
using GarroRa.Models;

namespace GarroRa.Handlers2
{
    class IdentityHandlers : ICommandHandler<UpdatePermissionCommand>, ICommandHandler<GetPermissionCommand>,
        ICommandHandler<UpdateUnitProjectPermissionCommand>, ICommandHandler<GetUnitProjectPermissionCommand>
    {
        PermissionModel _permission = new PermissionModel();

        Dictionary<long, UnitProjectPermissionModel> _unitProjectPermissions
            = new Dictionary<long, UnitProjectPermissionModel>();
        public void Handle(UpdatePermissionCommand command)
        {
            // A null IsManager leaves the current flag unchanged, so an update carrying only nulls
            // changes nothing.
            if (command.IsManager.HasValue)
            {
                _permission.IsManager = command.IsManager.Value;
            }
        }

        public void Handle(GetPermissionCommand command)
        {
            command.ReturnPermission = new PermissionModel
            {
                IsManager = _permission.IsManager,
            };
        }

        public void Handle(UpdateUnitProjectPermissionCommand command)
        {
            lock(_unitProjectPermissions)
            {
                if(!_unitProjectPermissions.ContainsKey(command.UnitProjectId))
                {
                    // The first update for a project creates a default entry, so the project is
                    // registered even when both flags are null.
                    _unitProjectPermissions.Add(command.UnitProjectId,new UnitProjectPermissionModel());
                }

                if(command.AllowEdit.HasValue)
                {
                    _unitProjectPermissions[command.UnitProjectId].AllowEdit=command.AllowEdit.Value;
                }
                if(command.AllowDesign.HasValue)
                {
                    _unitProjectPermissions[command.UnitProjectId].AllowDesign=command.AllowDesign.Value;
                }
            }
        }

        public void Handle(GetUnitProjectPermissionCommand command)
        {
            // An unknown project leaves ReturnPermission as the command already had it; no entry
            // is created here.
            if(_unitProjectPermissions.ContainsKey(command.UnitProjectId))
            {
                var m=_unitProjectPermissions[command.UnitProjectId];
                command.ReturnPermission= new UnitProjectPermissionModel
                {
                    AllowEdit=m.AllowEdit,
                    AllowDesign=m.AllowDesign
                };
            }
        }
    }
}
