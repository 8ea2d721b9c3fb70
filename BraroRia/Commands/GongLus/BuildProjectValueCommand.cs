/*
 * The input dictionary maps each project key to an integer Point, a RandomSetting and a list of
 * design values. The output dictionary, which nothing here sets, maps keys to lists of ValueModel.
 * A single ConfigModel applies to all projects and supplies decimal counts, a pass-percent start
 * and end, and a FillRandom switch.
 */
using System.Collections.Generic;
using SyroRex.Bus;
using BraroRia.GongLus;

namespace BraroRia.Commands.GongLus
{
    public class BuildProjectValueCommand : Command
    {
        public Dictionary<string, ProjectInfoModel> ProjectInfos { get; set; }
        public ConfigModel Config { get; set; }
        public Dictionary<string, List<ValueModel>> ReturnProjectValues { get; set; }

        public class ValueModel
        {
            public double? Value { get; set; }
            public bool OverProof { get; set; }
            public double DesignValue { get; set; }
        }

        public class ConfigModel
        {
            public int RandomDecimalDigits { get; set; }
            public int Less2RandomDecimalDigits { get; set; }
            public int RandomPassPercentStart { get; set; }
            public int RandomPassPercentEnd { get; set; }
            public bool FillRandom { get; set; }
        }

        public class ProjectInfoModel
        {
            public int Point { get; set; }
            public RandomSetting RandomSetting { get; set; }
            public List<double> DesignValues { get; set; }
        }
    }
}
