using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands.Apis.Mb
{
    class GetProjectMbsCommand : Command
    {
        /// <summary>
        /// Takes no input. The result slot is filled from the server response after execution.
        /// </summary>
        public List<MbModel> ReturnMbs { get; set; }
    }
}
