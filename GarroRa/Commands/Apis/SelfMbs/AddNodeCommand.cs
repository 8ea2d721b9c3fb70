/*
 * Bus command describing a new SelfMb node: optional parent, node type, title, table name and
 * number, sort number and cell file path.
 */
using GarroRa.Models;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.SelfMbs
{
    internal class AddNodeCommand : Command
    {
        

        public long? ParentNodeId { get; set; }
        public MbNodeType NodeType { get; set; }
        public string Title { get; set; }
        public string TableName { get; set; }
        public string TableNumber { get; set; }

        public int SortNo { get; set; }
        public string CellFilePath { get; set; }


        public ResultModel ReturnResult { get; set; }

        /// <summary>
        /// Result pair; CellFileId is nullable, so a node can come back with an Id but no cell file
        /// id.
        /// </summary>
        public class ResultModel
        {
            public long Id { get; set; }

            public long? CellFileId { get; set; }
        }
    }
}
