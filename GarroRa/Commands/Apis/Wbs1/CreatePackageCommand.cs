/*
 * Bus command creating a package in a unit project from a table package id, a name, a sort number
 * and a list of infos, plus WBS, parent WBS and process codes and names; ReturnResult gives the
 * new id and the resulting infos.
 */
using System.Collections.Generic;
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.Wbs1
{
    internal class CreatePackageCommand : Command
    {
        public long UnitProjectId { get; set; }
        public long TablePackageId { get; set; }

        public string Name { get; set; }

        public int SortNo { get; set; }

        public List<InputInfoModel> Infos { get; set; }

        public string WbsCode { get; set; }
        public string WbsName { get; set; }
        public string ParentWbsCode { get; set; }
        public string ParentWbsName { get; set; }
        public string ProcessCode { get; set; }
        public string ProcessName { get; set; }
        public int SerialNumber { get; set; }
        public ResultModel ReturnResult { get; set; }


        public class ResultModel
        {
            public long Id { get; set; }

            public List<InfoModel> Infos { get; set; }
        }

        /// <summary>
        /// Input for each info: an OfficialMb flag, a node id, a title, an optional folder id and
        /// three cell file paths.
        /// </summary>
        public class InputInfoModel
        {
            public bool OfficialMb { get; set; }
            public long MbNodeId { get; set; }

            public string Title { get; set; }
            /// <summary>
            /// Nullable, unlike MbNodeId, so an info can be sent without a folder id.
            /// </summary>
            public long? FolderId { get; set; }

            public string TableCellFilePath { get; set; }

            public string BaoYanCellFilePath { get; set; }

            public string YuanShiCellFilePath { get; set; }
        }
    }
}
