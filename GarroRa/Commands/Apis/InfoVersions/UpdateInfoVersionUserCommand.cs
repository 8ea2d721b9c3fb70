/*
 * A bus command with no fields, so sending it carries no data.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.InfoVersions
{
    class UpdateInfoVersionUserCommand : Command
    {
    }
}
