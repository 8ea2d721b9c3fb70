/*
 * Hosts two web pages in one form, one for the BaoGaoDang sheet (bgd.html) and one for the
 * PingDingBiao table (pdb.html), each backed by a COM-visible script object that the page calls.
 * OpenBaoGaoDang and OpenPingDingBiao show one view, hide the other, give its script object the
 * current cell and context, and then navigate. The BaoGaoDang executer reads saved user data from
 * the cell and derives per-project point counts from capacities. It validates what the page
 * submits, has values generated and the sheet built through commands, and stores the user and
 * value data back into the cell. The PingDingBiao executer lets the user pick a table from the WBS
 * tree, reads the values saved in that table, and sends them to fill the current cell.
 */
using AxCELL50LibU;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using NortaNia;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Ioc;
using SyroRex.Logging;
using SyroRex.WebViews;
using SyroRex.WinForm.Dialogs;
using BraroRia.Commands.GongLus;
using BraroRia.GongLus;
using BraroRia.GongLus.UserDatas;
using BraroRia.Models;
using BraroRia.Utils;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mbs;
using GarroRa.Models;
using NYCCPApp.Properties;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GongLuUtils = BraroRia.GongLus.GongLuUtils;
using InfoCellFileType = GarroRa.Models.InfoCellFileType;
using CommonUtils = BraroRia.Utils.CommonUtils;

namespace GarroRa.Forms
{
    /// <summary>
    /// Each public method takes the shared container, and the constructor resolves everything from
    /// it, so both web views and their script objects exist for the whole life of the form.
    /// </summary>
    public class ParameterDesignForm : Form
    {
        /// <summary>
        /// Script object exposed to the bgd.html page. Its Cell, Info and FillInfoAction are
        /// replaced on every OpenBaoGaoDang call.
        /// </summary>
        private BaoGaoDangWebBrowserScriptExecuter _baoGaoDangWebBrowserScriptExecuter;
        /// <summary>
        /// Script object exposed to the pdb.html page. It is reconfigured by OpenPingDingBiao.
        /// </summary>
        private PingDingBiaoWebBrowserScriptExecuter _pingDingBiaoWebBrowserScriptExecuter;
        private IWebView _baoGaoDangWebBrowser;
        private IWebView _pingDingBiaoWebBrowser;

        /// <summary>
        /// Dependency container supplied by the caller. It is used only in the constructor to
        /// resolve the web view factory, command sender, event publisher and log factory.
        /// </summary>
        private IContainer _container;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds two independent web views so each page keeps its own script host and navigation
        /// state. Switching between the two pages only toggles visibility and does not recreate
        /// them.
        /// </summary>
        public ParameterDesignForm(IContainer container)
        {
            _container = container;

            InitializeComponent();


            // Each service must be registered in the container, because every later step here
            // dereferences these results without a null check.
            IWebViewFactory webViewFactory = _container.GetObject<IWebViewFactory>();
            ICommandSender commandSender = _container.GetObject<ICommandSender>();
            IEventPublisher eventPublisher = _container.GetObject<IEventPublisher>();
            ILogFactory logFactory = _container.GetObject<ILogFactory>();

            _baoGaoDangWebBrowser = webViewFactory.CreateWebView();
            _pingDingBiaoWebBrowser = webViewFactory.CreateWebView();

            // The form itself is passed to the script object along with the services, so the base
            // class gets the owning window.
            _baoGaoDangWebBrowserScriptExecuter = new BaoGaoDangWebBrowserScriptExecuter(_baoGaoDangWebBrowser, commandSender, eventPublisher, logFactory, this);
            _pingDingBiaoWebBrowserScriptExecuter = new PingDingBiaoWebBrowserScriptExecuter(_pingDingBiaoWebBrowser, commandSender, eventPublisher, logFactory, this);

            _baoGaoDangWebBrowser.Control.Dock = System.Windows.Forms.DockStyle.Fill;
            // Registering the executer as host object is what lets page script call public methods
            // such as LoadUserData and ComputeCapacity.
            _baoGaoDangWebBrowser.SetHostObject(_baoGaoDangWebBrowserScriptExecuter);

            _pingDingBiaoWebBrowser.Control.Dock = System.Windows.Forms.DockStyle.Fill;
            _pingDingBiaoWebBrowser.SetHostObject(_pingDingBiaoWebBrowserScriptExecuter);


            // Both views are docked to fill the same client area. Which one the user sees depends
            // only on the Visible flags set by the Open methods.
            Controls.Add(_baoGaoDangWebBrowser.Control);
            Controls.Add(_pingDingBiaoWebBrowser.Control);
        }



        /// <summary>
        /// Shows the BaoGaoDang page for a cell. The executer's properties are assigned before
        /// Navigate, so any call the loaded page makes into the executer reads the cell and info
        /// passed here, not the ones from a previous open.
        /// </summary>
        public void OpenBaoGaoDang(AxCell cell, InfoModel info, System.Action<AxCell> fillInfoAction)
        {
            _pingDingBiaoWebBrowser.Control.Visible = false;
            _baoGaoDangWebBrowser.Control.Visible = true;

            _baoGaoDangWebBrowserScriptExecuter.FillInfoAction = fillInfoAction;
            _baoGaoDangWebBrowserScriptExecuter.Cell = cell;
            _baoGaoDangWebBrowserScriptExecuter.Info = info;

            // The page is loaded from the Html folder next to the running executable, not from a
            // network address.
            _baoGaoDangWebBrowser.Navigate(Path.Combine(Application.StartupPath, "Html\\GongLu\\bgd.html"));
        }

