/*
 * Builds a three-level tree: a project holds engineerings, each engineering holds root MLTreeNode
 * entries, and each node nests children recursively. All three constructors create empty lists, so
 * callers can Add straight away; all IDs are strings.
 */
using System.Collections.Generic;

namespace GarroRa.Models
{
    public class ProjectTree
    {
        public string projectId { get; set; }
        public string projectName { get; set; }
        public List<Engineering> engineering { get; set; }

        public ProjectTree()
        {
            engineering = new List<Engineering>();
        }
    }

    public class Engineering
    {
        public string engineeringId { get; set; }
        public string engineeringName { get; set; }
        public List<MLTreeNode> tree { get; set; }

        public Engineering()
        {
            tree = new List<MLTreeNode>();
        }
    }

    public class MLTreeNode
    {
        public string title { get; set; }
        public string nodeId { get; set; }
        public int sortNo { get; set; }
        /// <summary>
        /// Recursive; a leaf holds an empty list, not null, unless the list is reassigned.
        /// </summary>
        public List<MLTreeNode> children { get; set; }
        public MLTreeNode()
        {
            children = new List<MLTreeNode>();
        }


    }

}
