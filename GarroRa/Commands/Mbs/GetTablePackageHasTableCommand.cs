using System.Collections.Generic;
using GarroRa.Models;

namespace GarroRa.Commands.Mbs
{
    /// <summary>
    /// 获取绑定并绑定检验批的表格包模型
    /// </summary>
    public class GetTablePackageHasTableCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 返回绑定到的表格包的模型
        /// </summary>
        public List<TablePackageModel> ReturnTablePackages { get; set; }
    }
}
