/*
 * Merges official and user-defined template nodes into one shape, with OfficialMb recording which
 * source a node came from. The two factory methods copy the shared fields; only the official path
 * sets XmlTemplateId, and both leave ExcelOutputData null.
 */
namespace GarroRa.Models
{
    public class UniteMbNodeModel
    {
        public bool OfficialMb { get; set; }

        public long Id { get; set; }

        public long? ParentNodeId { get; set; }

        public MbNodeType NodeType { get; set; }

        public string Title { get; set; }

        public string TableName { get; set; }

        public string TableNumber { get; set; }

        public long? XmlTemplateId { get; set; }

        /// <summary>
        /// Excel 表格节点的 Excel 文件数据
        /// </summary>
        public byte[] ExcelOutputData { get; set; }

        /// <summary>
        /// Throws NullReferenceException on a null mbNode because it reads its members directly;
        /// Name, SortNo, CellInfoId and SpecificationId are not carried over.
        /// </summary>
        public static UniteMbNodeModel FromOfficialMbNode(MbNodeModel mbNode)
        {
            return new UniteMbNodeModel()
            {
                OfficialMb = true,
                Id = mbNode.Id,
                NodeType = mbNode.NodeType,
                ParentNodeId = mbNode.ParentNodeId,
                Title = mbNode.Title,
                TableName = mbNode.TableName,
                TableNumber = mbNode.TableNumber,
                XmlTemplateId = mbNode.XmlTemplateId
            };
        }

        /// <summary>
        /// XmlTemplateId stays null because SelfMbNodeModel has no such field; Id alone does not
        /// say which source a node came from, so check OfficialMb with it.
        /// </summary>
        public static UniteMbNodeModel FromSelfMbNode(SelfMbNodeModel mbNode)
        {
            return new UniteMbNodeModel()
            {
                OfficialMb = false,
                Id = mbNode.Id,
                NodeType = mbNode.NodeType,
                ParentNodeId = mbNode.ParentNodeId,
                Title = mbNode.Title,
                TableName = mbNode.TableName,
                TableNumber = mbNode.TableNumber,
            };
        }

    }
}
