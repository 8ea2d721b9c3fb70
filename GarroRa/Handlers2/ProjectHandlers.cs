/*
 * Holds session-wide state for the open project in memory: the project, its unit projects and the
 * current one, province and professions, and station licence flags. Set commands write this state
 * and get commands read it back. SetProjectCommand must be handled once, before the unit-project
 * commands, since it creates the unit project list, and a second call throws. Changes to the
 * current unit project and to station flags are announced through published events.
 */
using System;
using System.Collections.Generic;
using GarroRa.Commands2.Projects;
using SyroRex.Bus;
using SyroRex.Ioc;
using SyroRex;
using GarroRa.Models;
using SyroRex.Extensions;
using GarroRa.Events2.Projects;
using GarroRa.Commands2.Stations;
using GarroRa.Events2.Stations;
using SyroRex.WinForm.Dialogs;
using System.Windows.Forms;
using AppContext = SyroRex.AppContext;

namespace GarroRa.Handlers2
{
    class ProjectHandlers : ICommandHandler<GetCurrentUnitProjectCommand>,
        ICommandHandler<SetCurrentUnitProjectCommand>,
        ICommandHandler<SetProjectCommand>,
        ICommandHandler<GetProjectCommand>,
        ICommandHandler<GetUnitProjectsCommand>,
        ICommandHandler<SetProvinceProfessionCommand>,
        ICommandHandler<GetProvinceProfessionCommand>,
        ICommandHandler<SaveStationStateCommand>,
        ICommandHandler<GetStationStateCommand>,
        ICommandHandler<ShowStationRegisterCommand>
    {
        private UnitProjectModel _currentUnitProject;
        private ProjectModel _project;
        private List<UnitProjectModel> _unitProjects;
        private Province? _province;
        private List<Profession> _professions;
        /// <summary>
        /// The station licence flags default to false, and the expiry to DateTime's default, until
        /// SaveStationStateCommand supplies values.
        /// </summary>
        private bool _isLocalPackage;
        private bool _isTrialPackage;
        private bool _isEnterprisePackage;
        private DateTime _expiredDateTime;
        private bool _allowExportExcel;
        private IContainer _container;

        private ICommandSender _commandSender { get { return _container.GetObject<ICommandSender>(); } }
        private IEventPublisher _eventPublisher { get { return _container.GetObject<IEventPublisher>(); } }

        public ProjectHandlers()
        {
            _container = AppContext.Container;
        }

        public void Handle(SetCurrentUnitProjectCommand command)
        {
            // Selecting the id that is already current returns early, so a new name for it is not
            // recorded in the list or in the current model.
            if (_currentUnitProject != null && _currentUnitProject.Id == command.Id)
            {
                return;
            }

            // Requires _unitProjects to have been set by SetProjectCommand. An unknown id is
            // appended, while a known one gets the new name.
            var unitProject = _unitProjects.XFind(m => m.Id == command.Id);
            if (unitProject == null)
            {
                _unitProjects.Add(new UnitProjectModel { Id = command.Id, Name = command.Name });
            }
            else
            {
                unitProject.Name = command.Name;
            }

            if (_currentUnitProject?.Id != command.Id)
            {
                // The current model and the event's model are separate objects from the list
                // entry, so later renames through the list do not reach them.
                _currentUnitProject = new UnitProjectModel { Id = command.Id, Name = command.Name };

                _eventPublisher.Publish(new ChangeUnitProjectEvent()
                {
                    DateTime = DateTime.Now,
                    NewUnitProject = new UnitProjectModel
                    {
                        Id = command.Id,
                        Name = command.Name
                    }
                });
            }
        }

        public void Handle(GetCurrentUnitProjectCommand command)
        {
            if (_currentUnitProject != null)
            {
                // A copy is returned so callers cannot change the stored current unit project.
                // With none selected, ReturnUnitProject is left untouched.
                command.ReturnUnitProject = new UnitProjectModel
                {
                    Id = _currentUnitProject.Id,
                    Name = _currentUnitProject.Name
                };
            }
        }

        public void Handle(SetProjectCommand command)
        {
            // The project can be set only once per handler instance.
            if (_project != null)
            {
                throw new InvalidOperationException();
            }

            _project = new ProjectModel()
            {
                Id = command.ProjectId,
                Name = command.ProjectName
            };

            // A null list becomes empty so later lookups and appends have a list to work on.
            _unitProjects = command.UnitProjects ?? new List<UnitProjectModel>();
            _province = command.Province;
            _professions = command.Professions;
        }

        public void Handle(GetProjectCommand command)
        {
            // Returns the stored reference, which is null before SetProjectCommand.
            command.ReturnProject = _project;
        }

        public void Handle(GetUnitProjectsCommand command)
        {
            // Returns the live list, which SetCurrentUnitProjectCommand can later extend or rename
            // entries in.
            command.ReturnUnitProjects = _unitProjects;
        }

        public void Handle(SetProvinceProfessionCommand command)
        {
            // Overwrites both values, including with null.
            _province = command.Province;
            _professions = command.Professions;
        }

        public void Handle(GetProvinceProfessionCommand command)
        {
            command.ReturnInfo = new GetProvinceProfessionCommand.ResultModel
            {
                Province = _province,
                Professions = _professions
            };
        }

        public void Handle(SaveStationStateCommand command)
        {
            // Counts the fields that actually changed, so the event is published at most once per
            // command.
            var changedCount = 0;

            // A null field means leave it unchanged. For example, sending only IsTrialPackage =
            // true while the flag is false gives changedCount 1 and one StationStateChangeEvent,
            // while sending the current values gives 0 and no event.
            if (command.IsLocalPackage.HasValue)
            {
                if (_isLocalPackage != command.IsLocalPackage.Value)
                {
                    _isLocalPackage = command.IsLocalPackage.Value;
                    ++changedCount;
                }
            }

            if (command.IsTrialPackage.HasValue)
            {
                if (_isTrialPackage != command.IsTrialPackage.Value)
                {
                    _isTrialPackage = command.IsTrialPackage.Value;
                    ++changedCount;
                }
            }

            if (command.IsEnterprisePackage.HasValue)
            {
                if (_isEnterprisePackage != command.IsEnterprisePackage.Value)
                {
                    _isEnterprisePackage = command.IsEnterprisePackage.Value;
                    ++changedCount;
                }
            }

            if (command.ExpiredDateTime.HasValue)
            {
                if (_expiredDateTime != command.ExpiredDateTime.Value)
                {
                    _expiredDateTime = command.ExpiredDateTime.Value;
                    ++changedCount;
                }
            }

            if (command.AllowExportExcel.HasValue)
            {
                if (_allowExportExcel != command.AllowExportExcel.Value)
                {
                    _allowExportExcel = command.AllowExportExcel.Value;
                    ++changedCount;
                }
            }

            if (changedCount > 0)
            {
                _eventPublisher.Publish(new StationStateChangeEvent());
            }
        }

        public void Handle(GetStationStateCommand command)
        {
            command.ReturnState = new GetStationStateCommand.StateModel
            {
                IsEnterprisePackage = _isEnterprisePackage,
                IsTrialPackage = _isTrialPackage,
                IsLocalPackage = _isLocalPackage,
                ExpiredDateTime = _expiredDateTime,
                AllowExportExcel = _allowExportExcel
            };
        }

        /// <summary>
        /// 本程序没有授权码管理界面：只告诉用户工作站状态和获取注册码的途径，状态不变
        /// </summary>
        public void Handle(ShowStationRegisterCommand command)
        {
            // The label depends only on the trial flag, so false shows the expired label whatever
            // _expiredDateTime or the other flags hold.
            MessageBoxDialog.Show($"软件当前为【{(_isTrialPackage ? "试用期间" : "软件过期")}】，本机没有授权码管理界面，请联系客服获取注册码",
                "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
