/*
 * Bus command reading a unit project's WBS version into ReturnVersion.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Wbs
{
  internal  class GetWbsVersionCommand : Command
    {
        public long UnitProjectId { get; set; }

        public long ReturnVersion { get; set; }
    }
}
