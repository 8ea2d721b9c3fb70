using System.Collections.Generic;
using BraroRia.Models;

namespace GarroRa.Commands.Links
{
    /// <summary>
    /// 获取超链接数据
    /// </summary>
    internal class GetLinksCommand : SyroRex.Bus.Command
    {
        /// <summary>
        /// 获取到的超链接数据
        /// </summary>
        public List<LinkNodeModel> ReturnLinks { get; set; }
    }
}
