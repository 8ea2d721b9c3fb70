/*
 * Pairs a table number and title with a CellInfoId; DbModel keeps three lists of these.
 */
namespace GarroRa.Models
{
    /// <summary>
    /// 系统报验单和原始表格对象
    /// </summary>
    internal class SystemTableModel
    {
        public string TableNumber { get; set; }

        public string Title { get; set; }

        public long CellInfoId { get; set; }

    }
}
