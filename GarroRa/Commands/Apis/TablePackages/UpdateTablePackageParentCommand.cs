/*
 * Bus command moving a table package under ToParentId at SortNo.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.TablePackages
{
    internal class UpdateTablePackageParentCommand: Command
    {
        public long Id { get; set; }

        /// <summary>
        /// Not nullable, so it is 0 when left unset.
        /// </summary>
        public long ToParentId { get; set; }

        public int SortNo { get; set; }
    }
}
