using AxCELL50LibU;
using Newtonsoft.Json;
using NLog;
using NPOI.SS.UserModel;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Logging;
using SyroRex.WinForm.Forms;
using WelvoZo.Commands;
using WelvoZo.Commands.CenterForms.Cells;
using GarroRa.Commands.Apis;
using GarroRa.Commands.Apis.Info;
using GarroRa.Commands.Apis.InfoReport;
using GarroRa.Commands.Apis.InfoVersions;
using GarroRa.Commands.Apis.Mb;
using GarroRa.Commands.Apis.Wbs1;
using GarroRa.Commands.AppDatas;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands.PageUrls;
using GarroRa.Commands2.Commons;
using PrintCommand = GarroRa.Commands2.Commons.PrintCommand;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Wbs1Datas;
using GarroRa.Events2.InfoDatas;
using GarroRa.FormWbs1.Common;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using System.Collections.Concurrent;
using System.Windows.Forms;

namespace GarroRa.FormWbs1
{
    public partial class WbsForm : Form
        , ICommandHandler<RefreshCommand>
        , ICommandHandler<SearchCommand>
        , ICommandHandler<PrintCommand>
        , ICommandHandler<GetQrCodeContentCommand>
        , ICommandHandler<ShowWbstwoSelectorCommand>
        , ICommandHandler<ShowWbsthreeSelectorCommand>
        , ICommandHandler<ExportSummaryCommand>
        , ICommandHandler<ExportCommand>
        , ICommandHandler<OpenUnitProjectInfoCommand>
        , IEventHandler<UpdateInfoStateEvent>
    {
    }
}
