/*
 * Adds FindSection, which returns a mode's first section whose Code matches case-insensitively, or
 * null when the mode, its section list or a match is missing.
 */
using System;
using System.Linq;

namespace BraroRia.HiddenEngineering
{
    public static class HiddenEngineeringHeaderConfigExtensions
    {
        public static HiddenEngineeringSectionDefinition FindSection(this HiddenEngineeringDisplayMode mode, string code)
        {
            if (mode == null || mode.Sections == null)
                return null;
            return mode.Sections.FirstOrDefault(item => string.Equals(item.Code, code, StringComparison.OrdinalIgnoreCase));
        }
    }
}
