/*
 * Holds edit and design rights plus a specialty name; ReadOnly is computed from AllowEdit alone,
 * so AllowDesign never affects it.
 */
namespace GarroRa.Models
{
    public class UnitProjectPermissionModel
    {
        public bool AllowEdit { get; set; }

        public bool AllowDesign { get; set; }

        /// <summary>
        /// 专业名称
        /// </summary>
        public string SpecialtyName { get; set; }

        /// <summary>
        /// 只读.
        /// </summary>
        public bool ReadOnly => !AllowEdit;
    }
}