        /// <summary>
        /// Shows the PingDingBiao page for a cell. The WBS node and unit project id are kept on the
        /// executer, which later uses them to list sibling tables and load the WBS tree.
        /// </summary>
        public void OpenPingDingBiao(AxCell cell, GarroRa.Models.Wbs.WbsModel wbsNode, long unitProjectId, System.Action<AxCell> fillInfoAction)
        {
            _baoGaoDangWebBrowser.Control.Visible = false;
            _pingDingBiaoWebBrowser.Control.Visible = true;

            _baoGaoDangWebBrowserScriptExecuter.FillInfoAction = fillInfoAction;
            _pingDingBiaoWebBrowserScriptExecuter.Cell = cell;
            _pingDingBiaoWebBrowserScriptExecuter.WbsNode = wbsNode;
            _pingDingBiaoWebBrowserScriptExecuter.UnitProjectId = unitProjectId;

            _pingDingBiaoWebBrowser.Navigate(Path.Combine(Application.StartupPath, "Html\\GongLu\\pdb.html"));
        }

        /// <summary>
        /// Only the designer components container is disposed explicitly. The web view controls are
        /// children in Controls and are disposed with the form by the base Control.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup that only sizes and names the form. All child controls are added
        /// later in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1067, 562);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "ParameterDesignForm";
            this.Text = "GongLuForm";
            this.ResumeLayout(false);
        }



        /// <summary>
        /// COM visibility is needed so the object can be handed to the browser as a script host
        /// object. Every public method returns a JSON string that the page parses.
        /// </summary>
        [ComVisible(true)]
        public class BaoGaoDangWebBrowserScriptExecuter : CommonWebBrowserScriptObject
        {
            /// <summary>
            /// Reply envelope for every call from the page. With the camelCase settings and
            /// Newtonsoft's default of writing nulls, a success with no data serializes as
            /// {"code":0,"message":null,"data":null}.
            /// </summary>
            private class ResultModel
            {
                public int Code { get; set; }

                public string Message { get; set; }

                public object Data { get; set; }
            }
            /// <summary>
            /// One capacity as exchanged with the page. A null Amount means the user left it blank.
            /// </summary>
            private class CapacityModel
            {
                public string Name { get; set; }

                public double? Amount { get; set; }
            }
            /// <summary>
            /// Project row sent to and received from the page. It combines read-only fields from
            /// the BaoGaoDang setting (Name, No, ValueDescription, UserRandom) with the user's
            /// entries (amount, design values, suffix, random setting).
            /// </summary>
            private class ProjectModel
            {
                public string Number { get; set; }

                public string Name { get; set; }

                public string No { get; set; }

                public string ValueDescription { get; set; }

                public int Amount { get; set; }

                public bool UserRandom { get; set; }

                public bool NameSuffixEnable { get; set; }

                public string NameSuffix { get; set; }

                public bool IsAverage { get; set; }

                public double? DesignValue { get; set; }

                public double? AverageValue { get; set; }

                public List<double?> DesignValues { get; set; }

                public RandomSetting RandomSetting { get; set; }

                public string UserRandomText { get; set; }
            }
            /// <summary>
            /// Whole page state: the capacity inputs plus the project rows derived from them.
            /// </summary>
            private class BgdDataModel
            {
                public List<CapacityModel> Capacities { get; set; }

                public List<ProjectModel> Projects { get; set; }
            }

            private ILog _log;
            private ICommandSender _commandSender;
            private IEventPublisher _eventPublisher;

            /// <summary>
            /// Last project data loaded, computed or submitted. ComputeCapacity reads it to carry
            /// the user's design value, suffix and random settings into freshly computed rows,
            /// matched by project Number.
            /// </summary>
            private BgdDataModel _cacheBgdData;
            public AxCell Cell { get; set; }
            public InfoModel Info { get; set; }
            public System.Action<AxCell> FillInfoAction { get; set; }

            /// <summary>
            /// Joins saved user data with the setting by project Number. A saved project with no
            /// matching setting project maps to null and is removed by the final XFindAll.
            /// RandomSetting comes from the user's data when the setting allows user random, and
            /// from the setting otherwise. Returns null when the cell has no user data. Capacities
            /// come only from the saved user data, not from the setting's capacity list.
            /// </summary>
            private BgdDataModel CreateBgdData(BaoGaoDangDataModel userData, BaoGaoDangModel setting)
            {
                if (userData == null) return null;

                return new BgdDataModel()
                {
                    Capacities = userData.Capacities.Mapping(m => new CapacityModel()
                    {
                        Name = m.Name,
                        Amount = m.Value,
                    }),
                    Projects =
                        userData.ProjectDatas.Mapping(m =>
                        {
                            BaoGaoDangProject item = setting.Projects.Find(m2 => m2.Number == m.Number);
                            if (item == null) return null;

                            return new ProjectModel()
                            {
                                Number = m.Number,
                                NameSuffix = m.NameSuffix,
                                NameSuffixEnable = item.NameSuffixPosition != null,
                                Amount = m.Amount,
                                DesignValue = m.DesignValue,
                                IsAverage = m.IsAverage,
                                AverageValue = m.AverageValue,

                                DesignValues = m.DesignValues,

                                Name = item.Name,
                                No = item.No,
                                UserRandom = item.UserRandom,
                                RandomSetting = item.UserRandom ? m.UserRandomSetting : item.RandomSetting,
                                UserRandomText = m.UserRandomText,
                                ValueDescription = item.ValueDescription
                            };
                        }).XFindAll(m => m != null),
                };
            }

