/*
 * Nests one string key under SystemTables.JianGD.PingDingBiao; the enclosing classes hold nothing
 * but empty constructors.
 */
namespace GarroRa.Utils
{
    class SystemTables
    {
        public SystemTables()
        {

        }

        public class JianGD
        {
            public JianGD()
            {

            }
            public class PingDingBiao
            {
                public const string Default = "jian_gd_pd_default";
            }
        }
    }
}
