/*
 * Each node carries a string Id and ParentId, a Name and Text, a numeric Level and a Childs list
 * that is not created here and stays null until assigned.
 */
using System.Collections.Generic;

namespace GarroRa.Models.Wbs
{
    /// <summary>
    /// 前端TreeView控件接收的数据类型
    /// </summary>
    public class TreeModel
    {
        public string Id { get; set; }
        public string ParentId { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
        public int Level { get; set; }
        public List<TreeModel> Childs { get; set; }
    }
}
