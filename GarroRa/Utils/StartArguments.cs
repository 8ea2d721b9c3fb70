/*
 * String constants for startup arguments; WebStartupPrefix is WebStartupScheme followed by ://.
 */
namespace GarroRa.Utils
{
    class StartArguments
    {
        public const string OpenProject = "open_project";
        public const string WebStartupPrefix = "nyccp://";
        public const string WebStartupScheme = "nyccp";
    }
}
