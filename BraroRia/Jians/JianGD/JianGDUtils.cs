/*
 * Keeps the JianGD model as JSON in the template string variable "global_jian_gd_data". IsJian
 * tests that the variable is non-empty, and GetJian deserializes it and filters project names.
 * SaveJian writes it and deletes the unified, legacy and TF variables, and ClearJian removes all
 * of them. After SaveJian, the other formats' IsJian checks no longer match the template.
 */
using Newtonsoft.Json;
using NortaNia;
using NortaNia.Models;

namespace BraroRia.Jians.JianGD
{
    /// <summary>
    /// 合格评定批范围工具类。
    /// </summary>
    public static class JianGDUtils
    {
        /// <summary>
        /// 指定的格是否是合格评定批范围格。
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        public static bool IsJian(AxCELL50LibU.AxCell cell)
        {
            if (!string.IsNullOrEmpty(CellUtils.GetStringVarContent(cell, "global_jian_gd_data")))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 获取格内的合格评定检查表表模型。
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        public static JianGD GetJian(AxCELL50LibU.AxCell cell)
        {
            if (!string.IsNullOrEmpty(CellUtils.GetStringVarContent(cell, "global_jian_gd_data")))
            {
                // The variable is read a second time here; JSON "null" yields a null model, which
                // is returned as is.
                var jian = JsonConvert.DeserializeObject<JianGD>(CellUtils.GetStringVarContent(cell, "global_jian_gd_data"));

                if (jian != null)
                {
                    if (jian.Projects != null)
                    {
                        for (int i = 0; i < jian.Projects.Count; i++)
                        {
                            var projectGD = jian.Projects[i];

                            projectGD.Name = CopyRightCodes.Filter(projectGD.Name);
                        }
                    }
                }
                return jian;
            }

            return null;
        }

        /// <summary>
        /// 将合格评定检查表表模型保存到格中。
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="jian"></param>
        public static void SaveJian(AxCELL50LibU.AxCell cell, JianGD jian)
        {
            // A null model is a no-op that leaves every existing variable in place; ClearJian is
            // the way to remove the data.
            if(jian == null)
            {
                return;
            }

            cell.DefineStringVar("global_jian_gd_data", JsonConvert.SerializeObject(jian));
            // Deleting the other formats' keys leaves this GD variable as the only check-table
            // data in the template.
            cell.DeleteVar(cell.GetIndex("global_jian_data_v41"));
            cell.DeleteVar(cell.GetIndex("global_jian_data_v4"));
            cell.DeleteVar(cell.GetIndex("global_jian_data_v3"));
            cell.DeleteVar(cell.GetIndex("global_jian_data_v2"));
            cell.DeleteVar(cell.GetIndex("检验批容量[]"));
            cell.DeleteVar(cell.GetIndex("global_jian_tf_data"));
        }

        /// <summary>
        /// 清空格中的合格评定检查表表模型。
        /// </summary>
        /// <param name="cell"></param>
        public static void ClearJian(AxCELL50LibU.AxCell cell)
        {
            cell.DeleteVar(cell.GetIndex("global_jian_gd_data"));
            cell.DeleteVar(cell.GetIndex("global_jian_data_v41"));
            cell.DeleteVar(cell.GetIndex("global_jian_data_v4"));
            cell.DeleteVar(cell.GetIndex("global_jian_data_v3"));
            cell.DeleteVar(cell.GetIndex("global_jian_data_v2"));
            cell.DeleteVar(cell.GetIndex("检验批容量[]"));
            cell.DeleteVar(cell.GetIndex("global_jian_tf_data"));
        }
    }
}