            /// <summary>
            /// The camelCase resolver makes property names such as DesignValues appear as
            /// designValues in the JSON sent to the page. The same settings are used when reading
            /// the page's JSON back.
            /// </summary>
            private JsonSerializerSettings _jsonSettings = new JsonSerializerSettings()
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };
            /// <summary>
            /// Code 0 marks success. The page receives the payload in data.
            /// </summary>
            private string CreateSuccessResult(object data)
            {
                return JsonConvert.SerializeObject(new ResultModel()
                {
                    Code = 0,
                    Data = data,
                }, _jsonSettings);
            }
            private string CreateSuccessResult()
            {
                return JsonConvert.SerializeObject(new ResultModel()
                {
                    Code = 0,
                }, _jsonSettings);
            }

            /// <summary>
            /// Error replies carry a nonzero code, 1 unless given, and the text to show the user.
            /// </summary>
            private string CreateErrorResult(string message, int code = 1)
            {
                return JsonConvert.SerializeObject(new ResultModel()
                {
                    Code = code,
                    Message = message,
                }, _jsonSettings);
            }

            /// <summary>
            /// The base class receives the view, services and form, with null as its last argument.
            /// This class keeps its own copies of the sender and publisher for its commands.
            /// </summary>
            public BaoGaoDangWebBrowserScriptExecuter(IWebView webView, ICommandSender commandSender, IEventPublisher eventPublisher, ILogFactory logFactory, Form form) : base(webView, commandSender, eventPublisher, form, logFactory, null)
            {
                _commandSender = commandSender;
                _eventPublisher = eventPublisher;

                _log = logFactory.Create<BaoGaoDangWebBrowserScriptExecuter>();
            }

            /// <summary>
            /// Called by the page to restore the sheet's saved state. It also seeds _cacheBgdData.
            /// When the cell has no user data, it still returns success, with null data and an
            /// empty cache.
            /// </summary>
            public string LoadUserData()
            {
                BaoGaoDangDataModel userData = GongLuUtils.GetBaoGaoDangUserData(Cell);
                BaoGaoDangModel setting = GongLuUtils.GetBaoGaoDang(Cell, true);

                BgdDataModel returnData = CreateBgdData(userData, setting);

                _cacheBgdData = returnData;

                return CreateSuccessResult(returnData);
            }


            /// <summary>
            /// Lists every capacity named in the setting, in setting order, with the amount the
            /// user last saved for that name. For example, setting capacities A and B with saved
            /// data containing only A=3 give [{A,3},{B,null}]. The null-conditionals also allow a
            /// cell with no user data at all.
            /// </summary>
            public string GetCapacities()
            {
                BaoGaoDangDataModel userData = GongLuUtils.GetBaoGaoDangUserData(Cell);
                BaoGaoDangModel setting = GongLuUtils.GetBaoGaoDang(Cell, true);

                List<CapacityModel> returnCapacities = setting.Capacities.Mapping(m =>
                {
                    double? amount = userData?.Capacities?.Find(m2 => m2.Name == m.Name)?.Value;

                    return new CapacityModel()
                    {
                        Name = m.Name,
                        Amount = amount,
                    };
                });

                string returnString = CreateSuccessResult(returnCapacities);

                return returnString;
            }

