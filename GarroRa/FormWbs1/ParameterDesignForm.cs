/*
 * Hosts three embedded web pages in one form, each with its own script host object, and shows
 * whichever page an Open method picks. The caller passes a cell, context values and a fill
 * callback; the Open method hides the other two views, copies these onto the matching executer and
 * navigates to a local HTML page under the startup folder. Script on the page then calls the
 * executer's public methods, which answer with JSON envelopes that carry a code, a message and
 * data. In the executer shown, LoadUserData caches saved data read from the cell, and
 * ComputeCapacity turns entered capacity amounts into per-project counts while reusing per-project
 * entries from that cache.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AxCELL50LibU;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Ioc;
using SyroRex.Logging;
using SyroRex.WebViews;
using BraroRia.GongLus;
using GongLuUtils = BraroRia.GongLus.GongLuUtils;
using BraroRia.GongLus.UserDatas;
using BraroRia.Utils;
using CommonUtils = BraroRia.Utils.CommonUtils;
using GarroRa.Commands2;
using GarroRa.Commands2.Identities;
using GarroRa.Events;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using GarroRa.Utils;
using TextBox = System.Windows.Forms.TextBox;
using IContainer = SyroRex.Ioc.IContainer;

namespace GarroRa.FormWbs1
{
    /// <summary>
    /// 自动填值用参数设计
    /// </summary>
    public partial class ParameterDesignForm : Form
    {
        /// <summary>
        /// One script object per web view; each is registered as that view's host object in the
        /// constructor, so page script reaches only its own executer.
        /// </summary>
        private BaoGaoDangWebBrowserScriptExecuter _baoGaoDangWebBrowserScriptExecuter;
        private PingDingBiaoWebBrowserScriptExecuter _pingDingBiaoWebBrowserScriptExecuter;
        private FenBuPingDingBiaoWebBrowserScriptExecuter _fenBuPingDingBiaoWebBrowserScriptExecuter;

        /// <summary>
        /// All three views stay in Controls for the form's lifetime, docked to fill the same area;
        /// only the Visible flags set by the Open methods decide which one is seen.
        /// </summary>
        private IWebView _baoGaoDangWebBrowser;
        private IWebView _pingDingBiaoWebBrowser;
        private IWebView _fbpingDingBiaoWebBrowser;

        /// <summary>
        /// Service container that supplies the web view factory, command sender, event publisher
        /// and log factory in the constructor.
        /// </summary>
        private IContainer _container;
        public string _tabletitle;

        /// <summary>
        /// Designer component container; Dispose releases it only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The services are resolved once and shared by all three executers, so commands and events
        /// from any page go through the same sender and publisher.
        /// </summary>
        public ParameterDesignForm(IContainer container)
        {
            _container = container;
            InitializeComponent();

            var webViewFactory = _container.GetObject<IWebViewFactory>();
            var commandSender = _container.GetObject<ICommandSender>();
            var eventPublisher = _container.GetObject<IEventPublisher>();
            var logFactory = _container.GetObject<ILogFactory>();

            // Each page gets its own view, so switching pages does not reload the others.
            _baoGaoDangWebBrowser = webViewFactory.CreateWebView();
            _pingDingBiaoWebBrowser = webViewFactory.CreateWebView();
            _fbpingDingBiaoWebBrowser = webViewFactory.CreateWebView();

            _baoGaoDangWebBrowserScriptExecuter = new BaoGaoDangWebBrowserScriptExecuter(_baoGaoDangWebBrowser, commandSender, eventPublisher, logFactory, this);
            _pingDingBiaoWebBrowserScriptExecuter = new PingDingBiaoWebBrowserScriptExecuter(_pingDingBiaoWebBrowser, commandSender, eventPublisher, logFactory, this);
            _fenBuPingDingBiaoWebBrowserScriptExecuter = new FenBuPingDingBiaoWebBrowserScriptExecuter(_fbpingDingBiaoWebBrowser, commandSender, eventPublisher, logFactory, this);

            // Host objects are attached before any Navigate call, so page script can reach the
            // executer as soon as a page loads.
            _baoGaoDangWebBrowser.Control.Dock = DockStyle.Fill;
            _baoGaoDangWebBrowser.SetHostObject(_baoGaoDangWebBrowserScriptExecuter);

            _pingDingBiaoWebBrowser.Control.Dock = DockStyle.Fill;
            _pingDingBiaoWebBrowser.SetHostObject(_pingDingBiaoWebBrowserScriptExecuter);

            _fbpingDingBiaoWebBrowser.Control.Dock = DockStyle.Fill;
            _fbpingDingBiaoWebBrowser.SetHostObject(_fenBuPingDingBiaoWebBrowserScriptExecuter);

            Controls.Add(_baoGaoDangWebBrowser.Control);
            Controls.Add(_pingDingBiaoWebBrowser.Control);
            Controls.Add(_fbpingDingBiaoWebBrowser.Control);
        }

        /// <summary>
        /// Shows the first page: the properties are set before Navigate so that calls the page
        /// makes after loading read this cell and info, not values left from an earlier call. The
        /// cell must not be null, because the executer's methods read settings from it.
        /// </summary>
        public void OpenBaoGaoDang(AxCell cell, InfoModel info, Action<AxCell> fillInfoAction)
        {
            _pingDingBiaoWebBrowser.Control.Visible = false;
            _fbpingDingBiaoWebBrowser.Control.Visible = false;
            _baoGaoDangWebBrowser.Control.Visible = true;
            _baoGaoDangWebBrowserScriptExecuter.FillInfoAction = fillInfoAction;
            _baoGaoDangWebBrowserScriptExecuter.Cell = cell;
            _baoGaoDangWebBrowserScriptExecuter.Info = info;

            _baoGaoDangWebBrowser.Navigate(Path.Combine(Application.StartupPath, "Html\\GongLu\\bgd.html"));
        }
        /// <summary>
        /// Same pattern for the second page: hide the other views, copy the cell, WBS node, project
        /// id, table number, table name and callback onto the executer, then load the page.
        /// </summary>
        public void OpenPingDingBiao(AxCell cell, WbsNodeModel wbsNode,long ProjectId, string TableNumber, string TableName, Action<AxCell> fillInfoAction)
        {
            _baoGaoDangWebBrowser.Control.Visible = false;
            _pingDingBiaoWebBrowser.Control.Visible = true;
            _fbpingDingBiaoWebBrowser.Control.Visible = false;

            _pingDingBiaoWebBrowserScriptExecuter.FillInfoAction = fillInfoAction;
            _pingDingBiaoWebBrowserScriptExecuter.Cell = cell;
            _pingDingBiaoWebBrowserScriptExecuter.WbsNode = wbsNode;
            _pingDingBiaoWebBrowserScriptExecuter.ProjectId = ProjectId;
            _pingDingBiaoWebBrowserScriptExecuter.TableNumber = TableNumber;
            _pingDingBiaoWebBrowserScriptExecuter.TableName = TableName;
           

            _pingDingBiaoWebBrowser.Navigate(Path.Combine(Application.StartupPath, "Html\\GongLu\\hzb.html"));
        }

        /// <summary>
        /// Same pattern for the third page, with its own executer and page file; calling another
        /// Open method later hides this view again.
        /// </summary>
        public void OpenFenBuPingDingBiao(AxCell cell, WbsNodeModel wbsNode, long ProjectId, string TableNumber, string TableName,Action<AxCell> fillInfoAction)
        {
            _baoGaoDangWebBrowser.Control.Visible = false;
            _pingDingBiaoWebBrowser.Control.Visible = false;
            _fbpingDingBiaoWebBrowser.Control.Visible = true;

            _fenBuPingDingBiaoWebBrowserScriptExecuter.FillInfoAction = fillInfoAction;
            _fenBuPingDingBiaoWebBrowserScriptExecuter.Cell = cell;
            _fenBuPingDingBiaoWebBrowserScriptExecuter.WbsNode = wbsNode;
            _fenBuPingDingBiaoWebBrowserScriptExecuter.ProjectId = ProjectId;
            _fenBuPingDingBiaoWebBrowserScriptExecuter.TableNumber = TableNumber;
            _fenBuPingDingBiaoWebBrowserScriptExecuter.TableName = TableName;

            _fbpingDingBiaoWebBrowser.Navigate(Path.Combine(Application.StartupPath, "Html\\GongLu\\fbpdb.html"));
        }

        /// <summary>
        /// Only the designer container is disposed here; base.Dispose then releases the form and
        /// the controls it holds.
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
        /// Sets font-based scaling, the initial client size and the title; the web views are added
        /// afterwards by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(800, 450);
            this.Name = "ParameterDesignForm";
            this.Text = "评定汇总目录(Wbs1)";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 报告单Js对象
        /// </summary>
        [ComVisible(true)]
        public partial class BaoGaoDangWebBrowserScriptExecuter : CommonWebBrowserScriptObject
        {
            /// <summary>
            /// Services kept for the page's calls; the base class receives the same sender,
            /// publisher, form and log factory.
            /// </summary>
            private readonly ILog _log;
            private readonly ICommandSender _commandSender;
            private readonly IEventPublisher _eventPublisher;

            /// <summary>
            /// Set by the form before each navigation; every public method reads settings from this
            /// cell.
            /// </summary>
            public AxCell Cell { get; set; }
            public InfoModel Info { get; set; }
            public Action<AxCell> FillInfoAction { get; set; }

            public BaoGaoDangWebBrowserScriptExecuter(IWebView webView, ICommandSender commandSender, IEventPublisher eventPublisher, ILogFactory logFactory, Form form) : base(webView, commandSender, eventPublisher, form, logFactory)
            {
                _commandSender = commandSender;
                _eventPublisher = eventPublisher;
                _log = logFactory.Create<BaoGaoDangWebBrowserScriptExecuter>();
            }

            /// <summary>
            /// 加载载用户数据（可能为空）
            /// </summary>
            /// <returns></returns>
            public string LoadUserData()
            {
                // The saved user data may be null; CreateBgdData then returns null, and the page
                // receives a success result with no data.
                var userData = GongLuUtils.GetBaoGaoDangUserData(Cell);
                var setting = Cell.GetBaoGaoDang(true);

                var result = CreateBgdData(userData, setting);

                // Cached so that a later ComputeCapacity can carry the user's per-project entries,
                // matched by Number, into its freshly computed list; a null here means none are
                // carried over.
                _cacheBgdData = result;

                return CreateSuccessResult(result);
            }

            /// <summary>
            /// 获取权限
            /// </summary>
            /// <returns></returns>
            public string GetPermission()
            {
                // Sends the permission command and passes only the manager flag back to the page.
                var result = _commandSender.SendAndGetResult(new GetPermissionCommand(), m => m.ReturnPermission);

                return CreateSuccessResult(new
                {
                    isManager = result.IsManager
                });
            }

            /// <summary>
            /// 获取容量（项目容器已经转换）
            /// </summary>
            /// <returns></returns>
            public string GetCapacities()
            {
                // Builds one entry per capacity in the setting, in the setting's order; the amount
                // comes from the saved entry with the same name, or stays null when there is no
                // user data or no saved entry of that name.
                var userData = GongLuUtils.GetBaoGaoDangUserData(Cell);
                var setting = Cell.GetBaoGaoDang(true);
                var capacities = setting.Capacities.Mapping(m =>
                {
                    var amount = userData?.Capacities?.Find(m2 => m2.Name == m.Name)?.Value;
                    return new CapacityModel
                    {
                        Name = m.Name,
                        Amount = amount
                    };
                });

                var result = CreateSuccessResult(capacities);

                return result;
            }

            /// <summary>
            /// 计算容量（项目容器已经转换）
            /// </summary>
            /// <returns></returns>
            public string ComputeCapacity(string capacitiesDataString)
            {
                // Input is a JSON array of capacities with camelCase keys, read with the same
                // settings used for the replies.
                var setting = Cell.GetBaoGaoDang(true);
                var capacities = JsonConvert.DeserializeObject<List<CapacityModel>>(capacitiesDataString, _jsonSettings);

                // Rejects input where every amount is null; an empty list fails this check too.
                if (capacities.XAny(m => m.Amount.HasValue) == false)
                {
                    return CreateErrorResult("数量不能全为空");
                }

                // A null amount compares as false here, so only real negative values are rejected.
                if (capacities.XAny(m => m.Amount < 0))
                {
                    return CreateErrorResult("数量不能小于0");
                }

                var projects = new List<ProjectModel>();
                foreach (var item in setting.Projects)
                {
                    // Per-project total, summed over every capacity rule the project has; a
                    // project with no rules keeps 0 and is left out.
                    var amount = 0;

                    if (item.CapacityAmountSettings?.Count > 0)
                    {
                        foreach (var pair in item.CapacityAmountSettings)
                        {
                            string capacityName = pair.Key;
                            AmountSetting amountSetting = pair.Value;
                            // A rule whose capacity is missing from the input, or has a null
                            // amount, adds nothing to the total.
                            var capacityAmount = capacities.XFind(m => m.Name == capacityName)?.Amount;

                            if (amountSetting == null || capacityAmount == null)
                            {
                                continue;
                            }

                            int amountValue;

                            switch (amountSetting.Type)
                            {
                                // Fixed count from the setting, passed through FloorValue,
                                // whatever the capacity amount is.
                                case AmountSettingType.Amount:
                                    amountValue = amountSetting.Amount.Value.FloorValue();
                                    break;
                                // Multiplies the capacity amount by the setting's factor, passes
                                // the product through FloorValue, then raises the result to
                                // MinAmount when it is below that bound.
                                case AmountSettingType.Multiple:
                                    amountValue = (amountSetting.Multiple.Value * capacityAmount.Value).FloorValue();

                                    if (amountSetting.MinAmount != null && amountValue < amountSetting.MinAmount)
                                    {
                                        amountValue = amountSetting.MinAmount.Value.FloorValue();
                                    }
                                    break;
                                // Count worked out from the capacity amount alone by a shared
                                // helper.
                                case AmountSettingType.Tally:
                                    amountValue = CommonUtils.GetTallyAmount(capacityAmount.Value);
                                    break;
                                // Shared helper combines the setting's amount with the capacity
                                // amount.
                                case AmountSettingType.Between:
                                    amountValue = CommonUtils.GetBetweenAmount(amountSetting.Amount.Value, capacityAmount.Value);
                                    break;
                                // Each {Name} placeholder is replaced by that capacity's amount,
                                // with null or anything below 1 replaced by 1. For example "{A}*2"
                                // with A = 0.4 becomes "1*2", which gives 2.
                                case AmountSettingType.Expression:
                                    var expression = amountSetting.Expression;
                                    var dict = new Dictionary<string, double?>();

                                    // Dictionary.Add throws ArgumentException if two input
                                    // capacities share a name.
                                    foreach (var m in capacities)
                                    {
                                        dict.Add(m.Name, m.Amount);
                                    }

                                    foreach (var m in dict)
                                    {
                                        var value = m.Value ?? 0;
                                        if (value < 1) value = 1;
                                        expression = expression.Replace("{" + m.Key + "}", value.ToString());
                                    }

                                    // DataTable.Compute evaluates the substituted text as a
                                    // data-column expression; any placeholder left without a
                                    // matching input name stays in the text as is.
                                    var doubleValue = Convert.ToDouble(new DataTable().Compute(expression, null));

                                    // The bound is applied before rounding up, so a result of 2.3
                                    // with MinAmount 3 becomes 3, while 3.2 rounds up to 4.
                                    if (amountSetting.MinAmount != null && doubleValue < amountSetting.MinAmount)
                                    {
                                        doubleValue = amountSetting.MinAmount.Value;
                                    }

                                    amountValue = Convert.ToInt32(Math.Ceiling(doubleValue));

                                    break;
                                default:
                                    // Any rule type not handled above aborts the whole computation
                                    // with an exception, not just this project.
                                    throw new ArgumentOutOfRangeException(nameof(amountSetting.Type));
                            }

                            amount += amountValue;
                        }
                    }

                    // Projects whose rules sum to 0 are left out of the result.
                    if (amount > 0)
                    {
                        // Reuses values the user entered earlier for the same project number, such
                        // as the design value, average, name suffix and user random text; the
                        // amount itself is always the newly computed one.
                        var data = _cacheBgdData?.Projects.Find(m => m.Number == item.Number);
                        projects.Add(new ProjectModel
                        {
                            Number = item.Number,
                            Name = item.Name,
                            No = item.No,
                            Amount = amount,
                            UserRandom = item.UserRandom,
                            ValueDescription = item.ValueDescription,
                            NameSuffixEnable = item.NameSuffixPosition != null,
                            DesignValue = data?.DesignValue,
                            IsAverage = item.IsAverage,
                            AverageValue = data?.AverageValue,
                            NameSuffix = data?.NameSuffix,
                            RandomSetting = item.UserRandom ? data?.RandomSetting : item.RandomSetting,
                            UserRandomText = data?.UserRandomText
                        });
                    }
                }

                // Returns an error when no project got a positive amount.
                if (projects?.Count <= 0)
                {
                    return CreateErrorResult("容量对应项为空");
                }

                var result = new BgdDataModel
                {
                    Capacities = capacities,
                    Projects = projects
                };

                // Replaces the cache, so a second computation carries over the entries from this
                // result.
                _cacheBgdData = result;

                return CreateSuccessResult(result);
            }

            /// <summary>
            /// Camel-case names are used both for reading page input and for writing replies, so
            /// the page sees keys such as code, data and message.
            /// </summary>
            private JsonSerializerSettings _jsonSettings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            /// <summary>
            /// Shared between LoadUserData and ComputeCapacity; it is null until LoadUserData finds
            /// saved data.
            /// </summary>
            private BgdDataModel _cacheBgdData;

            /// <summary>
            /// 创建对应数据
            /// </summary>
            /// <param name="userData"></param>
            /// <param name="setting"></param>
            /// <returns></returns>
            private BgdDataModel CreateBgdData(BaoGaoDangDataModel userData, BaoGaoDangModel setting)
            {
                if (userData == null)
                {
                    return null;
                }

                var result = new BgdDataModel
                {
                    Capacities = userData.Capacities.Mapping(m => new CapacityModel
                    {
                        Name = m.Name,
                        Amount = m.Value
                    }),
                    Projects = userData.ProjectDatas.Mapping(m =>
                    {
                        var setting2 = setting.Projects.Find(m2 => m2.Number == m.Number);
                        if (setting2 == null)
                        {
                            return null;
                        }

                        // Names, numbering and flags come from the current setting, while amounts,
                        // design values, suffixes and random text come from the saved data; the
                        // random setting is the user's only when the setting allows user random.
                        return new ProjectModel
                        {
                            Number = m.Number,
                            NameSuffix = m.NameSuffix,
                            NameSuffixEnable = setting2.NameSuffixPosition != null,
                            Amount = m.Amount,
                            DesignValue = m.DesignValue,
                            AverageValue = m.AverageValue,
                            DesignValues = m.DesignValues,
                            Name = setting2.Name,
                            No = setting2.No,
                            UserRandom = setting2.UserRandom,
                            RandomSetting = setting2.UserRandom ? m.UserRandomSetting : setting2.RandomSetting,
                            UserRandomText = m.UserRandomText,
                            ValueDescription = setting2.ValueDescription
                        };
                    }).XFindAll(m => m != null)
                };

                return result;
            }

            /// <summary>
            /// Success envelope with Code 0 and the given data, serialized in camelCase.
            /// </summary>
            private string CreateSuccessResult(object data)
            {
                return JsonConvert.SerializeObject(new ResultModel
                {
                    Code = 0,
                    Data = data
                }, _jsonSettings);
            }
            /// <summary>
            /// Success envelope that carries no data.
            /// </summary>
            private string CreateSuccessResult()
            {
                return JsonConvert.SerializeObject(new ResultModel
                {
                    Code = 0
                }, _jsonSettings);
            }

            /// <summary>
            /// Error envelope; the code defaults to 1, so a page can treat any nonzero code as a
            /// failure with a message.
            /// </summary>
            private string CreateErrorResult(string message, int code = 1)
            {
                return JsonConvert.SerializeObject(new ResultModel
                {
                    Code = code,
                    Message = message
                }, _jsonSettings);
            }
        }
    }
}
