/*
 * Bus command passing CustomProjectModel items via a public field, not a property.
 */
using System.Collections.Generic;
using GarroRa.Models;

namespace GarroRa.Commands.CustomProjects
{
    internal class ImportDataCommand : SyroRex.Bus.Command
    {
        public List<CustomProjectModel> CustomProjectModelList;
    }
}
