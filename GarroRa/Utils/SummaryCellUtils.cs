
/*
 * Declares SummaryCellUtils, which has only an empty constructor and no members.
 */
namespace GarroRa.Utils
{
    public class SummaryCellUtils
    {
        public SummaryCellUtils()
        {

        }
    }
}