            /// <summary>
            /// Turns the page's capacity amounts into point counts for each project in the setting.
            /// For each project it adds up the contributions of its per-capacity amount settings.
            /// It returns only projects whose total is positive, and it updates the cache only when
            /// at least one project results.
            /// </summary>
            public string ComputeCapacity(string capacitiesDataString)
            {
                BaoGaoDangModel setting = GongLuUtils.GetBaoGaoDang(Cell, true);

                List<CapacityModel> capacities = JsonConvert.DeserializeObject<List<CapacityModel>>(capacitiesDataString, _jsonSettings);

                // An empty list also fails here, because XAny finds nothing. Blank amounts are
                // allowed as long as at least one capacity has a value.
                if (!capacities.XAny(m => m.Amount.HasValue))
                {
                    return CreateErrorResult("数量不能全为空");
                }
                else if (capacities.XAny(m => m.Amount < 0))
                {
                    return CreateErrorResult("数量不能小于0");
                }

                List<ProjectModel> returnProjects = new List<ProjectModel>();

                foreach (BaoGaoDangProject item in setting.Projects)
                {
                    int amount = 0;

                    // A project with no capacity amount settings keeps amount 0 and is left out of
                    // the result further down.
                    if (item.CapacityAmountSettings?.Count > 0)
                    {
                        foreach (KeyValuePair<string, AmountSetting> entry in item.CapacityAmountSettings)
                        {
                            string capacityName = entry.Key;
                            AmountSetting amountSetting = entry.Value;

                            // Each entry contributes only when the named capacity was posted with
                            // a value. Entries for unknown or blank capacities add nothing, even
                            // for the fixed Amount type.
                            double? capacityAmount = capacities.XFind(m => m.Name == capacityName)?.Amount;

                            if (amountSetting != null && capacityAmount.HasValue)
                            {
                                switch (amountSetting.Type)
                                {
                                    // The fixed Amount type ignores how large the capacity is. It
                                    // only needs the capacity to have a value.
                                    case AmountSettingType.Amount:
                                        {
                                            amount += amountSetting.Amount.Value.FloorValue();
                                            break;
                                        }
                                    case AmountSettingType.Multiple:
                                        {
                                            // The count scales with the capacity. For example,
                                            // Multiple 0.5 with capacity 7 gives 3.5, which is
                                            // passed through FloorValue, and a MinAmount above
                                            // that result replaces it.
                                            int itemAmount = (amountSetting.Multiple.Value * capacityAmount.Value).FloorValue();
                                            if (amountSetting.MinAmount.HasValue && itemAmount < amountSetting.MinAmount)
                                            {
                                                itemAmount = amountSetting.MinAmount.Value.FloorValue();
                                            }

                                            amount += itemAmount;
                                            break;
                                        }
                                    case AmountSettingType.Tally:
                                        {
                                            // Tally and Between delegate the count to CommonUtils.
                                            // Between also takes the setting's Amount as a
                                            // parameter.
                                            amount += CommonUtils.GetTallyAmount(capacityAmount.Value);
                                            break;
                                        }
                                    case AmountSettingType.Between:
                                        {
                                            amount += CommonUtils.GetBetweenAmount(amountSetting.Amount.Value, capacityAmount.Value);
                                            break;
                                        }
                                    // Expression: each "{Name}" in the expression is replaced by that
                                    // capacity's amount, and the text is evaluated by
                                    // DataTable.Compute. Example: "{A}*2" with A = 2.3 gives 4.6,
                                    // rounded up to 5; with MinAmount 6 the result is 6.
                                    case AmountSettingType.Expression:
                                        {
                                            string exp = amountSetting.Expression;

                                            Dictionary<string, double?> dic = new Dictionary<string, double?>();
                                            // The substitution table holds every posted capacity,
                                            // not only the one named by this entry, so the
                                            // expression can refer to any capacity. Two capacities
                                            // with the same name make Dictionary.Add throw, and
                                            // ComputeCapacity has no catch of its own.
                                            foreach (CapacityModel capacity in capacities)
                                            {
                                                dic.Add(capacity.Name, capacity.Amount);
                                            }
                                            foreach (KeyValuePair<string, double?> entry2 in dic)
                                            {
                                                // Blank amounts and amounts below 1 are substituted
                                                // as 1. With A = 0.4, "{A}*2" becomes "1*2" and
                                                // yields 2.
                                                double value = entry2.Value ?? 0;
                                                if (value < 1)
                                                {
                                                    value = 1;
                                                }

                                                exp = exp.Replace("{" + entry2.Key + "}", value.ToString());
                                            }

                                            // DataTable.Compute evaluates the substituted text as
                                            // a data expression. A placeholder that names no
                                            // posted capacity stays in the text and makes the
                                            // evaluation throw.
                                            double itemAmount = Convert.ToDouble(new DataTable().Compute(exp, null));
                                            if (amountSetting.MinAmount.HasValue && itemAmount < amountSetting.MinAmount)
                                            {
                                                itemAmount = amountSetting.MinAmount.Value;
                                            }

                                            amount += Convert.ToInt32(Math.Ceiling(itemAmount));
                                            break;
                                        }
                                    default:
                                        // A type outside the handled cases aborts the whole
                                        // computation with an exception rather than being skipped.
                                        throw new ArgumentOutOfRangeException(nameof(AmountSetting.Type));
                                }
                            }
                        }
                    }

                    // Only projects that end up with at least one point are offered to the page.
                    if (amount > 0)
                    {
                        // User-entered fields survive a recompute only when a cached row has the
                        // same Number. Per-point DesignValues, IsAverage and AverageValue are not
                        // carried over and must be entered again.
                        ProjectModel cacheProject = _cacheBgdData?.Projects.Find(m => m.Number == item.Number);

                        returnProjects.Add(new ProjectModel()
                        {
                            Number = item.Number,
                            Name = item.Name,
                            No = item.No,
                            Amount = amount,
                            UserRandom = item.UserRandom,
                            ValueDescription = item.ValueDescription,

                            DesignValue = cacheProject?.DesignValue,
                            NameSuffix = cacheProject?.NameSuffix,
                            NameSuffixEnable = item.NameSuffixPosition != null,
                            RandomSetting = item.UserRandom ? cacheProject?.RandomSetting : item.RandomSetting,
                            UserRandomText = cacheProject?.UserRandomText,
                        });
                    }
                }

                // The posted capacities, including blank ones, become part of the cached state
                // together with the computed projects.
                if (returnProjects?.Count > 0)
                {
                    BgdDataModel returnBgdData = new BgdDataModel()
                    {
                        Capacities = capacities,
                        Projects = returnProjects,
                    };

                    _cacheBgdData = returnBgdData;

                    return CreateSuccessResult(returnBgdData);
                }
                else
                {
                    return CreateErrorResult("容量对应项为空");
                }
            }

