/*
 * Bus command looking up several infos by id; the results go in ReturnList.
 */
using System.Collections.Generic;
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.Wbs1
{
    internal class GetInfosByIdCommand : Command
    {
        public List<long> Ids { get; set; }

        public List<InfoModel> ReturnList { get; set; }
    }
}
