/*
 * A bus command pairing a package id and an info id with a sort number; ReturnItemId holds a long
 * result.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Info
{
    class AddPackageItemCommand : Command
    {
        public long PackageId { get; set; }
        public long InfoId { get; set; }
        public int SortNo { get; set; }

        #region 命令执行结果

        public long ReturnItemId { get; set; }

        #endregion
    }
}