            /// <summary>
            /// Handles the page's submit. It validates the rows, asks BuildProjectValueCommand for
            /// generated values, has HandleBaoGaoDangCommand build the sheet into Cell, and then
            /// saves user data and value data into the cell. Any exception along the way is
            /// returned to the page as an error reply instead of being thrown.
            /// </summary>
            public string BuildTable(string dataString)
            {
                AxCell mbCell = null;
                bool mbCellInited = false;
                // Loads the template cell lazily and at most once per BuildTable call. It is null
                // unless the info uses an official template whose node has cell data. The inited
                // flag is also set on a null result, so a failed lookup is not repeated.
                XFunc<AxCell> getMbCellFunc = () =>
                {
                    if (mbCellInited)
                    {
                        return mbCell;
                    }

                    if (Info.OfficialMb)
                    {
                        GetMbInfoByNodeIdCommand.MbInfoModel mbInfo = _commandSender.SendAndGetResult<GetMbInfoByNodeIdCommand.MbInfoModel, GetMbInfoByNodeIdCommand>(new GetMbInfoByNodeIdCommand()
                        {
                            MbNodeId = Info.MbNodeId
                        }, m => m.ReturnMbInfo);

                        if (mbInfo?.MbNode?.CellInfoId != null)
                        {
                            byte[] mbCellData = _commandSender.SendAndGetResult<byte[], GetMbCellDataCommand>(new GetMbCellDataCommand()
                            {
                                CellInfoId = mbInfo.MbNode.CellInfoId.Value
                            }, m => m.ReturnCellData);

                            if (mbCellData != null)
                            {
                                mbCell = CellUtils.GetCell(mbCellData);
                            }
                        }
                    }

                    mbCellInited = true;
                    return mbCell;
                };
                try
                {
                    BaoGaoDangModel bgdSetting = GongLuUtils.GetBaoGaoDang(Cell, true);

                    BgdDataModel inputBgdData = JsonConvert.DeserializeObject<BgdDataModel>(dataString, _jsonSettings);
                    // The cache is replaced before validation, so rejected input still becomes the
                    // state that a later ComputeCapacity merges from.
                    _cacheBgdData = inputBgdData;

                    // The checks run in row order and stop at the first failure, so the page shows
                    // one message naming one project.
                    foreach (ProjectModel item in inputBgdData.Projects)
                    {
                        if (item.Amount < 0)
                        {
                            return CreateErrorResult($"“{item.Name}”的检测点数不能小于0");
                        }
                        // Per-point design values, when present, override DesignValue. They must
                        // all be present and above 0, and there must be one per point. For
                        // example, Amount 3 with two values is rejected.
                        if (item.DesignValues?.Count > 0)
                        {
                            if (item.DesignValues.XAny(m => m == null))
                            {
                                return CreateErrorResult($"“{item.Name}”的设计值不能为空");
                            }
                            if (item.DesignValues.XAny(m => m <= 0))
                            {
                                return CreateErrorResult($"“{item.Name}”的设计值不能小于等于0");
                            }
                            if (item.DesignValues.Count != item.Amount)
                            {
                                return CreateErrorResult($"“{item.Name}”的设计值个数和应测点数不一致");
                            }
                        }
                        else
                        {
                            // Without per-point values, the single DesignValue is required and is
                            // used for every point.
                            if (item.DesignValue == null)
                            {
                                return CreateErrorResult($"“{item.Name}”的设计值不能为空");
                            }
                        }
                        // Value generation needs a random setting for every project.
                        if (item.RandomSetting == null)
                        {
                            return CreateErrorResult($"“{item.Name}”的偏差设置不能为空");
                        }
                    }

                    // 构建用户数据
                    BaoGaoDangDataModel userData = new BaoGaoDangDataModel()
                    {
                        Capacities = inputBgdData.Capacities.FindAll(m => m.Amount.HasValue).Mapping(m => new BaoGaoDangDataModel.CapacityDataModel()
                        {
                            Name = m.Name,
                            Value = m.Amount.Value
                        }),
                        ProjectDatas = inputBgdData.Projects.Mapping(m => new BaoGaoDangDataModel.ProjectDataModel()
                        {
                            Number = m.Number,
                            Amount = m.Amount,
                            DesignValue = m.DesignValue,
                            IsAverage = m.IsAverage,
                            AverageValue = m.AverageValue,
                            NameSuffix = m.NameSuffix,
                            UserRandomSetting = m.RandomSetting,
                            UserRandomText = m.UserRandomText,

                            DesignValues = m.DesignValues,
                        })
                    };

                    // 构建随机设置
                    var projectRandomSettings = inputBgdData.Projects.MappingDictionary(m => m.Number, m => m.RandomSetting);

                    // 获取设置
                    var setting = _commandSender.SendAndGetResult<GetSettingsCommand.Setting, GetSettingsCommand>(new GetSettingsCommand(), m => m.ReturnSetting);

                    // 构建所有的检测值
                    BuildProjectValueCommand buildValueCommand = new BuildProjectValueCommand()
                    {
                        Config = new BuildProjectValueCommand.ConfigModel()
                        {
                            Less2RandomDecimalDigits = setting.RandomLess2DecimalDigits,
                            RandomDecimalDigits = setting.RandomDecimalDigits,
                            RandomPassPercentStart = setting.RandomPassPercentStart,
                            RandomPassPercentEnd = setting.RandomPassPercentEnd,
                            FillRandom = setting.AutoFillRandom
                        },
                        ProjectInfos = inputBgdData.Projects.MappingDictionary(m => m.Number, new XFunc<BuildProjectValueCommand.ProjectInfoModel, ProjectModel>(m =>
                        {
                            // A project with no entry in the random-setting map passes a null
                            // setting on to the command.
                            projectRandomSettings.TryGetValue(m.Number, out RandomSetting randomSetting);

                            // Expands design values to exactly one per point. Amount 3 with
                            // DesignValue 2.5 gives [2.5, 2.5, 2.5]. The .Value reads cannot hit
                            // null, because the validation above already rejected missing values.
                            List<double> designValues = new List<double>();
                            for (int i = 0; i < m.Amount; i++)
                            {
                                double designValue;
                                if (m.DesignValues?.Count > 0)
                                {
                                    designValue = m.DesignValues[i].Value;
                                }
                                else
                                {
                                    designValue = m.DesignValue.Value;
                                }

                                designValues.Add(designValue);
                            }

                            return new BuildProjectValueCommand.ProjectInfoModel()
                            {
                                Point = m.Amount,
                                RandomSetting = randomSetting,
                                DesignValues = designValues,
                            };
                        }))
                    };
                    // Generated values come back keyed by project Number, and the table building
                    // and the saved value data below both look them up by that key.
                    Dictionary<string, List<BuildProjectValueCommand.ValueModel>> projectValues = _commandSender.SendAndGetResult<Dictionary<string, List<BuildProjectValueCommand.ValueModel>>, BuildProjectValueCommand>(buildValueCommand, m => m.ReturnProjectValues);

                    // 执行处理表格的工作
                    _commandSender.Send(new HandleBaoGaoDangCommand()
                    {
                        Cell = Cell,
                        UserData = userData,
                        SubPageFillInfoAction = cell => FillInfoAction.Invoke(cell),
                        GetTableNameFunc = () =>
                        {
                            // The table name is looked up again on each call of this function,
                            // using the template node of the current info.
                            UniteMbNodeModel unityMbCell = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand()
                            {
                                MbNodeId = Info.MbNodeId,
                                OfficialMb = Info.OfficialMb
                            }, m => m.ReturnInfo);

                            return unityMbCell?.TableName;
                        },
                        GetTableNumberFunc = () =>
                        {
                            UniteMbNodeModel unityMbCell = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand()
                            {
                                MbNodeId = Info.MbNodeId,
                                OfficialMb = Info.OfficialMb
                            }, m => m.ReturnInfo);

                            return unityMbCell?.TableNumber;
                        },
                        SubPageCellTemplate = Resources.gonglu_baogaodang_sub_page,
                        ProjectDatas = inputBgdData.Projects.Mapping(m =>
                        {
                            // A project missing from the generated values passes a null list to
                            // Mapping for its value cells.
                            projectValues.TryGetValue(m.Number, out List<BuildProjectValueCommand.ValueModel> valueModels);

                            return new HandleBaoGaoDangCommand.ProjectDataModel()
                            {
                                Number = m.Number,
                                DesignValue = m.DesignValue,
                                ValueCells = valueModels.Mapping(m2 => new HandleBaoGaoDangCommand.ValueCellModel()
                                {
                                    Value = m2.Value,
                                    OverProof = m2.OverProof,
                                    DesignValue = m2.DesignValue,
                                })
                            };
                        }),
                        FailNumberIconType = (FailNumberIconType)setting.FailNumberIcon,
                        GetMbCellFunc = () => getMbCellFunc(),
                        AverageDecimalDigits = setting.AverageDecimalDigits,
                    });

