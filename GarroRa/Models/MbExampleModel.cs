/*
 * Describes a filling example attached to a template node by NodeId, with a title, a sort order
 * and a cell info ID.
 */
namespace GarroRa.Models
{
    /// <summary>
    /// 填表范本
    /// </summary>
    public class MbExampleModel
    {
        public long Id { get; set; }

        public long NodeId { get; set; }

        public string Title { get; set; }

        public int SortNo { get; set; }

        public long CellInfoId { get; set; }
    }
}
