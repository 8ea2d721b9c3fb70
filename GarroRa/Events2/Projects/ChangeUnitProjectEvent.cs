/*
 * Bus event carrying the newly chosen UnitProjectModel to its listeners.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Events2.Projects
{
    internal class ChangeUnitProjectEvent : Event
    {
        public UnitProjectModel NewUnitProject { get; set; }
        
    }
}
