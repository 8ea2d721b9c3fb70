/*
 * A bus command with a unit project id, a table package id, a name, a sort number and the info ids
 * to include, plus a long ReturnId.
 */
using SyroRex.Bus;
using System.Collections.Generic;

namespace GarroRa.Commands.Apis.Info
{
    class AddPackageCommand : Command
    {
        public long UnitProjectId { get; set; }
        public long TablePackageId { get; set; }
        public string Name { get; set; }
        public int SortNo { get; set; }
        public List<long> InfoIds { get; set; }

        #region 命令执行结果

        public long ReturnId { get; set; }

        #endregion
    }
}
