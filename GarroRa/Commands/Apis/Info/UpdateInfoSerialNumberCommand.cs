/*
 * The single-item form of UpdateInfoSerialNumbersCommand: one info id and its serial number.
 */
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.Info
{
    class UpdateInfoSerialNumberCommand : Command
    {
        public long UnitProjectId { get; set; }
        public long InfoId { get; set; }
        public int SerialNumber { get; set; }
    }
}
