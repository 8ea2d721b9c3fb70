/*
 * A bus command that sends a code, an optional MbId and an API URL, and returns NodeModel items.
 */
using SyroRex.Bus;
using GarroRa.Models;
using System;
using System.Collections.Generic;

namespace GarroRa.Commands.Apis.Mb
{
    class GetNodeListCommand : Command
    {
        /// <summary>
        /// Starts with a fixed code, so callers may leave Code unset.
        /// </summary>
        public string Code { get; set; } = "system_baogaodanchoujianbiao";
        public Int64? MbId { get; set; }
        public string ApiUrl { get; set; }

        public List<NodeModel> ReturnNode { set; get; }

    }
}
