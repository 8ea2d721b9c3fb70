/*
 * Bus command describing a new BaoYanDan entry by title, type, sort number, optional parent and
 * cell file path, with its result carried in the nested ResultModel.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.BaoYanDanMbs
{
    internal class AddBaoYanDanCommand : Command
    {
        public string CellFilePath { get; set; }
        /// <summary>
        /// Nullable, unlike SortNo, so a command can be sent with no parent id at all.
        /// </summary>
        public long? ParentId { get; set; }
        public int SortNo { get; set; }
        public string Title { get; set; }
        public BaoYanDanType Type { get; set; }
 

        public ResultModel ReturnResult { get; set; }

        public class ResultModel
        {
            /// <summary>
            /// Nullable, so a result may carry an Id with no cell file id.
            /// </summary>
            public long? CellFileId { get; set; }

            public long Id { get; set; }
        }
    }
}
