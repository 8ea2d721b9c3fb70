/*
 * Plain data for a tree node linked to its parent by ParentId, with type, data, default content,
 * sort order and binding signature.
 */
namespace BraroRia.Models
{
    public class LinkNodeModel
    {
        public string Id { get; set; }

        public string ParentId { get; set; }

        public string Name { get; set; }

        public LinkNodeType Type { get; set; }

        public string Data { get; set; }

        public string DefaultContent { get; set; }

        public int SortNo { get; set; }

        public string BindingSignature { get; set; }
    }
}
