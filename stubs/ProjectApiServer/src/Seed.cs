// Stand-in for the remote project API server: the seed data a new data folder starts with (one
// user, one trial project with two unit projects, a template catalogue with template cell files,
// a package set, official packages, companies, archive categories and the base data).
using System;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace ProjectApiServer
{
    static class Seed
    {
        public static void Run()
        {
            Db.Insert("users", O(new { Id = 1, Name = "试用用户", Token = Guid.NewGuid().ToString("N") }));
            var menus = new JArray();
            foreach (var m in new[]
            {
                "print|打印|Print", "print_preview|打印预览|PrintPreview", "-", "build_collection|汇总|BuildCollection",
                "build_baoyandan|报验单|BuildBaoYanDan", "build_yuanshi|原始记录|BuildYuanShiTable", "-",
                "self_table|自建表格|SelfTableManage", "self_baoyandan|自建报验单|SelfBaoYanTableManage",
                "export_archive|组卷|ExportArchive", "table_ledger|台账|TableLedger", "-", "reload|刷新|ReloadDatas", "app_setting|设置|AppSetting",
            })
            {
                var p = m.Split('|');
                menus.Add(m == "-" ? O(new { IsSeparator = true })
                    : O(new { Key = p[0], IsSeparator = false, Name = p[1], Command = new { CommandCode = p[2], CommandParameter = (string)null } }));
            }
            Db.Insert("projects", O(new
            {
                Id = 1, Name = "示例工程", SoftName = "工程资料", Province = 1, Professions = new[] { 1 }, MbIds = new[] { 1 },
                TrialTimes = 30, TrialEnd = DateTime.Today.AddDays(15),
                WbsEnabled = false, Wbs1Enabled = false, SignV1Enabled = false, InfoSubmitEnabled = false, StructedExportEnabled = false,
                IsSupervisionProject = false, DefaultLinkSettings = new { },
                Tool = new { Menus = menus, FontSize = (int?)null, Height = (int?)null },
                RightTabs = new[] { new { TabType = 6, Key = "Example", Name = "示例", Url = (string)null, PageRefreshOnMbNodeChanged = false, PageRefreshOnInfoNodeChanged = false, PageRefreshOnUnitProjectChanged = false } },
            }));
            Db.Insert("members", O(new { ProjectId = 1, UserId = 1, IsManager = true, AllowEdit = true, AllowDesign = true }));
            Db.Insert("unitProjects", O(new { ProjectId = 1, Name = "1#楼", WbsVersion = 1 }));
            Db.Insert("unitProjects", O(new { ProjectId = 1, Name = "2#楼", WbsVersion = 1 }));

            // Template catalogue: folder / Shi tables, and Bu > Zhi > Xiang > Jian.
            Db.Insert("mbs", O(new { MbId = 1, Name = "房建通用表格", Province = 0, Profession = 1, SortNo = 1, MbVersion = 0 }));
            Node(1, null, 0, "施工管理", null, null);
            Node(2, 1, 1, "施工现场质量管理检查记录", "表A.0.1", File("mb/2.cell", "施工现场质量管理检查记录", "表A.0.1", Rows("项目", "内容", "现场质量管理制度", "", "质量责任制", "", "主要专业工种操作岗位证书", "")));
            Node(3, 1, 1, "图纸会审记录", "表C.2.2", File("mb/3.cell", "图纸会审记录", "表C.2.2", Rows("图号", "图纸问题", "", "", "", "")));
            Node(4, null, 3, "地基与基础", null, null);
            Node(5, 4, 4, "基础", null, null);
            Node(6, 5, 5, "钢筋", null, null);
            var jian = Node(7, 6, 2, "钢筋原材料检验批质量验收记录", "表B.1.1", File("mb/7.cell", "钢筋原材料检验批质量验收记录", "表B.1.1", Rows("验收项目", "设计要求", "检查结果", "力学性能", "", "", "重量偏差", "", "")));
            jian["Examples"] = new JArray(O(new
            {
                Id = 1, NodeId = 7, Title = "钢筋原材料示例", SortNo = 0,
                CellInfoId = File("mb/7-example.cell", "钢筋原材料检验批质量验收记录", "表B.1.1", Rows("验收项目", "设计要求", "检查结果", "力学性能", "HRB400", "合格", "重量偏差", "±4%", "合格")),
            }));

            // Spare template trees read by code (common/GetBaoYanDanMb); roots have ParentNodeId 0.
            foreach (var s in new[] { "1|system_yinbi|隐蔽工程验收记录", "3|system_baogaodanchoujianbiao|报告单抽检表" })
            {
                var p = s.Split('|');
                var id = long.Parse(p[0]);
                Db.Insert("systemMbNodes", O(new { Id = id, ParentNodeId = 0, NodeType = 0, MbId = 1, Code = p[1], Title = p[2], SortNo = 0, Obsolete = false, Children = true }));
                Db.Insert("systemMbNodes", O(new
                {
                    Id = id + 1, ParentNodeId = id, NodeType = 1, MbId = 1, Code = p[1], Title = p[2] + "(通用)", TableName = p[2], SortNo = 0, Obsolete = false, Children = false,
                    CellInfoId = File($"system/{id + 1}.cell", p[2], null, Rows("部位", "内容", "", "")),
                }));
            }

            Db.Insert("tablePackageSets", O(new { Id = 1, ProjectId = 1, Name = "默认工序", SortNo = 0, DataVersion = 0 }));
            Db.Insert("tablePackages", O(new { Id = 1, ProjectId = 1, SetId = 1, ParentId = (long?)null, Name = "地基与基础", Descript = "", SortNo = 0, IsHidden = false, Items = new object[0] }));
            Db.Insert("tablePackages", O(new { Id = 2, ProjectId = 1, SetId = 1, ParentId = 1, Name = "钢筋工程", Descript = "", SortNo = 0, IsHidden = false, Items = new[] { new { OfficialMb = true, MbNodeId = 7, MbFolderName = "钢筋" } } }));
            Db.Insert("officialTbPackageSets", O(new { Id = 1, Name = "房建标准工序" }));
            Db.Insert("officialTbPackageNodes", O(new { Id = 1, SetId = 1, ParentId = (long?)null, Name = "地基与基础", Descript = "", SortNo = 0, Items = new object[0] }));
            Db.Insert("officialTbPackageNodes", O(new { Id = 2, SetId = 1, ParentId = 1, Name = "钢筋工程", Descript = "", SortNo = 0, Items = new[] { new { NodeId = 7, MbFolderName = "钢筋" } } }));
            // Base data (DbModel) handed to the program by the report2 command UpdateDb: the link tree
            // (a = 工程概况, b = 验收结论) and the built-in table lists.
            var links = new JArray();
            foreach (var l in new[] { "a|||工程概况|0", "a1|a||工程名称|1", "a2|a||建设单位|1", "a3|a||施工单位|1", "a4|a||监理单位|1", "b|||验收结论|0", "b1|b|合格|验收合格|1" })
            {
                var p = l.Split('|');
                links.Add(O(new { Id = p[0], ParentId = p[1] == "" ? null : p[1], Name = p[3], Type = int.Parse(p[4]), Data = p[2] == "" ? null : p[2], SortNo = links.Count }));
            }
            Db.Insert("dbData", O(new { Links = links, BaoYanTables = new object[0], YuanShiTables = new object[0], SystemTables = new object[0] }));
            Db.Insert("companies", O(new { ProjectId = 1, CompanyType = 1, CompanyName = "示例施工单位" }));
            Db.Insert("companies", O(new { ProjectId = 1, CompanyType = 3, CompanyName = "示例监理单位" }));
            Db.Insert("archiveCategories", O(new { Id = 1, ParentId = (long?)null, Code = "C", Name = "施工文件" }));
            Db.Insert("archiveCategories", O(new { Id = 2, ParentId = 1, Code = "C1", Name = "施工管理文件" }));
            Db.Insert("archiveCategories", O(new { Id = 3, ParentId = 1, Code = "C5", Name = "施工质量验收文件" }));
        }

        static JObject O(object o) => JObject.FromObject(o);

        static string[][] Rows(params string[] cells) => Enumerable.Range(0, cells.Length / 3).Select(r => cells.Skip(r * 3).Take(3).ToArray()).ToArray();

        static JObject Node(long id, long? parent, int type, string title, string number, long? cellInfoId) => Db.Insert("mbNodes", O(new
        {
            Id = id, ParentNodeId = parent, NodeType = type, MbId = 1, Title = title, TableName = number == null ? null : title, TableNumber = number,
            Obsolete = false, SortNo = id, CellInfoId = cellInfoId, SpecificationId = (long?)null, XmlTemplateId = (long?)null, Examples = new object[0],
        }));

        /// <summary>Writes a template cell file into the store and registers it; returns its file id.</summary>
        static long File(string name, string title, string number, string[][] rows)
        {
            var rel = "seed/" + name;
            var full = Server.FilePath(rel);
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            var data = TemplateCellFile(title, number, rows);
            System.IO.File.WriteAllBytes(full, data);
            return (long)Db.Insert("files", O(new { Path = rel, Name = Path.GetFileName(rel), Length = data.Length, CreatedTime = DateTime.Now }))["Id"];
        }

        /// <summary>
        /// One template cell file in the save format of the stand-in cell control (stubs/CellStandIn, CellDoc):
        /// one sheet with the title merged over the first row, the table number in the second, then the rows.
        /// </summary>
        static byte[] TemplateCellFile(string title, string number, string[][] rows)
        {
            int cols = Math.Max(1, rows.Length == 0 ? 1 : rows.Max(r => r.Length));
            var sb = new StringBuilder();
            sb.Append("CellStandIn-Document 1\ndoc\nfont\t宋体\ncolor\t0\ncolor\t16777215\n");
            sb.Append("sheet\tLabel=" + Esc(title) + "\tCols=" + (cols + 1) + "\tRows=" + (rows.Length + 3) + "\n");
            sb.Append("merge\t1\t1\t" + cols + "\t1\n");
            sb.Append("cell\t1\t1\tText=" + Esc(title) + "\tAlign=36\tFontSize=16\n");
            sb.Append("cell\t1\t2\tText=" + Esc(number ?? "") + "\n");
            for (int r = 0; r < rows.Length; r++)
            {
                for (int c = 0; c < rows[r].Length; c++)
                {
                    if (!string.IsNullOrEmpty(rows[r][c]))
                    {
                        sb.Append("cell\t" + (c + 1) + "\t" + (r + 3) + "\tText=" + Esc(rows[r][c]) + "\n");
                    }
                }
            }
            return Encoding.UTF8.GetBytes(sb.ToString());
        }

        static string Esc(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }
    }
}
