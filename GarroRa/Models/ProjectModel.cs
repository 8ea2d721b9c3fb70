/*
 * Identifies a project by Id and Name and carries an optional table ID.
 */
namespace GarroRa.Models
{
    public class ProjectModel
    {
        public long Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// 项目的批复表（表格ID），没有时为null
        /// </summary>
        public long? PiFaiTableId { get; set; }
    }
}
