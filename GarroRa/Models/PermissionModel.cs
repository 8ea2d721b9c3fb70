/*
 * Holds the user's ID and whether the user is a manager or a station manager.
 */
namespace GarroRa.Models
{
    internal class PermissionModel
    {
        public bool IsManager { get; set; }

        public long UserId { get; set; }

        public bool IsStationManager { get; set; }
    }
}
