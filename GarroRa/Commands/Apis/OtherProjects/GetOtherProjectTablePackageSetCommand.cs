/*
 * Bus command addressing one table package set in another project by ProjectId and SetId; the
 * result goes in ReturnSet.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.OtherProjects
{
    internal class GetOtherProjectTablePackageSetCommand : Command
    {
        public long ProjectId { get; set; }
        public long SetId { get; set; }

        public TablePackageSetModel ReturnSet { get; set; }
    }
}
