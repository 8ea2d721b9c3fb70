// Stand-in for the remote project API server: the seed data a new data folder starts with (one
// user, two trial projects, the first with two unit projects and the server's tool menus, the
// second without tool menus; a template catalogue with template cell files, an XML template,
// package sets, official packages, companies, split settings, archive categories and the base data).
using System;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ProjectApiServer
{
    static class Seed
    {
        public static void Run()
        {
            Db.Insert("users", O(new { Id = 1, Name = "试用用户", Token = Guid.NewGuid().ToString("N") }));
            // Project 1 has the server's tool menus: the client command codes the program handles, but for
            // those the server sends by itself (PopUpWindows, OpenUrl, BeLogout, Logout, UpdateDb,
            // UpdateStationState, UpdateSubmitingPendingAmount). Project 2 has none, so the program keeps
            // its own toolbar and menus.
            var menus = new JArray();
            foreach (var m in new[]
            {
                "print|打印|Print", "print_preview|打印预览|PrintPreview", "-", "build_collection|汇总|BuildCollection",
                "build_baoyandan|报验单|BuildBaoYanDan", "build_yuanshi|原始记录|BuildYuanShiTable", "build_random|示例数|BuildRandom", "ping_ding|评定|PingDing", "-",
                "self_table|自建表格|SelfTableManage", "self_baoyandan|自建报验单|SelfBaoYanTableManage",
                "export_archive|组卷|ExportArchive", "table_ledger|台账|TableLedger", "-",
                "cell_setting|表格设置>检验批设置|CellSettingOfJian>广东检验批设置|CellSettingOfGDJian>通风检验批设置|CellSettingOfTongFengJian"
                    + ">公路报告单设置|CellSettingOfGongLuBaoGaoDang>公路评定表设置|CellSettingOfGongLuPingDingBiao>随机数设置|CellSettingOfRandom"
                    + ">多合格率设置|CellSettingOfMultipleRandom>平均合格率设置|CellSettingOfAveragePassRate>高级设置|CellAdvancePanel",
                "tools|工具>查找|ShowSearch>搜索|Search>截图|Screenshot>特殊符号|ShowSpecialChar>视频教程|VideoTutorial",
                "project|工程>切换工程|ShowSwitchProject>打开示例工程2|SwitchProject|{\"ProjectId\":2}>切换单位工程|ShowSwitchUnitProject"
                    + ">切换到2#楼|SwitchUnitProject|{\"UnitProjectId\":2,\"UnitProjectName\":\"2#楼\",\"AllowEdit\":true,\"AllowDesign\":true}"
                    + ">工程概况|UnitProjectLinksSimpleSetting>工程概况设置|UnitProjectLinksSetting",
                "-", "refresh|刷新|Refresh", "reload|重新加载|ReloadDatas", "app_setting|设置|AppSetting",
            })
            {
                menus.Add(Menu(m));
            }
            SeedProject(1, "示例工程", menus, "1#楼", "2#楼");
            SeedProject(2, "示例工程2", null, "1#楼");

            // Template catalogue: folder / Shi tables, and Bu > Zhi > Xiang > Jian, the Bu, Zhi and Xiang
            // nodes with the summary sheets that the collect commands fill (BraroRia CollectHandlers).
            Db.Insert("mbs", O(new { MbId = 1, Name = "房建通用表格", Province = 0, Profession = 1, SortNo = 1, MbVersion = 0 }));
            Db.Insert("xmlTemplates", O(new
            {
                Id = 1,
                Content = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Table>\n  <GCMC>###GCMC###</GCMC>\n  <DWGCMC>###DWGCMC###</DWGCMC>\n"
                    + "  <Title>###&A1###</Title>\n  <Number>###&A2###</Number>\n  <Capacity>###&B3###</Capacity>\n  <Date>###e13###</Date>\n</Table>\n",
            }));
            Node(1, null, 0, "施工管理", null, null);
            Node(2, 1, 1, "施工现场质量管理检查记录", "表A.0.1", File("mb/2.cell", "施工现场质量管理检查记录", "表A.0.1", Rows("项目", "内容", "现场质量管理制度", "", "质量责任制", "", "主要专业工种操作岗位证书", "")));
            Node(3, 1, 1, "图纸会审记录", "表C.2.2", File("mb/3.cell", "图纸会审记录", "表C.2.2", Rows("图号", "图纸问题", "", "", "", "")));
            Node(4, null, 3, "地基与基础", "表H.0.1-1", File("mb/4.cell", "地基与基础分部工程质量验收记录", "表H.0.1-1", Summary("子分部工程名称", "分项工程数量", "施工单位检查评定结果"),
                Area("序号[]", 1, 4, 1, 8), Area("子分部工程名称[]", 2, 4, 2, 8), Area("分部(子分部)分项工程数量[]", 3, 4, 3, 8), Area("施工单位检查评定结果[]", 4, 4, 4, 8)));
            Node(5, 4, 4, "基础", "表H.0.1-2", File("mb/5.cell", "基础子分部工程质量验收记录", "表H.0.1-2", Summary("分项工程名称", "检验批数量", "施工单位检查评定结果"),
                Area("序号[]", 1, 4, 1, 8), Area("分项工程名称[]", 2, 4, 2, 8), Area("检验批数量[]", 3, 4, 3, 8), Area("施工单位检查评定结果[]", 4, 4, 4, 8)));
            Node(6, 5, 5, "钢筋", "表F.0.1", File("mb/6.cell", "钢筋分项工程质量验收记录", "表F.0.1",
                Upto(9, Grid(5, "分部(子分部)工程名称", "", "检验批数量", "", "", "序号", "检验批名称", "检验批容量", "部位/区段", "施工单位检查结果")),
                CellVar("分部(子分部)工程名称[]", 2, 3), CellVar("检验批数量[]", 4, 3), Area("序号[]", 1, 5, 1, 9), Area("检验批名称[]", 2, 5, 2, 9),
                Area("检验批容量[]", 3, 5, 3, 9), Area("部位/区段[]", 4, 5, 4, 9), Area("施工单位检查结果[]", 5, 5, 5, 9)));
            // The 检验批 keeps its settings (JianUnity, v41) in the cell: the capacity cell and one main and one general item.
            var jianSettings = StrVar("global_jian_data_v41", JsonConvert.SerializeObject(new
            {
                CapacityPosition = Pos(2, 3),
                PartAndUnits = new { 钢筋 = "t" },
                Projects = new[]
                {
                    new { Name = "力学性能", IsPrimary = true, Number = "5.2.1", RecordPosition = Pos(3, 5), ResultPosition = Pos(4, 5) },
                    new { Name = "重量偏差", IsPrimary = false, Number = "5.3.2", RecordPosition = Pos(3, 6), ResultPosition = Pos(4, 6) },
                },
            }));
            var jian = Node(7, 6, 2, "钢筋原材料检验批质量验收记录", "表B.1.1", File("mb/7.cell", "钢筋原材料检验批质量验收记录", "表B.1.1",
                Jian("", "", "", "", ""), jianSettings, Link(2, 7, "e13")));
            jian["XmlTemplateId"] = 1;
            jian["Examples"] = new JArray(O(new
            {
                Id = 1, NodeId = 7, Title = "钢筋原材料示例", SortNo = 0,
                CellInfoId = File("mb/7-example.cell", "钢筋原材料检验批质量验收记录", "表B.1.1", Jian("20t", "抽查3处，合格3处", "合格", "抽查3处，合格3处", "合格"), jianSettings, Link(2, 7, "e13")),
            }));

            // Spare template trees read by code (common/GetBaoYanDanMb); roots have ParentNodeId 0.
            // The 隐蔽工程 sheet has the three adjacent data columns the hidden-engineering renderer fills
            // (its headers come from the program's data/hidden_engineering_headers.json).
            var yinbi = File("system/2.cell", "隐蔽工程验收记录", null,
                Upto(14, Grid(12, "隐蔽部位", "", "", "", "隐蔽日期", "", "", "", "", "", "", "")),
                Link(6, 3, "e13"), Area("数据列一[]", 1, 5, 1, 14), Area("数据列二[]", 2, 5, 2, 14), Area("数据列三[]", 3, 5, 12, 14));
            var choujian = File("system/4.cell", "报告单抽检表", null, Rows("检测项目", "报告编号", "抽检日期", "", "", ""), Link(3, 4, "e13"));
            foreach (var s in new[] { "1|system_yinbi|隐蔽工程验收记录|" + yinbi, "3|system_baogaodanchoujianbiao|报告单抽检表|" + choujian })
            {
                var p = s.Split('|');
                var id = long.Parse(p[0]);
                Db.Insert("systemMbNodes", O(new { Id = id, ParentNodeId = 0, NodeType = 0, MbId = 1, Code = p[1], Title = p[2], TableName = p[2], SortNo = 0, Obsolete = false, Children = true }));
                Db.Insert("systemMbNodes", O(new
                {
                    Id = id + 1, ParentNodeId = id, NodeType = 1, MbId = 1, Code = p[1], Title = p[2] + "(通用)", TableName = p[2], SortNo = 0, Obsolete = false, Children = false,
                    CellInfoId = long.Parse(p[3]),
                }));
            }

            Db.Insert("officialTbPackageSets", O(new { Id = 1, Name = "房建标准工序" }));
            Db.Insert("officialTbPackageNodes", O(new { Id = 1, SetId = 1, ParentId = (long?)null, Name = "地基与基础", Descript = "", SortNo = 0, Items = new object[0] }));
            Db.Insert("officialTbPackageNodes", O(new { Id = 2, SetId = 1, ParentId = 1, Name = "钢筋工程", Descript = "", SortNo = 0, Items = new[] { new { NodeId = 7, MbFolderName = "钢筋" } } }));
            // Base data (DbModel) handed to the program by the report2 command UpdateDb: the link tree
            // (a = 工程概况, b = 验收结论), the 报验单 and 原始记录 templates and the built-in table lists.
            var links = new JArray();
            foreach (var l in new[] { "a|||工程概况|0", "a100|a||工程名称|1", "a2|a||建设单位|1", "a3|a||施工单位|1", "a4|a||监理单位|1", "b|||验收结论|0", "b1|b|合格|验收合格|1" })
            {
                var p = l.Split('|');
                links.Add(O(new { Id = p[0], ParentId = p[1] == "" ? null : p[1], Name = p[3], Type = int.Parse(p[4]), Data = p[2] == "" ? null : p[2], SortNo = links.Count }));
            }
            var baoYan = File("db/baoyan.cell", "检验批报验申请表", "表B.0.1", Rows("工程名称", "", "", "报验部位", "", "", "申请日期", "", ""), Link(2, 5, "e13"));
            // 原始记录 rows: the area variables of the common layout (BraroRia YuanHandlers, CommonYuanHandler).
            var yuanShi = File("db/yuanshi.cell", "原始记录", null,
                Upto(9, Grid(4, "检验批名称", "", "检查日期", "", "编号", "验收项目", "验收部位", "验收情况记录")),
                CellVar("检验批名称[]", 2, 3), Link(4, 3, "e13"), Area("编号[]", 1, 5, 1, 9), Area("验收项目[]", 2, 5, 2, 9), Area("验收部位[]", 3, 5, 3, 9), Area("验收情况记录[]", 4, 5, 4, 9));
            Db.Insert("dbData", O(new
            {
                Links = links,
                BaoYanTables = new[] { new { TableNumber = "表B.0.1", Title = "检验批报验申请表", CellInfoId = baoYan } },
                YuanShiTables = new[] { new { TableNumber = "", Title = "原始记录(通用)", CellInfoId = yuanShi } },
                SystemTables = new object[0],
            }));
            Db.Insert("archiveCategories", O(new { Id = 1, ParentId = (long?)null, Code = "C", Name = "施工文件" }));
            Db.Insert("archiveCategories", O(new { Id = 2, ParentId = 1, Code = "C1", Name = "施工管理文件" }));
            Db.Insert("archiveCategories", O(new { Id = 3, ParentId = 1, Code = "C5", Name = "施工质量验收文件" }));
        }

        /// <summary>
        /// A trial project of the seeded user (manager) with its unit projects, companies, the split settings of
        /// 提取参数 (Sjbconfig "sjbconfig") and a package set whose packages hold the 检验批 template.
        /// </summary>
        static void SeedProject(long id, string name, JArray menus, params string[] units)
        {
            Db.Insert("projects", O(new
            {
                Id = id, Name = name, SoftName = "工程资料", Province = 1, Professions = new[] { 1 }, MbIds = new[] { 1 },
                TrialTimes = 30, TrialEnd = DateTime.Today.AddDays(15),
                WbsEnabled = false, Wbs1Enabled = false, SignV1Enabled = true, InfoSubmitEnabled = true, StructedExportEnabled = true,
                IsSupervisionProject = false, DefaultLinkSettings = new { },
                Tool = new { Menus = menus, FontSize = (int?)null, Height = (int?)null },
                RightTabs = new[] { new { TabType = 6, Key = "Example", Name = "示例", Url = (string)null, PageRefreshOnMbNodeChanged = false, PageRefreshOnInfoNodeChanged = false, PageRefreshOnUnitProjectChanged = false } },
            }));
            var c = new Ctx { Pid = id };
            c.Add("members", O(new { UserId = 1, IsManager = true, AllowEdit = true, AllowDesign = true }));
            foreach (var unit in units)
            {
                c.Add("unitProjects", O(new { Name = unit, WbsVersion = 1 }));
            }
            c.Add("companies", O(new { CompanyType = 1, CompanyName = "示例施工单位" }));
            c.Add("companies", O(new { CompanyType = 3, CompanyName = "示例监理单位" }));
            c.Add("sjbConfigs", O(new
            {
                SjbCode = "sjbconfig", SjbName = "施检表分割",
                SjbDataType = JsonConvert.SerializeObject(new[] { new { mode = "SplitSpaceOrStar", Text = "按空格或*分割" }, new { mode = "SplitLinesThenSpace", Text = "按行再按空格分割" } }),
                SjbValue = "[]",
            }));
            var set = Routes.NewSet(c, "默认工序", 0);
            var bu = c.Add("tablePackages", O(new { SetId = set["Id"], ParentId = set["Id"], Name = "地基与基础", Descript = "", SortNo = 0, IsHidden = false, Items = new object[0] }));
            c.Add("tablePackages", O(new { SetId = set["Id"], ParentId = bu["Id"], Name = "钢筋工程", Descript = "", SortNo = 0, IsHidden = false, Items = new[] { new { OfficialMb = true, MbNodeId = 7, MbFolderName = "钢筋" } } }));
        }

        /// <summary>"key|name|code[|parameter]" a button, "key|name>name|code[|parameter]>..." a drop-down of items, "-" a separator.</summary>
        static JObject Menu(string m)
        {
            if (m == "-")
            {
                return O(new { IsSeparator = true });
            }
            object Command(string[] p) => new { CommandCode = p[2], CommandParameter = p.Length > 3 ? p[3] : null };
            var parts = m.Split('>');
            var head = parts[0].Split('|');
            var menu = O(new { Key = head[0], IsSeparator = false, Name = head[1] });
            if (parts.Length == 1)
            {
                menu["Command"] = JToken.FromObject(Command(head));
                return menu;
            }
            menu["SubMenus"] = new JArray(parts.Skip(1).Select(s => O(new { IsSeparator = false, Name = s.Split('|')[0], Command = Command(new[] { "" }.Concat(s.Split('|')).ToArray()) })));
            return menu;
        }

        static JObject O(object o) => JObject.FromObject(o);

        static string[][] Rows(params string[] cells) => Grid(3, cells);

        /// <summary>Cells row by row, cols a row.</summary>
        static string[][] Grid(int cols, params string[] cells) => Enumerable.Range(0, cells.Length / cols).Select(r => cells.Skip(r * cols).Take(cols).ToArray()).ToArray();

        /// <summary>The rows with blank ones added down to the sheet's row lastRow (rows start at 3), where area variables end.</summary>
        static string[][] Upto(int lastRow, string[][] rows) => rows.Concat(Enumerable.Repeat(new string[0], Math.Max(0, lastRow - 2 - rows.Length))).ToArray();

        /// <summary>A summary sheet's header row: 序号 and three columns; its rows 4 to 8 are area variables.</summary>
        static string[][] Summary(params string[] columns) => Upto(8, Grid(4, new[] { "序号" }.Concat(columns).ToArray()));

        /// <summary>The 检验批 sheet: capacity (row 3), the header, the two items (rows 5, 6) and the check date (row 7).</summary>
        static string[][] Jian(string capacity, string record1, string result1, string record2, string result2) => Grid(4,
            "检验批容量", capacity, "", "", "验收项目", "设计要求", "检查记录", "检查结果",
            "力学性能", "符合设计要求", record1, result1, "重量偏差", "±4%", record2, result2, "检查日期", "", "", "");

        static object Pos(int col, int row) => new { Sheet = 0, Col = col, Row = row };

        /// <summary>The "var" record of an area variable on sheet 0.</summary>
        static string Area(string name, int col1, int row1, int col2, int row2) => $"var\tName={Esc(name)}\tType=3\tCol1={col1}\tRow1={row1}\tCol2={col2}\tRow2={row2}";

        static string CellVar(string name, int col, int row) => $"var\tName={Esc(name)}\tType=2\tCol1={col}\tRow1={row}";

        static string StrVar(string name, string value) => $"var\tName={Esc(name)}\tType=1\tValue={Esc(value)}";

        /// <summary>A link on sheet 0 as BraroRia's LinkUtils keeps it: a string variable "col,row,sheet" holding its JSON.</summary>
        static string Link(int col, int row, string code) => StrVar($"{col},{row},0", JsonConvert.SerializeObject(new { SpecialSNote = code }));

        static JObject Node(long id, long? parent, int type, string title, string number, long? cellInfoId) => Db.Insert("mbNodes", O(new
        {
            Id = id, ParentNodeId = parent, NodeType = type, MbId = 1, Title = title, TableName = number == null ? null : title, TableNumber = number,
            Obsolete = false, SortNo = id, CellInfoId = cellInfoId, SpecificationId = (long?)null, XmlTemplateId = (long?)null, Examples = new object[0],
        }));

        /// <summary>Writes a template cell file into the store and registers it; returns its file id.</summary>
        static long File(string name, string title, string number, string[][] rows, params string[] vars)
        {
            var rel = "seed/" + name;
            var full = Server.FilePath(rel);
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            var data = TemplateCellFile(title, number, rows, vars);
            System.IO.File.WriteAllBytes(full, data);
            return (long)Db.Insert("files", O(new { Path = rel, Name = Path.GetFileName(rel), Length = data.Length, CreatedTime = DateTime.Now }))["Id"];
        }

        /// <summary>
        /// One template cell file in the save format of the stand-in cell control (stubs/CellStandIn, CellDoc):
        /// one sheet with the title merged over the first row, the table number in the second, then the rows; vars are
        /// the document's "var" records (cell and area variables, links, settings).
        /// </summary>
        static byte[] TemplateCellFile(string title, string number, string[][] rows, string[] vars)
        {
            int cols = Math.Max(1, rows.Length == 0 ? 1 : rows.Max(r => r.Length));
            var sb = new StringBuilder();
            sb.Append("CellStandIn-Document 1\ndoc\nfont\t宋体\ncolor\t0\ncolor\t16777215\n");
            foreach (var v in vars)
            {
                sb.Append(v + "\n");
            }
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
