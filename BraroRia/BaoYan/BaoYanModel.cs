/*
 * Stores two auto-fill flags, each with a suffix, as one JSON object in the cell's global string
 * variable "global_baoyan_data". Each save method loads the stored object (or a new one), changes
 * only its own pair of fields and writes the whole object back, so the other pair is kept.
 */
using AxCELL50LibU;
using Newtonsoft.Json;

namespace BraroRia.BaoYan
{
    public class BaoYanModel
    {
        public bool TableNameAutoFill { get; set; }
        public string TableNameAutoFillSubffix { get; set; }

        public bool WorkNameAutoFill { get; set; }
        public string WorkNameAutoFillSubffix { get; set; }
        /// <summary>
        /// Returns null when the variable is not defined or holds an empty string; otherwise it
        /// deserializes a new model from the JSON.
        /// </summary>
        public static BaoYanModel GetBaoYanSetting(AxCell cell)
        {
            string setting = null;
            if (cell.GetStringVar("global_baoyan_data", ref setting))
            {
                if (string.IsNullOrEmpty(setting))
                    return null;
                return JsonConvert.DeserializeObject<BaoYanModel>(setting ?? string.Empty);
            }

            return null;
        }

        public static void SaveTableNameSetting(AxCell cell, bool autoFill, string autoFillSubffix)
        {
            // Loading first keeps the stored work-name fields; starting from a new model would
            // reset them to false and null.
            BaoYanModel baoYanModel = GetBaoYanSetting(cell) ?? new BaoYanModel();
            baoYanModel.TableNameAutoFill = autoFill;
            baoYanModel.TableNameAutoFillSubffix = autoFillSubffix;
            SaveBaoYanSetting(cell, baoYanModel);
        }

        public static void SaveWorkNameSetting(AxCell cell, bool autoFill, string autoFillSubffix)
        {
            // Loading first keeps the stored table-name fields for the same reason.
            BaoYanModel baoYanModel = GetBaoYanSetting(cell) ?? new BaoYanModel();
            baoYanModel.WorkNameAutoFill = autoFill;
            baoYanModel.WorkNameAutoFillSubffix = autoFillSubffix;
            SaveBaoYanSetting(cell, baoYanModel);
        }

        private static void SaveBaoYanSetting(AxCell cell, BaoYanModel model)
        {
            // A null model is written as an empty string, which GetBaoYanSetting and
            // Utils.IsV2BaoYan both treat as no settings.
            string value = string.Empty;
            if (model != null)
            {
                value = JsonConvert.SerializeObject(model);
            }
            cell.DefineStringVar("global_baoyan_data", value);
        }
    }
}
