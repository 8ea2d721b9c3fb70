/*
 * Holds signing settings: a list of sign-flow items, each naming a company and its signing order,
 * plus one archive category with a name, code and path.
 */
using System.Collections.Generic;

namespace GarroRa.Models
{
    public class SignSettingModel
    {
        /// <summary>
        /// Nothing here keeps the list sorted by SignOrder or the order values unique, so sort or
        /// check by SignOrder where the sequence matters.
        /// </summary>
        public List<SignFlowItemModel> SignList { get; set; }

        /// <summary>
        /// 档案分类
        /// </summary>
        public ArchiveCategoryModel ArchiveCategory { get; set; }
        public class SignFlowItemModel
        {
            /// <summary>
            /// 公司id
            /// </summary>
            public long CompanyId { get; set; }

            /// <summary>
            /// 签章排序序号
            /// </summary>
            public int SignOrder {  get; set; }
        }

        public class ArchiveCategoryModel 
        {
            /// <summary>
            /// 档案分类名称
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// 编码值
            /// </summary>
            public string Code {  get; set; }

            /// <summary>
            /// 路径
            /// </summary>
            public string Path { get; set; }
        }
    }

    
}
