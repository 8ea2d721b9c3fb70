/*
 * Groups a version number with a list of link nodes and three lists of SystemTableModel entries
 * into one data snapshot.
 */
using BraroRia.Models;
using System.Collections.Generic;

namespace GarroRa.Models
{
    internal class DbModel
    {
        public long Version { get; set; }

        public List<LinkNodeModel> Links { get; set; }

        public List<SystemTableModel> BaoYanTables { get; set; }

        public List<SystemTableModel> YuanShiTables { get; set; }

        public List<SystemTableModel> SystemTables { get; set; }
    }
}
