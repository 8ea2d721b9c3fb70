/*
 * Stores a JianData object as JSON in one string variable of the cell control, and reads it back
 * or deletes it. All three methods use the same variable name, so a save replaces whatever was
 * stored before.
 */
using AxCELL50LibU;
using NortaNia;
using Newtonsoft.Json;

namespace BraroRia.Jians.JianDatas
{
    public class JianDataUtils
    {
        public static JianData GetJianData(AxCell cell)
        {
            string jianDataJson = CellUtils.GetStringVarContent(cell, "global_jian_real_data");

            // A null or empty string returns null instead of being deserialized, so callers must
            // handle a null result.
            if (!string.IsNullOrEmpty(jianDataJson))
            {
                return JsonConvert.DeserializeObject<JianData>(jianDataJson);
            }
            else
            {
                return null;
            }
        }

        public static void SaveJianData(AxCell cell, JianData jianData)
        {
            string jianDataJson = JsonConvert.SerializeObject(jianData);
            CellUtils.SetStringVarContent(cell, "global_jian_real_data", jianDataJson);
        }

        public static void ClearJianData(AxCell cell)
        {
            CellUtils.DeleteVar(cell, "global_jian_real_data");
        }


    }
}
