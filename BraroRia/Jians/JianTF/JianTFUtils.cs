/*
 * Keeps the JianTF model as JSON in the template string variable "global_jian_tf_data", which
 * IsJian and GetJian read. SaveJian writes it and deletes the unified, legacy and GD variables,
 * and ClearJian deletes all of them. After SaveJian, only this model is recognised by the
 * check-table utilities.
 */
using NortaNia;
using Newtonsoft.Json;
using NortaNia.Models;

namespace BraroRia.Jians.JianTF
{
    /// <summary>
    /// 检验批工具类。
    /// </summary>
    public static class JianTFUtils
    {
        /// <summary>
        /// 指定的格是否是检验批格。
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        public static bool IsJian(AxCELL50LibU.AxCell cell)
        {
            if (!string.IsNullOrEmpty(CellUtils.GetStringVarContent(cell, "global_jian_tf_data")))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 获取格内的检验批检查表表模型。
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        public static JianTF GetJian(this AxCELL50LibU.AxCell cell)
        {
            // Also usable as cell.GetJian() because it is an extension method; returns null when
            // the variable is unset or empty, and also when it holds JSON "null".
            string json = CellUtils.GetStringVarContent(cell, "global_jian_tf_data");

            if (!string.IsNullOrEmpty(json))
            {
                return JsonConvert.DeserializeObject<JianTF>(json);
            }

            return null;
        }

        /// <summary>
        /// 将检验批检查表表模型保存到格中。
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="jian"></param>
        public static void SaveJian(AxCELL50LibU.AxCell cell, JianTF jian)
        {
            // A null model is a no-op; nothing is written or deleted.
            if(jian==null)
            {
                return;
            }

            cell.DefineStringVar("global_jian_tf_data", JsonConvert.SerializeObject(jian));

            // The other formats' variables are removed after the new one is defined, so only the
            // TF key matches any IsJian afterwards.
            cell.DeleteVar(cell.GetIndex("global_jian_data_v41"));
            cell.DeleteVar(cell.GetIndex("global_jian_data_v4"));
            cell.DeleteVar(cell.GetIndex("global_jian_data_v3"));
            cell.DeleteVar(cell.GetIndex("global_jian_data_v2"));
            cell.DeleteVar(cell.GetIndex("检验批容量[]"));
            cell.DeleteVar(cell.GetIndex("global_jian_gd_data"));
        }

        /// <summary>
        /// 清空格中的检验批检查表表模型。
        /// </summary>
        /// <param name="cell"></param>
        public static void ClearJian(AxCELL50LibU.AxCell cell)
        {
            // Deletes the same set of keys as the GD and unified ClearJian methods, so any of them
            // fully resets the template's check-table data.
            cell.DeleteVar(cell.GetIndex("global_jian_data_v41"));
            cell.DeleteVar(cell.GetIndex("global_jian_data_v4"));
            cell.DeleteVar(cell.GetIndex("global_jian_data_v3"));
            cell.DeleteVar(cell.GetIndex("global_jian_data_v2"));
            cell.DeleteVar(cell.GetIndex("检验批容量[]"));
            cell.DeleteVar(cell.GetIndex("global_jian_tf_data"));
            cell.DeleteVar(cell.GetIndex("global_jian_gd_data"));
        }
    }
}
