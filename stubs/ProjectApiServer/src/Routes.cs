// Stand-in for the remote project API server: the route table. Plain list/get/add/update/delete,
// sort-map and move-parent routes are built from the generic helpers at the bottom; the rest
// (file store, sessions, edit lock, infos, packages, WBS) have their own handlers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ProjectApiServer
{
    static class Routes
    {
        public static readonly Dictionary<string, Func<Ctx, object>> Table = new Dictionary<string, Func<Ctx, object>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Upload paths handed out and not yet PUT, with the announced length (-1 unknown).</summary>
        public static readonly Dictionary<string, long> PendingUploads = new Dictionary<string, long>();

        static Routes()
        {
            // ---- session, settings, file store
            R("common/GetProjectOpenData", OpenData);
            R("common/logout", Do(c => Db.Remove("sessions", s => c.Session != null ? s == c.Session : (long)s["UserId"] == Uid(c) && (long)s["ProjectId"] == c.Pid)));
            R("common/deleteLoginLog", Do(c => Db.Remove("loginLogs", l => (long)l["UserId"] == Uid(c) && (long)l["ProjectId"] == c.Pid)));
            R("common/report2", Report);
            R("common/saveUserAppSettings", Do(c =>
            {
                var s = Upsert(c, "userAppSettings", new JObject { ["UserId"] = Uid(c) }, "UserId");
                var all = s["Settings"] as JObject ?? (JObject)(s["Settings"] = new JObject());
                foreach (var p in (c.V("Settings") as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
                {
                    all[p.Name] = p.Value;
                }
            }));
            R("common/saveLinkSettings", Do(c => Upsert(c, "linkSettings", c.Fields(c.Body), "UnitProjectId")));
            R("common/getLinkSettings", c => Filter(c, c.P("linkSettings"), "unitProjectId").FirstOrDefault()?["LinkAndSettings"] ?? new JObject());
            R("common/getTempFileUploadInfo", c =>
            {
                var name = Regex.Replace(Path.GetFileName(Db.S(c.V("fileName")) ?? ""), "[^A-Za-z0-9._-]", "_");
                var rel = $"up/{DateTime.Now:yyyyMMdd}/{Guid.NewGuid():N}/{(name.Trim('.', '_') == "" ? "file" : name)}";
                PendingUploads[rel] = c.LN("fileLength") ?? -1;
                return new { Authorization = (string)null, PutUrl = "~/files/" + rel, FilePath = rel, FileUrl = "~/files/" + rel };
            });
            R("common/getFileUrl mb/getCellFileUrl", c => "~/files/" + StoredFile(c.L(c.V("fileId") != null ? "fileId" : "cellInfoId"))["Path"]);
            R("common/GetFileInfo", c =>
            {
                var f = StoredFile(c.L("fileId"));
                return new { Id = f["Id"], Name = f["Name"], Path = f["Path"], Length = f["Length"], Url = "~/files/" + f["Path"] };
            });
            R("Project/GetDirectory", c => new { ProjectId = c.Pid, GetDirectoryUrl = $"~/page/{c.Pid}/directory" });
            R("info/DoDelFileApply", Do(c => c.Add("delFileApplies", Stamp(c, c.Fields(c.Body)))));

            // ---- template catalogue (shared by all projects)
            R("mb/getProjectMbs", c => Db.All("mbs").Where(m => ((JArray)c.Project["MbIds"]).Any(id => (long)id == (long)m["MbId"])).ToList());
            R("mb/getMb", c => Db.All("mbs").FirstOrDefault(m => (long)m["MbId"] == c.L("id")));
            R("mb/getMbInfo", c => Db.All("mbs").FirstOrDefault(m => (long?)m["MbId"] == (long?)MbNode(c.L("mbNodeId"))?["MbId"]));
            R("mb/getNode", c => MbNode(c.L("nodeId")));
            R("mb/BatchGetNodes", c => Ids(c.V("NodeIds")).Select(MbNode).Where(n => n != null).ToList());
            R("mb/GetNextLevelNodes", c => Db.All("mbNodes").Where(n => (long?)n["ParentNodeId"] == c.L("nodeId")).ToList());
            R("mb/getXmlTemplate", c => Db.All("xmlTemplates").FirstOrDefault(x => (long)x["Id"] == c.L("xmlTemplateId"))?["Content"]);
            R("common/GetBaoYanDanMb", c => Db.All("systemMbNodes").Where(n => Db.S(n["Code"]) == Db.S(c.V("Code")) && (!(c.LN("MbId") > 0) || (long)n["MbId"] == c.LN("MbId"))).ToList());
            R("common/GetOfficialTbPackageNodes", c =>
            {
                var nodes = Db.All("officialTbPackageNodes");
                IEnumerable<JObject> Tree(long id) => nodes.Where(n => (long?)n["ParentId"] == id).SelectMany(n => Tree((long)n["Id"]).Prepend(n));
                return nodes.Where(n => (long)n["Id"] == c.L("packageId")).Concat(Tree(c.L("packageId"))).ToList();
            });
            R("common/GetProjectMatchOfficialTbPackageSets", c => Db.All("officialTbPackageSets").Select(s => new
            {
                SetId = s["Id"],
                SetName = s["Name"],
                Nodes = Db.All("officialTbPackageNodes").Where(n => (long)n["SetId"] == (long)s["Id"]).ToList(),
            }).ToList());
            R("common/SaveUserProjectBgd", c =>
            {
                var f = c.Fields(c.Body);
                f["UserId"] = Uid(c);
                return Upsert(c, "userProjectBgds", f, "UserId");
            });
            // A user without a choice gets an empty one (no UserId, NodeId and CellId 0), as the program reads it.
            R("common/GetUserProjectBgd", c => c.P("userProjectBgds").FirstOrDefault(b => (long)b["UserId"] == Uid(c))
                ?? new JObject { ["UserId"] = null, ["ProjectId"] = c.Pid, ["NodeId"] = 0, ["CellId"] = 0 });

            // ---- self templates, BaoYanDan templates, axes, examples
            R("selfmb/GetNodes", List("selfMbNodes"));
            R("selfmb/GetNode", GetById("selfMbNodes"));
            R("selfmb/AddNode", Add("selfMbNodes", i => new { Id = i["Id"], CellFileId = i["CellFileId"] }));
            R("selfmb/UpdateNodeCell", Upd("selfMbNodes", result: i => new { CellFileId = i["CellFileId"] }));
            R("selfmb/UpdateNodeInfo", Upd("selfMbNodes"));
            R("selfmb/UpdateNodeSort", Sort("selfMbNodes", "IdAndSortNos"));
            R("selfmb/UpdateNodeParent", Move("selfMbNodes", "NodeId", "ParentNodeId"));
            R("selfmb/DeleteNode", Del("selfMbNodes", "id", "ParentNodeId"));
            R("BaoYanDan/GetBaoYanDanList", List("baoYanDans"));
            R("BaoYanDan/AddBaoYanDan", Add("baoYanDans", i => new { Id = i["Id"], CellFileId = i["CellCloudFileId"] }, "CellFileId>CellCloudFileId"));
            R("BaoYanDan/UpdateBaoYanDanCell", Upd("baoYanDans", "Id", "CellFileId>CellCloudFileId", i => new { CellFileId = i["CellCloudFileId"] }));
            R("BaoYanDan/UpdateBaoYanDanInfo", Upd("baoYanDans"));
            R("BaoYanDan/UpdateBaoYanDanSort", Sort("baoYanDans", "BaoYanDanIdAndSortNos"));
            R("BaoYanDan/UpdateNodeParent", Move("baoYanDans", "NodeId", "ParentId"));
            R("BaoYanDan/DeleteBaoYanDan", Del("baoYanDans", "id", "ParentId"));
            R("Axis/GetAxes", List("axes", "unitProjectId"));
            R("Axis/AddAxis", c => new { AxisId = c.Add("axes", new JObject { ["Name"] = c.V("Name"), ["UnitProjectId"] = c.V("UnitProjectId"), ["AxisItems"] = new JArray() })["Id"] });
            R("Axis/UpdateAxisItems", Upd("axes", "AxisId", "AxisItemNames>AxisItems"));
            R("Axis/DeleteAxis", Del("axes", "axisId"));
            R("SpaceSelfExample/GetSpaceSelfExampleList", List("spaceExamples", "nodeId"));
            R("SpaceSelfExample/AddSpaceSelfExample", c =>
            {
                var info = c.Need("infos", c.L("InfoId"));
                var nodeId = (long)info["MbNodeId"];
                return c.Add("spaceExamples", new JObject
                {
                    ["NodeId"] = nodeId,
                    ["Title"] = info["Title"],
                    ["SortNo"] = c.P("spaceExamples").Count(e => (long)e["NodeId"] == nodeId),
                    ["CellInfoId"] = info["TableCellFileId"],
                    ["CellInfoUrl"] = "~/files/" + StoredFile((long)info["TableCellFileId"])["Path"],
                });
            });
            R("SpaceSelfExample/DeleteSpaceSelfExample", Del("spaceExamples"));

            // ---- signature and submission
            R("signature/getCompanys", List("companies"));
            R("signature/getSignSetting", c =>
            {
                var s = Filter(c, c.P("signSettings"), "infoId").FirstOrDefault();
                return new { SignList = s?["SignList"] ?? new JArray(), ArchiveCategory = s?["ArchiveCategory"] ?? new JObject() };
            });
            R("signature/setSignSetting", c =>
            {
                c.Need("infos", c.L("InfoId"));
                Upsert(c, "signSettings", new JObject
                {
                    ["InfoId"] = c.V("InfoId"),
                    ["SignList"] = c.V("SignList") ?? new JArray(),
                    ["ArchiveCategory"] = new JObject { ["Name"] = c.V("ACName"), ["Code"] = c.V("ACCode"), ["Path"] = c.V("ACPath") },
                }, "InfoId");
                return Status(1, "保存成功");
            });
            R("signature/getSubmittableStatus", c => new { Submittable = (bool?)c.Project["InfoSubmitEnabled"] == true && MbNode(c.L("mbNodeId")) != null });
            R("signature/submitSignFlow", c =>
            {
                var info = c.Get("infos", c.LN("InfoId"));
                if (info == null)
                {
                    return Status(0, "资料不存在");
                }
                c.Add("signFlows", Stamp(c, c.Fields(c.Body)));
                info["State"] = (bool?)c.V("IsSubmitFlow") == true ? 1 : 10;
                return Status(1, "提交成功");
            });
            R("InfoSubmition/GetArchiveCategories", c => Db.All("archiveCategories"));
            R("info/submit", Do(c => Ids(c.V("InfoIds")).ForEach(id => c.Need("infos", id)["State"] = 2)));

            // ---- infos, folders, info packages
            R("info/infos", List("infos", "unitProjectId"));
            R("info/GetInfosById", c => Ids(c.V("Ids")).Select(id => c.Get("infos", id)).Where(i => i != null).ToList());
            R("info/GetInfoById", GetById("infos", "Id"));
            R("info/checkInfoExists", c => new { Exists = c.Get("infos", c.L("infoId")) != null });
            R("info/add", c =>
            {
                var i = NewInfo(c, c.Body, c.L("UnitProjectId"));
                var pkg = c.LN("InfoPackageId");
                return new
                {
                    Id = i["Id"],
                    TableCellFileId = i["TableCellFileId"],
                    BaoYanCellFileId = i["BaoYanCellFileId"],
                    YuanShiCellFileId = i["YuanShiCellFileId"],
                    HiddenEngineeringCellFileId = i["HiddenEngineeringCellFileId"],
                    InfoPackageItemId = pkg == null ? (long?)null : AddItem(c, pkg.Value, (long)i["Id"], c.LN("InfoPackageSortNo")),
                };
            });
            R("info/trash", Do(c => DeleteInfos(c, new List<long> { c.L("id") })));
            R("info/updateCell", c =>
            {
                var info = c.Need("infos", c.L("InfoId"));
                var field = CellField(c.V("CellFileType"));
                info[field] = c.FileId(c.V("CellFilePath"));
                return new { CellFileId = info[field] };
            });
            R("info/removeCell", Do(c => c.Need("infos", c.L("InfoId"))[CellField(c.V("CellFileType"))] = null));
            R("info/addAttachment", Do(c =>
            {
                c.Need("infos", c.L("InfoId"))["HasAttachment"] = true;
                c.Add("attachments", Stamp(c, c.Fields(c.Body)));
            }));
            R("info/saveQueueWorkResult", Do(c =>
            {
                var work = Upsert(c, "workResults", c.Fields(c.Body), "InfoId");
                c.Need("infos", c.L("InfoId"))["PdfResult"] = Db.S(work["PdfFileId"]);
            }));
            R("info/updateTitle info/updatePrintState info/updateCellState", Upd("infos"));
            R("info/updateTitles", Do(c =>
            {
                foreach (JObject u in c.V("UpdateTitleList") as JArray ?? new JArray())
                {
                    c.Need("infos", Db.L(u["Id"]))["Title"] = u["Title"];
                }
            }));
            R("info/updateTitleBatch", Do(c =>
            {
                foreach (var i in c.P("infos").Where(i => Db.S(i["MbNodeId"]) == Db.S(c.V("MbNodeId")) && Db.S(i["UnitProjectId"]) == Db.S(c.V("UnitProjectId"))))
                {
                    i["Title"] = c.V("Title");
                }
            }));
            R("info/moveInfo", Upd("infos", "Id", "NewSortNo>SortNo"));
            R("info/updateInfoSortNos info/UpdateInfoSortNosWbs", Sort("infos", "InfoIdAndSortNos"));
            R("info/updateInfoSerialNumbers", Sort("infos", "InfoIdAndSerialNumbers", "SerialNumber"));
            R("info/GetPartAndInfos", c =>
            {
                var part = c.LN("partId");
                var infos = Ids(c.V("infoIds")).Select(id => c.Get("infos", id)).Where(i => i != null)
                    .Union(c.P("infos").Where(i => part != null && (long?)i["PartId"] == part)).ToList();
                return new
                {
                    partId = part,
                    infoIds = infos.Select(i => (long)i["Id"]).ToList(),
                    documentIds = infos.Select(i => (long?)i["DocumentId"]).ToList(),
                    infoIdsAndStates = infos.ToDictionary(i => (long)i["Id"], i => (int?)i["State"] ?? 0),
                };
            });
            R("info/folders", List("folders", "unitProjectId"));
            R("info/addFolder", Add("folders", i => new { Id = i["Id"] }));
            R("info/updateFolderName", Upd("folders"));
            R("info/updateFolderSortNos", Sort("folders", "FolderIdAndSortNos"));
            R("info/deleteFolder", Del("folders"));
            R("info/infoPackages", c => Filter(c, c.P("infoPackages"), "unitProjectId").Select(p =>
            {
                var o = (JObject)p.DeepClone();
                o["Items"] = new JArray(c.P("packageItems").Where(i => (long)i["PackageId"] == (long)p["Id"]).OrderBy(i => (int)i["SortNo"])
                    .Select(i => new JObject { ["InfoId"] = i["InfoId"], ["SortNo"] = i["SortNo"] }));
                return o;
            }).ToList());
            R("info/addPackage", c =>
            {
                var p = c.Add("infoPackages", new JObject { ["UnitProjectId"] = c.V("UnitProjectId"), ["TablePackageId"] = c.V("TablePackageId"), ["Name"] = c.V("Name"), ["SortNo"] = c.V("SortNo") });
                var n = 0;
                Ids(c.V("InfoIds")).ForEach(id => AddItem(c, (long)p["Id"], id, n++));
                return new { Id = p["Id"] };
            });
            R("info/updatePackageName", Upd("infoPackages"));
            R("info/updatePackageSortNos", Sort("infoPackages", "PackageIdAndSortNos"));
            R("info/deletePackage", Do(c =>
            {
                var id = c.L("id");
                Delete(c, "infoPackages", id, null);
                Db.Remove("packageItems", i => (long)i["ProjectId"] == c.Pid && (long)i["PackageId"] == id);
            }));
            R("info/addPackageItem", c => new { Id = AddItem(c, c.L("PackageId"), c.L("InfoId"), c.LN("SortNo")) });
            R("info/updatePackageItemSortNos", Sort("packageItems", "ItemIdAndSortNos"));
            R("info/removePackageItem", Do(c => Db.Remove("packageItems", i => (long)i["ProjectId"] == c.Pid && (long)i["PackageId"] == c.L("packageId") && (long)i["InfoId"] == c.L("infoId"))));

            // ---- edit lock of infos and version history
            R("info/GetInfoVersionById", c => c.P("infoVersions").FirstOrDefault(v => (long)v["InfoId"] == c.L("InfoId")));
            R("info/AddInfoVersion", c => EditLock(c, 0));
            R("info/UpdateInfoVersion", c => EditLock(c, (int?)c.LN("TypeId") ?? 0));
            R("info/UpdateInfoVersionUser", Do(c => c.P("infoVersions").Where(v => (long?)v["UserId"] == Uid(c)).ToList().ForEach(v => v["IsEdit"] = false)));
            R("infoversionhistory/GetInfoVersionHistory", c =>
            {
                var size = (int)(c.LN("PageSize") ?? 20);
                var page = (int)(c.LN("PageIndex") ?? 1);
                return c.P("infoVersionHistories").Where(h => (long)h["InfoId"] == c.L("InfoId")).OrderByDescending(h => (long)h["Id"])
                    .Skip(Math.Max(page - 1, 0) * size).Take(size).ToList();
            });
            R("infoversionhistory/UpdateInfoVersionHistoryRestore", Do(c =>
            {
                var h = c.P("infoVersionHistories").LastOrDefault(x => (long?)x["CellFileId"] == c.L("CellFileId")) ?? throw new ApiError(404, "版本不存在");
                c.Need("infos", (long)h["InfoId"])["TableCellFileId"] = h["CellFileId"];
            }));

            // ---- reports, settings, measured items
            R("inforeport/GetInfoReport", c => c.P("infoReports").Where(r => Ids(c.V("InfoIds")).Contains((long)r["InfoId"])).ToList());
            R("inforeport/AddInfoReport inforeport/UpdateInfoReport", Do(c => Upsert(c, "infoReports", c.Fields(c.Body), "InfoId,MbId")));
            R("inforeport/AddBranchInfoReport inforeport/UpdateBranchInfoReport", Do(c =>
            {
                foreach (JObject r in c.Raw as JArray ?? new JArray())
                {
                    Upsert(c, "infoReports", c.Fields(r), "InfoId,MbId");
                }
            }));
            R("Sjbconfig/GetSjbconfig", c => c.P("sjbConfigs").FirstOrDefault(s => Db.S(s["SjbCode"]) == Db.S(c.V("SjbCode"))));
            R("Sjbconfig/UpdateSjbconfig", Do(c => Upsert(c, "sjbConfigs", c.Fields(c.Body), "SjbCode")));
            R("FolderUnitProperty/GetFolderUnitPropertyById", c => c.LN("Id") > 0 ? c.Get("folderUnitProperties", c.LN("Id"))
                : c.P("folderUnitProperties").FirstOrDefault(p => Db.S(p["FolderId"]) == Db.S(c.V("FolderId"))));
            R("FolderUnitProperty/AddFolderUnitProperty", Add("folderUnitProperties", i => new { Id = i["Id"] }));
            R("FolderUnitProperty/UpdateFolderUnitProperty", Upd("folderUnitProperties", result: i => i));
            R("MeasuredProject/GetMeasuredProject", c => new { list = c.P("measuredProjects").Where(m => Ids(c.V("Ids")).Contains((long)m["InfoId"])).ToList() });
            R("MeasuredProject/AddMeasuredProject", Add("measuredProjects", i => new { Id = i["Id"] }));
            R("MeasuredProject/AddBatchMeasuredProject", Do(c =>
            {
                foreach (JObject m in c.V("list") as JArray ?? new JArray())
                {
                    var f = c.Fields(m);
                    f.Remove("Id");
                    c.Add("measuredProjects", f);
                }
            }));
            R("MeasuredProject/DeleteMeasuredProject", Del("measuredProjects", "Id"));

            // ---- table packages (the set data files are written again after each call, see RegenSets)
            R("tablePackage/GetSets", List("tablePackageSets"));
            R("tablePackage/GetSet", GetById("tablePackageSets"));
            R("tablePackage/CreateSet", c => NewSet(c, c.V("Name"), c.V("SortNo")));
            R("tablePackage/UpdateSet", c => Upd("tablePackageSets", result: s => c.Need("tablePackages", (long)s["Id"])["Name"] = s["Name"])(c));
            R("tablePackage/UpdateSetSortNos", Sort("tablePackageSets", "IdAndSortNos"));
            R("tablePackage/DeleteSet", Do(c =>
            {
                var id = c.L("Id");
                Delete(c, "tablePackageSets", id, null);
                Db.Remove("tablePackages", p => (long)p["ProjectId"] == c.Pid && (long)p["SetId"] == id);
            }));
            R("tablePackage/add", c => new { Id = AddPackage(c, c.Body, c.LN("ParentId"), null)["Id"] });
            R("tablePackage/AddList", c => new { Ids = ((JArray)c.V("Packages")).Select(p => (long)AddPackage(c, (JObject)p, c.LN("ParentId"), c.L("SetId"))["Id"]).ToList() });
            R("tablePackage/batchAdd", Do(c =>
            {
                var set = (long)DefaultSet(c)["Id"];
                foreach (JObject p in c.V("Packages") as JArray ?? new JArray())
                {
                    BatchAdd(c, p, set, set);
                }
            }));
            R("tablePackage/updateName", Upd("tablePackages"));
            R("tablePackage/updateSortNos", Sort("tablePackages", "IdAndSortNos"));
            R("tablePackage/UpdateParent", Move("tablePackages", "Id", "ParentId"));
            R("tablePackage/delete", Del("tablePackages", "Id", "ParentId"));
            R("tablePackage/setBatchPlannedCompletionDate", c =>
            {
                Ids(c.V("Ids")).ForEach(id => c.Need("tablePackages", id)["PlanDate"] = c.V("PlannedCompletionDate"));
                return Status(1, null);
            });
            R("tablePackage/getPlannedCompletionDate", c =>
            {
                var d = c.Need("infoPackages", c.L("infoPackageId"))["PlannedCompletionDate"];
                return d?.Type == JTokenType.Date ? new JObject { ["PlannedCompletionDate"] = d } : new JObject();
            });
            R("tablePackage/updatePlannedCompletionDate", Upd("infoPackages", "InfoPackageId"));
            R("tablePackage/updateBaoYanDate", Upd("infos", "InfoId"));

            // ---- WBS (second version): nodes per unit project with a version bumped on each change
            R("wbs/getList", c => new { Version = WbsVersion(c, 0), List = Filter(c, c.P("wbsNodes"), "unitProjectId") });
            R("wbs/getVersion", c => new { Version = WbsVersion(c, 0) });
            R("wbs/addFodlerNodes", c => Bumped(c, ((JArray)c.V("Names")).Select(n => WbsNode(c, c.LN("ParentId"), n, null, true)).ToList()));
            R("wbs/addInfoNodes", c => Bumped(c, Ids(c.V("InfoIds")).Select(id => WbsNode(c, c.LN("ParentId"), c.Need("infos", id)["Title"], id, false)).ToList()));
            R("wbs/addInfo", c =>
            {
                var info = NewInfo(c, (JObject)c.V("Info"), c.L("UnitProjectId"));
                return Bumped(c, new { Info = info, Node = WbsNode(c, c.LN("NodeId"), info["Title"], (long)info["Id"], false) });
            });
            R("wbs/updateNodeName", c => Bumped(c, Upd("wbsNodes")(c)));
            R("wbs/updateSortNos", c => Bumped(c, Sort("wbsNodes", "IdAndSortNos")(c)));
            R("wbs/updateNodeParent", c =>
            {
                var to = c.LN("ToParentId");
                var next = c.P("wbsNodes").Count(n => (long?)n["ParentId"] == to);
                var sortNos = new Dictionary<long, int>();
                foreach (var id in Ids(c.V("Ids")))
                {
                    var n = c.Need("wbsNodes", id);
                    n["ParentId"] = to;
                    n["SortNo"] = sortNos[id] = next++;
                }
                return Bumped(c, sortNos);
            });
            R("wbs/deleteNodes", c =>
            {
                var gone = new List<long>();
                Ids(c.V("Ids")).ForEach(id => gone.AddRange(Delete(c, "wbsNodes", id, "ParentId").Select(n => (long?)n["InfoId"]).Where(i => i != null).Select(i => i.Value)));
                DeleteInfos(c, gone);
                return Bumped(c, null);
            });

            // ---- WBS 1.0: parts, WBS folders, link settings, tree and data-set files
            R("wbs1/GetWbsTreeJsonUrl wbs1/GetLimitedWbsTreeJsonUrl", c => new { Url = WriteGen(c, "wbstree.json", Tree(c, null)) });
            R("wbs1/GetWbsMbDataJsonUrl", c => new
            {
                Url = WriteGen(c, "wbsmbdata.json", new
                {
                    Processes = c.P("wbs1Processes").Where(p => (bool?)p["IsWbs"] != true).ToDictionary(p => (string)p["Code"], p => new { Description = p["Description"], MbNodeIds = p["MbNodeIds"] }),
                    WbsProcesses = c.P("wbs1Processes").Where(p => (bool?)p["IsWbs"] == true).ToDictionary(p => (string)p["Code"], p => new { Description = p["Description"], MbNodeIds = p["MbNodeIds"] }),
                    MbNodes = Db.All("mbNodes"),
                }) + "?v=" + DateTime.Now.Ticks,
            });
            R("wbs1/GetParts", c => c.P("parts").Select(p => WithInfos(c, p, "PartId")).ToList());
            R("wbs1/CreatePart", c =>
            {
                var f = c.Fields(c.Body);
                f.Remove("Infos");
                var part = c.Add("parts", f);
                foreach (JObject i in c.V("Infos") as JArray ?? new JArray())
                {
                    i["PartId"] = part["Id"];
                    NewInfo(c, i, 0);
                }
                return WithInfos(c, part, "PartId");
            });
            R("wbs1/CreatePartInfo", c => NewInfo(c, c.Body, 0, c.Need("parts", c.L("PartId"))));
            R("wbs1/CreateFolderInfo", c => NewInfo(c, c.Body, 0));
            R("wbs1/UpdatePart", Upd("parts"));
            R("wbs1/DeletePart", Do(c =>
            {
                var id = c.L("Id");
                DeleteInfos(c, c.P("infos").Where(i => (long?)i["PartId"] == id).Select(i => (long)i["Id"]).ToList());
                Delete(c, "parts", id, null);
            }));
            R("wbs1/DeletePartInfo wbs1/DeleteFolderInfo", Do(c => DeleteInfos(c, new List<long> { c.L("InfoId") })));
            R("wbs1/GetWbsNodesFolder", c => c.P("wbsNodeFolders").Select(f => WithInfos(c, f, "WbsNodeId")).ToList());
            R("wbs1/GetWbsNodesFolderWbsCode", c => Filter(c, c.P("wbsNodeFolders"), "wbsCode").Select(f => WithInfos(c, f, "WbsNodeId")).ToList());
            R("wbs1/CreatePackage", c =>
            {
                var f = c.Fields(c.Body);
                f.Remove("Infos");
                var p = c.Add("infoPackages", f);
                var n = 0;
                var infos = (c.V("Infos") as JArray ?? new JArray()).Cast<JObject>().Select(i => NewInfo(c, i, c.L("UnitProjectId"))).ToList();
                infos.ForEach(i => AddItem(c, (long)p["Id"], (long)i["Id"], n++));
                return new { Id = p["Id"], Infos = infos };
            });
            R("wbs1/GetInfoPackageWbsInfos", c => Filter(c, c.P("infoPackages"), "unitProjectId").Where(p => Db.S(p["WbsCode"]) != null).Select(p => new
            {
                InfoPackageId = p["Id"], WbsCode = p["WbsCode"], WbsName = p["WbsName"], ParentWbsCode = p["ParentWbsCode"],
                ParentWbsName = p["ParentWbsName"], ProcessCode = p["ProcessCode"], ProcessName = p["ProcessName"], SerialNumber = p["SerialNumber"],
            }).ToList());
            R("wbs1/GetDefaultLinkSetting", c => c.Project["DefaultLinkSettings"] ?? new JObject());
            R("wbs1/GetWbsLinkSetting", c => Filter(c, c.P("wbsLinkSettings"), "wbsCode").FirstOrDefault()?["LinkSettings"]);
            R("wbs1/GetWbsLinkSettings", c => c.P("wbsLinkSettings").ToDictionary(s => (string)s["WbsCode"], s => s["LinkSettings"]));
            R("wbs1/SaveWbsLinkSetting", Do(c => Upsert(c, "wbsLinkSettings", c.Fields(c.Body), "WbsCode")));
            R("wbs1/RemoveWbsLinkSetting", Do(c => Db.Remove("wbsLinkSettings", s => (long)s["ProjectId"] == c.Pid && Db.S(s["WbsCode"]) == Db.S(c.V("WbsCode")))));
            R("wbs1/GetMbTableAutoSetLinks", c => Filter(c, Db.All("autoSetLinks"), "mbNodeId"));
            R("wbs1/GetWbs1", c => new { IsWbs1 = (bool?)c.Project["Wbs1Enabled"] == true });
            R("wbs1/GetWbsProjectsUserNode", c => c.P("wbsUserNodes").FirstOrDefault(n => (long)n["UserId"] == Uid(c))
                ?? new JObject { ["Id"] = 0, ["ProjectId"] = c.Pid, ["UserId"] = Uid(c), ["NodeIds"] = "", ["IsOpenInfo"] = "0" });
            R("Wbs1/GetIsSupervisionProject", c => (bool?)c.Project["IsSupervisionProject"] == true);
            R("Wbs1/GetWbsInspectionNodes", c => c.P("wbsInspectionNodes").Where(n => (Db.S(n["wbsCode"]) ?? "").StartsWith(Db.S(c.V("rootWbsCode")) ?? "")).ToList());
            R("Wbs1/SaveWbsInspectionNodes", Do(c =>
            {
                foreach (JObject n in c.V("Nodes") as JArray ?? new JArray())
                {
                    Upsert(c, "wbsInspectionNodes", c.Fields(n), "wbsCode");
                }
            }));
        }

        // ======== handlers with their own behaviour

        static long Uid(Ctx c) => (long)c.User["Id"];

        static JObject Stamp(Ctx c, JObject o)
        {
            o["UserId"] = Uid(c);
            o["CreatedTime"] = DateTime.Now;
            return o;
        }

        static object Status(int code, string message) => new { Code = code, Message = message };

        static JObject StoredFile(long id) => Db.All("files").FirstOrDefault(f => (long)f["Id"] == id) ?? throw new ApiError(404, "文件不存在: " + id);

        static JObject MbNode(long id) => Db.All("mbNodes").FirstOrDefault(n => (long)n["Id"] == id);

        static List<long> Ids(JToken t) => (t as JArray)?.Select(x => (long)x).ToList() ?? new List<long>();

        /// <summary>Opens a session for the caller in the project and answers the OpenProjectModel.</summary>
        static object OpenData(Ctx c)
        {
            var session = c.Add("sessions", new JObject { ["Token"] = Guid.NewGuid().ToString("N"), ["UserId"] = Uid(c), ["CreatedTime"] = DateTime.Now });
            c.Add("loginLogs", Stamp(c, new JObject()));
            var p = c.Project;
            var units = c.P("unitProjects").Select(u => new JObject
            {
                ["Id"] = u["Id"], ["Name"] = u["Name"], ["AllowEdit"] = c.Member["AllowEdit"], ["AllowDesign"] = c.Member["AllowDesign"],
            }).ToList();
            return new JObject
            {
                ["SoftName"] = p["SoftName"],
                ["Token"] = session["Token"],
                ["LoginUserInfo"] = new JObject { ["UserId"] = Uid(c), ["Name"] = c.User["Name"], ["Avatar"] = null },
                ["RememberAccount"] = false,
                ["ProjectId"] = c.Pid,
                ["ProjectName"] = p["Name"],
                ["Province"] = p["Province"],
                ["Professions"] = p["Professions"],
                ["TrialTimes"] = p["TrialTimes"],
                ["IsManager"] = c.Member["IsManager"],
                ["UnitProjects"] = new JArray(units),
                ["DefaultUnitProject"] = units.FirstOrDefault(),
                // Always a trial station: printing and PDF export stay blocked by the program's own check.
                ["StationState"] = new JObject
                {
                    ["AllowExportExcel"] = false,
                    ["IsLocalPackage"] = false,
                    ["IsTrialPackage"] = true,
                    ["IsEnterprisePackage"] = false,
                    ["ExpiredDateTime"] = p["TrialEnd"],
                },
                ["CellRegistrationCode"] = null,
                ["ClientBuyUrl"] = "~/page/buy",
                ["IsTemplate"] = false,
                ["CellAiAskEnabled"] = false,
                ["CellAiAskMenuTextFormat"] = null,
                ["WbsEnabled"] = p["WbsEnabled"],
                ["Wbs1Enabled"] = p["Wbs1Enabled"],
                ["SignV1Enabled"] = p["SignV1Enabled"],
                ["InfoSubmitEnabled"] = p["InfoSubmitEnabled"],
                ["ClientProjectApiUrlBase"] = "~/api/project",
                ["ClientProjectPageUrlBase"] = "~/page",
                ["ClientPageUrlBase"] = "~/page",
                ["HeartbeatInterval"] = 60,
                ["SwitchUrl"] = "~/page/switchProject",
                ["CellSettingEnabled"] = true,
                ["StructedExportEnabled"] = p["StructedExportEnabled"],
                ["Tool"] = p["Tool"],
                ["RightTabs"] = p["RightTabs"],
                ["LeftSideSize"] = null,
                ["RightSideSize"] = null,
                ["Debug"] = false,
                ["UserAppSettings"] = c.P("userAppSettings").FirstOrDefault(s => (long)s["UserId"] == Uid(c))?["Settings"] ?? new JObject(),
            };
        }

        /// <summary>Heartbeat: notes the session's last report and hands over the commands queued for the user, UpdateDb first when the client's base data is older.</summary>
        static object Report(Ctx c)
        {
            if (c.Session != null)
            {
                c.Session["LastReport"] = DateTime.Now;
                c.Session["RequestIndex"] = c.V("RequestIndex");
            }
            var queued = c.P("clientCommands").Where(q => (long)q["UserId"] == Uid(c)).ToList();
            queued.ForEach(q => q.Remove());
            var commands = queued.Select(q => new { CommandCode = q["CommandCode"], CommandParameter = q["CommandParameter"] }).ToList();
            // A client whose base data is older than the server's gets UpdateDb first.
            var db = Db.All("dbData").FirstOrDefault();
            if (db != null && (c.LN("DbDataVersion") ?? 0) < (long)db["DbDataVersion"])
            {
                var parameter = new { DbDataVersion = db["DbDataVersion"], DbDataUrl = Db.S(db["DbDataUrl"]).Replace("~/", Server.BaseUrl) };
                commands.Insert(0, new { CommandCode = (JToken)"UpdateDb", CommandParameter = (JToken)JsonConvert.SerializeObject(parameter) });
            }
            return commands;
        }

        /// <summary>
        /// The edit lock of an info. type 0 takes it with a new version, 2 takes it again at the
        /// same version (same user), 1 releases it (only by its holder).
        /// </summary>
        static object EditLock(Ctx c, int type)
        {
            var infoId = c.L("InfoId");
            var info = c.Need("infos", infoId);
            var v = c.P("infoVersions").FirstOrDefault(x => (long)x["InfoId"] == infoId)
                ?? c.Add("infoVersions", new JObject { ["InfoId"] = infoId, ["Version"] = 0, ["IsEdit"] = false });
            var mine = (long?)v["UserId"] == Uid(c);
            if (type == 1)
            {
                if (mine)
                {
                    v["IsEdit"] = false;
                }
                return v;
            }
            if ((bool)v["IsEdit"] && !mine)
            {
                throw new ApiError(409, v["NickName"] + "正在编辑");
            }
            if (type != 2)
            {
                v["Version"] = (int)v["Version"] + 1;
                c.Add("infoVersionHistories", Stamp(c, new JObject
                {
                    ["InfoId"] = infoId, ["CellFileId"] = info["TableCellFileId"], ["Version"] = v["Version"], ["NickName"] = c.User["Name"],
                }));
            }
            v["CellFileId"] = c.V("CellFileId");
            v["IsEdit"] = true;
            v["UserId"] = Uid(c);
            v["NickName"] = c.User["Name"];
            v["UpdatedTime"] = DateTime.Now;
            return v;
        }

        /// <summary>Stores a new info (table) with its cell file paths turned into file ids.</summary>
        static JObject NewInfo(Ctx c, JObject src, long unitProjectId, JObject part = null)
        {
            JToken F(string n) => src.GetValue(n, StringComparison.OrdinalIgnoreCase);
            var table = c.FileId(F("TableCellFilePath"));
            if (table.Type == JTokenType.Null)
            {
                throw new ApiError(400, "缺少表格文件 TableCellFilePath");
            }
            return c.Add("infos", new JObject
            {
                ["UnitProjectId"] = unitProjectId,
                ["OfficialMb"] = F("OfficialMb") ?? true,
                ["MbNodeId"] = F("MbNodeId") ?? F("MbId"),
                ["FolderId"] = F("FolderId"),
                ["Title"] = F("Title"),
                ["SortNo"] = Db.L(F("SortNo")) ?? c.P("infos").Count(i => (long)i["UnitProjectId"] == unitProjectId),
                ["SerialNumber"] = F("SerialNumber") ?? 0,
                ["TableCellFileId"] = table,
                ["BaoYanCellFileId"] = c.FileId(F("BaoYanCellFilePath")),
                ["YuanShiCellFileId"] = c.FileId(F("YuanShiCellFilePath")),
                ["HiddenEngineeringCellFileId"] = null,
                ["Printed"] = false,
                ["State"] = 0,
                ["HasAttachment"] = false,
                ["BaoYanDate"] = F("BaoYanDate") ?? F("BaYanDate"),
                ["PartId"] = part?["Id"] ?? F("PartId"),
                ["WbsNodeId"] = F("WbsNodeId"),
            });
        }

        /// <summary>Removes infos with their package items and WBS nodes.</summary>
        static void DeleteInfos(Ctx c, List<long> ids)
        {
            foreach (var t in new[] { "infos", "packageItems", "wbsNodes" })
            {
                var field = t == "infos" ? "Id" : "InfoId";
                Db.Remove(t, i => (long)i["ProjectId"] == c.Pid && i[field]?.Type == JTokenType.Integer && ids.Contains((long)i[field]));
            }
        }

        static long AddItem(Ctx c, long packageId, long infoId, long? sortNo)
        {
            c.Need("infoPackages", packageId);
            c.Need("infos", infoId);
            return (long)c.Add("packageItems", new JObject
            {
                ["PackageId"] = packageId,
                ["InfoId"] = infoId,
                ["SortNo"] = sortNo ?? c.P("packageItems").Count(i => (long)i["PackageId"] == packageId),
            })["Id"];
        }

        static string CellField(JToken type)
        {
            var names = new[] { "Table", "BaoYan", "YuanShi", "HiddenEngineering" };
            var s = Db.S(type) ?? "";
            var name = int.TryParse(s, out var n) && n >= 1 && n <= names.Length ? names[n - 1] : names.FirstOrDefault(x => x.Equals(s, StringComparison.OrdinalIgnoreCase));
            return (name ?? throw new ApiError(400, "无效的 CellFileType: " + s)) + "CellFileId";
        }

        static JObject DefaultSet(Ctx c) => c.P("tablePackageSets").OrderBy(s => (int?)s["SortNo"] ?? 0).FirstOrDefault() ?? NewSet(c, "默认工序", 0);

        /// <summary>
        /// A package set with its root package: the program takes a set's id as the id of the package that stands
        /// for the set (no ParentId), so both get one id, the next free one of either list.
        /// </summary>
        public static JObject NewSet(Ctx c, JToken name, JToken sortNo)
        {
            var id = Math.Max(Db.NextId("tablePackageSets"), Db.NextId("tablePackages"));
            c.Add("tablePackages", new JObject
            {
                ["Id"] = id, ["SetId"] = id, ["ParentId"] = null, ["Name"] = name, ["Descript"] = "", ["SortNo"] = 0, ["IsHidden"] = false, ["Items"] = new JArray(),
            });
            return c.Add("tablePackageSets", new JObject { ["Id"] = id, ["Name"] = name, ["SortNo"] = sortNo, ["DataVersion"] = 0L });
        }

        /// <summary>Adds a package under parentId, or under the root package of setId (else of the first set).</summary>
        static JObject AddPackage(Ctx c, JObject src, long? parentId, long? setId)
        {
            JToken F(string n) => src.GetValue(n, StringComparison.OrdinalIgnoreCase);
            var parent = c.Need("tablePackages", parentId > 0 ? parentId : setId ?? (long)DefaultSet(c)["Id"]);
            var set = (long)parent["SetId"];
            return c.Add("tablePackages", new JObject
            {
                ["SetId"] = set,
                ["ParentId"] = parent["Id"],
                ["Name"] = F("Name"),
                ["TbTablePackageId"] = F("TbTablePackageId"),
                ["Descript"] = F("Descript"),
                ["SortNo"] = Db.L(F("SortNo")) ?? c.P("tablePackages").Count(p => (long?)p["ParentId"] == (long)parent["Id"]),
                ["IsHidden"] = false,
                ["Items"] = F("Items") ?? new JArray(),
                ["PlanDate"] = null,
            });
        }

        static void BatchAdd(Ctx c, JObject src, long? parentId, long setId)
        {
            var p = AddPackage(c, src, parentId, setId);
            foreach (JObject child in src.GetValue("ChildPackages", StringComparison.OrdinalIgnoreCase) as JArray ?? new JArray())
            {
                BatchAdd(c, child, (long)p["Id"], setId);
            }
        }

        /// <summary>
        /// Writes each package set's data file (TablePackageSetDataModel) again when its packages
        /// changed, with DataVersion raised by one and PackageDataFileUrl pointing at the new file.
        /// </summary>
        public static void RegenSets(Ctx c)
        {
            foreach (var set in c.P("tablePackageSets"))
            {
                var packages = c.P("tablePackages").Where(p => (long)p["SetId"] == (long)set["Id"]).Select(Strip).ToList();
                Regen(set, "DataVersion", "PackageDataFileUrl", $"gen/sets/{c.Pid}-{set["Id"]}", v => new { DataVersion = v, Packages = packages });
            }
        }

        public static void RegenAll()
        {
            RegenMbs();
            foreach (var db in Db.All("dbData"))
            {
                Regen(db, "DbDataVersion", "DbDataUrl", "gen/db", v => new { Links = db["Links"], BaoYanTables = db["BaoYanTables"], YuanShiTables = db["YuanShiTables"], SystemTables = db["SystemTables"] });
            }
            foreach (var p in Db.All("projects"))
            {
                RegenSets(new Ctx { Pid = (long)p["Id"] });
            }
        }

        /// <summary>Writes each template catalogue's data file ({Nodes:[MbNodeModel]}) again when its nodes changed.</summary>
        public static void RegenMbs()
        {
            foreach (var mb in Db.All("mbs"))
            {
                var nodes = Db.All("mbNodes").Where(n => (long)n["MbId"] == (long)mb["MbId"]).ToList();
                Regen(mb, "MbVersion", "MbDataUrl", $"gen/mbs/{mb["MbId"]}", v => new { Nodes = nodes });
            }
        }

        static void Regen(JObject owner, string versionField, string urlField, string name, Func<long, object> content)
        {
            var hashBytes = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(content(0))));
            var hash = Convert.ToBase64String(hashBytes);
            var version = (long?)owner[versionField] ?? 0;
            var rel = $"{name}-{version}.json";
            if (Db.S(owner["DataHash"]) == hash && File.Exists(Server.FilePath(rel)))
            {
                return;
            }
            // A version names one content: the program keeps a downloaded catalogue under its id and version, also
            // one from another data folder, so the new version is at least a number taken from the content's hash.
            version = Math.Max(version + 1, BitConverter.ToInt32(hashBytes, 0) & 0xFFFFFF);
            owner[versionField] = version;
            rel = $"{name}-{version}.json";
            WriteFile(rel, content(version));
            owner[urlField] = "~/files/" + rel;
            owner["DataHash"] = hash;
        }

        static JObject Strip(JObject o)
        {
            var x = (JObject)o.DeepClone();
            x.Remove("ProjectId");
            return x;
        }

        static void WriteFile(string rel, object content)
        {
            var full = Server.FilePath(rel);
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            File.WriteAllText(full, JsonConvert.SerializeObject(content), new UTF8Encoding(false));
        }

        static string WriteGen(Ctx c, string name, object content)
        {
            var rel = $"gen/{c.Pid}/{name}";
            WriteFile(rel, content);
            return "~/files/" + rel;
        }

        /// <summary>The WBS 1.0 tree (WbsNodeModel JSON names) nested by parent code.</summary>
        static JArray Tree(Ctx c, string parent) => new JArray(c.P("wbs1Nodes").Where(n => Db.S(n["pcode"]) == parent).Select(n =>
        {
            var x = Strip(n);
            x["children"] = Tree(c, Db.S(n["code"]));
            return x;
        }));

        static JObject WithInfos(Ctx c, JObject o, string field)
        {
            var x = Strip(o);
            x["Infos"] = new JArray(c.P("infos").Where(i => (long?)i[field] == (long)o["Id"]));
            return x;
        }

        static JObject WbsNode(Ctx c, long? parentId, JToken name, long? infoId, bool folder) => c.Add("wbsNodes", new JObject
        {
            ["UnitProjectId"] = c.L("UnitProjectId"),
            ["ParentId"] = parentId,
            ["Name"] = name,
            ["InfoId"] = infoId,
            ["IsFolder"] = folder,
            ["SortNo"] = c.P("wbsNodes").Count(n => (long?)n["ParentId"] == parentId && (long)n["UnitProjectId"] == c.L("UnitProjectId")),
        });

        static long WbsVersion(Ctx c, int step)
        {
            var unit = c.Need("unitProjects", c.L("unitProjectId"));
            unit["WbsVersion"] = ((long?)unit["WbsVersion"] ?? 1) + step;
            return (long)unit["WbsVersion"];
        }

        static object Bumped(Ctx c, object result)
        {
            WbsVersion(c, 1);
            return result;
        }

        // ======== generic route builders for the plain entity lists

        static void R(string routes, Func<Ctx, object> handler)
        {
            foreach (var r in routes.Split(' '))
            {
                Table[r] = handler;
            }
        }

        static Func<Ctx, object> Do(Action<Ctx> action) => c =>
        {
            action(c);
            return null;
        };

        /// <summary>Keeps the items whose field equals each named request value; "q=Field" maps a parameter to another field.</summary>
        static List<JObject> Filter(Ctx c, IEnumerable<JObject> items, params string[] filters) => items.Where(i => filters.All(f =>
        {
            var q = f.Split('=')[0];
            var field = f.Contains("=") ? f.Split('=')[1] : char.ToUpperInvariant(q[0]) + q.Substring(1);
            return c.V(q) == null || string.Equals(Db.S(i[field]), Db.S(c.V(q)), StringComparison.OrdinalIgnoreCase);
        })).ToList();

        static Func<Ctx, object> List(string table, params string[] filters) => c => Filter(c, c.P(table), filters);

        static Func<Ctx, object> GetById(string table, string q = "id") => c => c.Get(table, c.LN(q));

        static JObject Rename(JObject o, string renames)
        {
            foreach (var r in (renames ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var ab = r.Split('>');
                var v = o[ab[0]];
                o.Remove(ab[0]);
                o[ab[1]] = v;
            }
            return o;
        }

        static Func<Ctx, object> Add(string table, Func<JObject, object> result, string renames = null) => c =>
        {
            var o = Rename(c.Fields(c.Body), renames);
            o.Remove("Id");
            return result(c.Add(table, o));
        };

        static Func<Ctx, object> Upd(string table, string idField = "Id", string renames = null, Func<JObject, object> result = null) => c =>
        {
            var item = c.Need(table, c.L(idField));
            var o = Rename(c.Fields(c.Body), renames);
            foreach (var p in o.Properties().Where(p => !p.Name.Equals(idField, StringComparison.OrdinalIgnoreCase)))
            {
                item[p.Name] = p.Value;
            }
            return result?.Invoke(item);
        };

        /// <summary>Deletes an item and, with a parent field, its descendants; returns what was removed.</summary>
        static List<JObject> Delete(Ctx c, string table, long id, string parentField)
        {
            var item = c.Need(table, id);
            var gone = new List<JObject> { item };
            if (parentField != null)
            {
                foreach (var child in c.P(table).Where(i => (long?)i[parentField] == id))
                {
                    gone.AddRange(Delete(c, table, (long)child["Id"], parentField));
                }
            }
            item.Remove();
            return gone;
        }

        static Func<Ctx, object> Del(string table, string q = "id", string parentField = null) => Do(c => Delete(c, table, c.L(q), parentField));

        /// <summary>Applies a map {id: value} (a JSON object keyed by id) to one field of the items.</summary>
        static Func<Ctx, object> Sort(string table, string mapField, string field = "SortNo") => Do(c =>
        {
            foreach (var p in (c.V(mapField) as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
            {
                c.Need(table, long.Parse(p.Name))[field] = p.Value;
            }
        });

        /// <summary>Moves an item under body.ToParentId (null or 0 = top level) at body.SortNo.</summary>
        static Func<Ctx, object> Move(string table, string idField, string parentField) => Do(c =>
        {
            var item = c.Need(table, c.L(idField));
            var to = c.LN("ToParentId");
            if (to > 0)
            {
                c.Need(table, to);
            }
            item[parentField] = to > 0 ? to : null;
            item["SortNo"] = c.V("SortNo");
        });

        /// <summary>Updates the project's item whose key fields match, or adds one.</summary>
        static JObject Upsert(Ctx c, string table, JObject fields, string keys)
        {
            var ks = keys.Split(',');
            var item = c.P(table).FirstOrDefault(i => ks.All(k => Db.S(i[k]) == Db.S(fields[k])));
            if (item == null)
            {
                return c.Add(table, fields);
            }
            foreach (var p in fields.Properties().ToList())
            {
                item[p.Name] = p.Value;
            }
            return item;
        }
    }
}
