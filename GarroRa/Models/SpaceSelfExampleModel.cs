/*
 * Describes a space-level custom example shaped like MbExampleModel, with an added CellInfoUrl
 * beside CellInfoId.
 */
namespace GarroRa.Models
{
    /// <summary>
    /// 空间自定义范本
    /// </summary>
    public class SpaceSelfExampleModel
    {
        public long Id { get; set; }

        public long NodeId { get; set; }

        public string Title { get; set; }

        public int SortNo { get; set; }

        public long CellInfoId { get; set; }

        public string CellInfoUrl { get; set; }
    }
}
