using NYCCPApp.Api.Contracts.Features;
using NYCCPApp.Api.SummaryCells;

namespace GarroRa.Utils
{
    /// <summary>
    /// Has no members.
    /// </summary>
    public class SummaryCellUtils
    {
        public SummaryCellUtils()
        {

        }
    }
}