                    // The user data is saved only after HandleBaoGaoDangCommand returns, so an
                    // exception while building the sheet leaves the previously saved data in the
                    // cell.
                    BaoGaoDangDataModel returnUserData = userData;
                    GongLuUtils.SaveBaoGaoDangUserData(Cell, returnUserData);

                    // One value record is built per generated project. The records keep the area
                    // type and random area from the setting, so the PingDingBiao side can read
                    // them back from this cell later.
                    BaoGaoDangValueDataModel returnUserValueData = new BaoGaoDangValueDataModel()
                    {
                        Projects = projectValues.Mapping(m =>
                        {
                            string number = m.Key;
                            // The setting project is looked up by the generated key and
                            // dereferenced without a check, so every generated Number must exist
                            // in the setting.
                            BaoGaoDangProject bgdProject = bgdSetting.Projects.Find(m2 => m2.Number == number);
                            projectRandomSettings.TryGetValue(number, out RandomSetting randomSetting);
                            projectValues.TryGetValue(number, out List<BuildProjectValueCommand.ValueModel> valuesModel);

                            return new BaoGaoDangValueDataModel.ProjectDataModel()
                            {
                                Number = number,
                                ValueAreaType = bgdProject.ValueAreaType,
                                RandomSetting = randomSetting,
                                RandomArea = bgdProject.RandomArea,
                                Values = valuesModel.Mapping(m2 => new BaoGaoDangValueDataModel.ValueModel()
                                {
                                    Value = m2.Value,
                                    OverProof = m2.OverProof,
                                    DesignValue = m2.DesignValue
                                }),
                            };
                        })
                    };
                    GongLuUtils.SaveBaoGaoDangUserValueData(Cell, returnUserValueData);

                    // Notification is sent only after both saves have completed.
                    _commandSender.Send(new ShowNotifyCommand());

