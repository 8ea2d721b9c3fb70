/*
 * Takes capacity values keyed by string, each one nullable, and two BaoGaoDangProject lists; the
 * returned string-to-integer dictionary is not filled here.
 */
using System.Collections.Generic;
using SyroRex.Bus;
using BraroRia.GongLus;

namespace BraroRia.Commands.GongLus
{
    public class ComputeProjectPointCommand : Command
    {
        public Dictionary<string, double?> CapacityValues { get; set; }
        public List<BaoGaoDangProject> BaoGaoDangProjects { get; set; }
        public List<BaoGaoDangProject> PingDingBiaoProjects { get; set; }
        public Dictionary<string, int> ReturnProjectPoints { get; set; }
    }
}
