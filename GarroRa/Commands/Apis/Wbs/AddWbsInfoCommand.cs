/*
 * Bus command adding one info under an optional WBS node of a unit project; the input sits in the
 * nested InfoModel and the output in ResultModel.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Wbs
{
    internal class AddWbsInfoCommand : Command
    {
        public long UnitProjectId { get; set; }
        public long? NodeId { get; set; }

        public InfoModel Info { get; set; }

        public ResultModel ReturnResult { get; set; }

        public class InfoModel
        {
            public bool OfficialMb { get; set; }
            public long MbNodeId { get; set; }

            public string Title { get; set; }

            public int SortNo { get; set; }

            /// <summary>
            /// SerialNumber and SortNo are separate ints, and both default to 0.
            /// </summary>
            public int SerialNumber { get; set; }

            public string TableCellFilePath { get; set; }

            public string BaoYanCellFilePath { get; set; }

            public string YuanShiCellFilePath { get; set; }
        }

        public class ResultModel
        {
            /// <summary>
            /// Qualified with Models. because inside this class the bare name InfoModel means the
            /// nested input class above.
            /// </summary>
            public Models.InfoModel Info { get; set; }

            public Models.Wbs.WbsModel Node { get; set; }
        }
    }
}
