using System;
using System.Collections.Generic;
using GarroRa.Commands2.Identities;
using GarroRa.Commands2.Projects;
using GarroRa.Commands2.Stations;
using GarroRa.Events2.Projects;
using GarroRa.Events2.Stations;
using GarroRa.Handlers2;
using GarroRa.Models;
using SyroRex.Bus;
using SyroRex.Bus.Impls;
using Xunit;

namespace NYCCPApp.Tests.GarroRa
{
    [Collection("AppContext")]
    public class ProjectHandlersTests
    {
        private readonly InProcessBus _bus = GarroRaStart.NewBus();

        public ProjectHandlersTests()
        {
            _bus.Register(new ProjectHandlers());
            _bus.Register(new IdentityHandlers());
        }

        [Fact]
        public void SetCurrentUnitProject_AddsUnknownUnitAndPublishesOncePerChange()
        {
            var events = new EventLog<ChangeUnitProjectEvent>();
            _bus.Register(events);
            _bus.Send(new SetProjectCommand { ProjectId = 1, ProjectName = "P", UnitProjects = null });

            _bus.Send(new SetCurrentUnitProjectCommand { Id = 5, Name = "U5" });
            _bus.Send(new SetCurrentUnitProjectCommand { Id = 5, Name = "renamed" });

            var current = _bus.SendAndGetResult(new GetCurrentUnitProjectCommand(), m => m.ReturnUnitProject);
            var units = _bus.SendAndGetResult(new GetUnitProjectsCommand(), m => m.ReturnUnitProjects);
            Assert.Equal("U5", current.Name);
            Assert.Equal(5, Assert.Single(units).Id);
            Assert.Equal(5, Assert.Single(events.Received).NewUnitProject.Id);
            Assert.Throws<InvalidOperationException>(() => _bus.Send(new SetProjectCommand { ProjectId = 2 }));
        }

        [Fact]
        public void StationState_TrialOrExpiredBlocks_AndOnlyChangesPublish()
        {
            var events = new EventLog<StationStateChangeEvent>();
            _bus.Register(events);
            Func<GetStationStateCommand.StateModel> state = () => _bus.SendAndGetResult(new GetStationStateCommand(), m => m.ReturnState);

            // nothing saved: no expiry date set, so expired
            Assert.True(state().IsExpired);

            _bus.Send(new SaveStationStateCommand { IsTrialPackage = false, ExpiredDateTime = DateTime.Now.AddDays(1) });
            Assert.False(state().IsNotLocalAndTrialOrExpired);

            _bus.Send(new SaveStationStateCommand { IsTrialPackage = true });
            _bus.Send(new SaveStationStateCommand { IsTrialPackage = true });
            Assert.True(state().IsTrialPackage);
            Assert.False(state().IsExpired);
            Assert.True(state().IsNotLocalAndTrialOrExpired);

            _bus.Send(new SaveStationStateCommand { IsTrialPackage = false, ExpiredDateTime = DateTime.Now.AddDays(-1) });
            Assert.True(state().IsExpired);
            Assert.True(state().IsNotLocalAndTrialOrExpired);
            Assert.Equal(3, events.Received.Count);
        }

        [Fact]
        public void Permissions_PartialUpdatesKeepOtherFlags_UnknownUnitLeftUnset()
        {
            _bus.Send(new UpdatePermissionCommand { IsManager = true });
            _bus.Send(new UpdatePermissionCommand { IsManager = null });
            _bus.Send(new UpdateUnitProjectPermissionCommand { UnitProjectId = 3, AllowEdit = true });
            _bus.Send(new UpdateUnitProjectPermissionCommand { UnitProjectId = 3, AllowDesign = true });

            Assert.True(_bus.SendAndGetResult(new GetPermissionCommand(), m => m.ReturnPermission).IsManager);
            var unit = _bus.SendAndGetResult(new GetUnitProjectPermissionCommand { UnitProjectId = 3 }, m => m.ReturnPermission);
            Assert.True(unit.AllowEdit && unit.AllowDesign);
            Assert.Null(_bus.SendAndGetResult(new GetUnitProjectPermissionCommand { UnitProjectId = 4 }, m => m.ReturnPermission));
        }
    }
}
