/*
 * A bus command that only carries a token string and a user id.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Common
{
    public class DeleteLoginLogCommand : Command
    {
        public string Token { get; set; }
        public string UserId { get; set; }
    }
}
