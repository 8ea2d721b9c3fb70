/*
 * Holds backslash-separated relative paths to local HTML pages as const strings in a nested class;
 * nothing here joins them to a base directory.
 */
namespace GarroRa.Utils
{
    class LocalHtmlPageUtils

    {
        public LocalHtmlPageUtils()
        {

        }
        //工路
        public class GongLu
        {
            public const string BaoGaoDangIndex = @"Html\GongLu\bgd.html";
            public const string PingDingBiaoIndex = @"Html\GongLu\pdb.html";
            public const string PingDingBiaoTwoIndex = @"Html\GongLu\hzb.html";
            public const string FBPingDingBiaoIndex = @"Html\GongLu\fbpdb.html";
        }

    }
}
