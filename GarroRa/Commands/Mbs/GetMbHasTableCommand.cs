/*
 * Bus command with no inputs; ReturnMbs groups SelfMbNodeModel, MbNodeModel and MbModel results in
 * three separate lists.
 */
using System.Collections.Generic;
using GarroRa.Models;

namespace GarroRa.Commands.Mbs
{
    public class GetMbHasTableCommand : SyroRex.Bus.Command
    {
        public ReturnMbModel ReturnMbs { get; set; }

        public class ReturnMbModel
        {
            public List<SelfMbNodeModel> SelfMbNodes { get; set; }

            public List<MbNodeModel> MbNodes { get; set; }

            public List<MbModel> Mbs { get; set; }
        }
    }
}
