/*
 * Bus command pairing an info id with a nullable BaoYan date.
 */
using System;
using SyroRex.Bus;

namespace GarroRa.Commands.Apis.TablePackages
{
    internal class UpdateBaoYanDateCommand: Command
    {
        public long InfoId { get; set; }

        public DateTime? BaoYanDate { get; set; }
    }
}
