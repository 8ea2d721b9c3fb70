/*
 * Links an optional user to a project, node and cell ID; only UserId is nullable.
 */
namespace GarroRa.Models
{
    public class UserProjectBgd
    {
        public long? UserId { get; set; }
        public long ProjectId { get; set; }
        public long NodeId { get; set; }
        public long CellId { get; set; }


    }
}
