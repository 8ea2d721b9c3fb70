/*
 * Describes one template: its ID, name, province and profession scope, sort order, version number
 * and a URL for its data.
 */
using GarroRa.Utils;

namespace GarroRa.Models
{
    public class MbModel
    {
        public long MbId { get; set; }

        public string Name { get; set; }

        public ProvinceWithAll Province { get; set; }

        public ProfessionWithAll Profession { get; set; }

        public int SortNo { get; set; }

        public int MbVersion { get; set; }

        public string MbDataUrl { get; set; }
    }
}