                    return CreateSuccessResult();
                }
                catch (Exception ex)
                {
                    return CreateErrorResult(ex.Message);
                }
            }
        }

        /// <summary>
        /// Script object for pdb.html. It lets the user pick a BaoGaoDang table and copies that
        /// table's saved values into the current cell.
        /// </summary>
        [ComVisible(true)]
        public class PingDingBiaoWebBrowserScriptExecuter : CommonWebBrowserScriptObject
        {
            private class ResultModel
            {
                public int Code { get; set; }

                public string Message { get; set; }

                public object Data { get; set; }
            }

            /// <summary>
            /// Data read from a selected table's cell: saved values, saved user data and the
            /// BaoGaoDang setting.
            /// </summary>
            private class BaoGaoDangInfoModel
            {
                public BaoGaoDangValueDataModel ValueData { get; set; }

                public BaoGaoDangDataModel UserData { get; set; }

                public BaoGaoDangModel Setting { get; set; }
            }

            private ILog _log;
            private ICommandSender _commandSender;
            private IEventPublisher _eventPublisher;
            public AxCell Cell { get; set; }
            public GarroRa.Models.Wbs.WbsModel WbsNode { get; set; }
            public long UnitProjectId { get; set; }
            /// <summary>
            /// Assigned by the form's Open methods. This class does not read it in its own methods.
            /// </summary>
            public System.Action<AxCell> FillInfoAction { get; set; }

            private JsonSerializerSettings _jsonSettings = new JsonSerializerSettings()
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };
            private string CreateSuccessResult(object data)
            {
                return JsonConvert.SerializeObject(new ResultModel()
                {
                    Code = 0,
                    Data = data,
                }, _jsonSettings);
            }
            private string CreateSuccessResult()
            {
                return JsonConvert.SerializeObject(new ResultModel()
                {
                    Code = 0,
                }, _jsonSettings);
            }

            private string CreateErrorResult(string message, int code = 1)
            {
                return JsonConvert.SerializeObject(new ResultModel()
                {
                    Code = code,
                    Message = message,
                }, _jsonSettings);
            }

            public PingDingBiaoWebBrowserScriptExecuter(IWebView webView, ICommandSender commandSender, IEventPublisher eventPublisher, ILogFactory logFactory, Form form) : base(webView, commandSender, eventPublisher, form, logFactory, null)
            {
                _commandSender = commandSender;
                _eventPublisher = eventPublisher;

                _log = logFactory.Create<PingDingBiaoWebBrowserScriptExecuter>();
            }

            /// <summary>
            /// Opens the selected table's cell data and reads all three data sets, then releases
            /// the cell before returning. It throws BizException when the cell is not a BaoGaoDang
            /// sheet or has no saved value projects. That exception is the only outcome of a table
            /// that was never built.
            /// </summary>
            private BaoGaoDangInfoModel GetBaoGaoDangInfo(byte[] cellData)
            {
                AxCell cell = CellUtils.GetCell(cellData);

                if (!GongLuUtils.CheckIsBaoGaoDang(cell))
                {
                    CellUtils.Release(cell);
                    throw new BizException("未包含公路报告单数据");
                }


                BaoGaoDangValueDataModel valueData = GongLuUtils.GetBaoGaoDangUserValueData(cell);
                BaoGaoDangDataModel userData = GongLuUtils.GetBaoGaoDangUserData(cell);
                BaoGaoDangModel setting = GongLuUtils.GetBaoGaoDang(cell, true);

                CellUtils.Release(cell);

                if (!(valueData?.Projects?.Count > 0))
                {
                    throw new BizException("该表格没有数值数据");
                }


                return new BaoGaoDangInfoModel()
                {
                    UserData = userData,
                    ValueData = valueData,
                    Setting = setting,
                };
            }

            /// <summary>
            /// Selector handle stored by ShowBaoGaoDangSelector. SelectNodes uses it to close the
            /// selector after a successful fill.
            /// </summary>
            ShowWbsSelectorCommand.Interactor _interactor;
            /// <summary>
            /// Submit handler of the WBS selector. Only the first selected node is used. An empty
            /// selection or a folder shows a message and returns early, leaving the selector open
            /// so the user can choose again.
            /// </summary>
            private void SelectNodes(List<GarroRa.Models.Wbs.WbsModel> wbsNodes)
            {
                GarroRa.Models.Wbs.WbsModel wbsNode = wbsNodes?.FirstOrDefault();

                if (wbsNode == null)
                {
                    MessageBoxDialog.Show("请选择表格", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                    return;
                }
                if (wbsNode.IsFolder)
                {
                    MessageBoxDialog.Show("请选择表格", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                    return;
                }

                InfoModel info = _commandSender.SendAndGetResult<InfoModel, GetInfoCommand>(new GetInfoCommand()
                {
                    InfoId = wbsNode.InfoId.Value
                }, m => m.ReturnInfo);

                GetSettingsCommand.Setting setting = _commandSender.SendAndGetResult<GetSettingsCommand.Setting, GetSettingsCommand>(new GetSettingsCommand(), m => m.ReturnSetting);

                // The table's cell data is fetched for the info bound to the chosen node. The
                // node's InfoId is assumed present because folders were already rejected.
                byte[] cellData = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(new GetInfoCellDataCommand()
                {
                    InfoId = info.Id,
                    CellFileType = InfoCellFileType.Table
                }, m => m.ReturnCellData);

                // A table without BaoGaoDang data throws here. SelectNodes itself does not catch
                // it, so the selector is not closed.
                BaoGaoDangInfoModel infoModel = GetBaoGaoDangInfo(cellData);


                List<HandlePingDingBiaoCommand.ProjectValuesModel> projectValueModels = new List<HandlePingDingBiaoCommand.ProjectValuesModel>();
                // Projects are taken in setting order, and only those that have saved values are
                // included. Projects the user never filled are skipped silently.
                foreach (BaoGaoDangProject setItem in infoModel.Setting.Projects)
                {
                    string number = setItem.Number;

                    var projectValueData = infoModel.ValueData?.Projects?.Find(m => m.Number == number);
                    if (projectValueData != null)
                    {
                        var projectUserData = infoModel.UserData?.ProjectDatas?.Find(m => m.Number == number);

                        projectValueModels.Add(new HandlePingDingBiaoCommand.ProjectValuesModel()
                        {
                            Number = number,
                            DesignValue = projectUserData?.DesignValue,
                            NameSuffix = projectUserData?.NameSuffix,
                            RandomText = setItem.ValueDescription + projectUserData?.UserRandomText,
                            IsPercentyRandom = projectValueData.RandomSetting?.IsPercenty ?? false,

                            ValueCells = projectValueData.Values.Mapping(m => new HandlePingDingBiaoCommand.ValueCellModel()
                            {
                                Value = m.Value,
                                DesignValue = m.DesignValue,
                                OverProof = m.OverProof,
                            })
                        });
                    }
                }
                // The values fill the cell given to OpenPingDingBiao, not the selected table,
                // which was only read.
                _commandSender.Send(new HandlePingDingBiaoCommand()
                {
                    Cell = Cell,
                    FailNumberIconType = (FailNumberIconType)setting.FailNumberIcon,
                    ProjectValues = projectValueModels
                });

                _commandSender.Send(new ShowNotifyCommand());

                // Closing happens last, so any earlier failure keeps the selector on screen.
                _interactor.CloseAction();
            }

            /// <summary>
            /// Opens a single-select WBS tree for choosing the source table. It scans the siblings
            /// of the current node, which include the node itself, for the first non-folder whose
            /// template title contains "报告单", and pre-checks and scrolls to it. When no sibling
            /// matches, it scrolls to the current node with nothing checked. Errors during this
            /// setup are shown in a message box, since this method returns nothing to the page.
            /// </summary>
            public void ShowBaoGaoDangSelector()
            {
                try
                {
                    long? shengYuanCellWbsNodeId = null;

                    List<GarroRa.Models.Wbs.WbsModel> wbsNodes = _commandSender.SendAndGetResult<List<GarroRa.Models.Wbs.WbsModel>, GetOrLoadWbsCommand>(new GetOrLoadWbsCommand()
                    {
                        UnitProjectId = UnitProjectId
                    }, m => m.ReturnList);


                    // Siblings are nodes with the same ParentId. The loop sends two commands per
                    // sibling until it finds a match.
                    List<GarroRa.Models.Wbs.WbsModel> childrenNodes = wbsNodes.XFindAll(m => m.ParentId == WbsNode.ParentId);

                    foreach (GarroRa.Models.Wbs.WbsModel item in childrenNodes)
                    {
                        if (item.IsFolder)
                        {
                            continue;
                        }

                        InfoModel info = _commandSender.SendAndGetResult<InfoModel, GetInfoCommand>(new GetInfoCommand()
                        {
                            InfoId = item.InfoId.Value
                        }, m => m.ReturnInfo);

                        // Siblings whose info or template node cannot be resolved are skipped, not
                        // treated as errors.
                        if (info == null)
                        {
                            continue;
                        }

                        UniteMbNodeModel mbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand()
                        {
                            OfficialMb = info.OfficialMb,
                            MbNodeId = info.MbNodeId
                        }, m => m.ReturnInfo);

                        if (mbNode == null)
                        {
                            continue;
                        }


                        if (mbNode.Title.Contains("报告单"))
                        {
                            shengYuanCellWbsNodeId = item.Id;

                            break;
                        }
                    }

                    List<long> checkedWbsNodeIds = new List<long>();
                    long? ensureVisibleWbsNodeId;
                    if (shengYuanCellWbsNodeId != null)
                    {
                        checkedWbsNodeIds.Add(shengYuanCellWbsNodeId.Value);
                        ensureVisibleWbsNodeId = shengYuanCellWbsNodeId.Value;
                    }
                    else
                    {
                        ensureVisibleWbsNodeId = WbsNode.Id;
                    }

                    // SingleMode limits the choice to one node. The submit callback runs
                    // SelectNodes, which uses the interactor stored here to close the selector.
                    _interactor = _commandSender.SendAndGetResult<ShowWbsSelectorCommand.Interactor, ShowWbsSelectorCommand>(new ShowWbsSelectorCommand()
                    {
                        SingleMode = true,
                        FormTitle = "选择公路表格",
                        EnsureVisibleWbsNodeId = ensureVisibleWbsNodeId,
                        CheckedWbsNodeIds = checkedWbsNodeIds,
                        NodesSubmitAction = selectedNodes =>
                        {
                            SelectNodes(selectedNodes);
                        }
                    }, m => m.ReturnInteractor);
                }
                catch (Exception ex)
                {
                    MessageBoxDialog.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                }
            }
        }
    }
}
