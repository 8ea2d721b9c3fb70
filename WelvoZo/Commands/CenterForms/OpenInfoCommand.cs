/*
 * Describes a request to show one or more items, each a cell document, a web page or a WinForms
 * form, together with display flags and callbacks. Items go into Infos as subclasses of the
 * abstract InfoModel and share Id, Selected and Title. A caller may also supply a context menu,
 * before-close and after-open actions, and a ReturnHandler whose delegates mostly take a string.
 * Nothing here initialises lists or delegates, so any of them may be null when the handler reads
 * them.
 */
using AxCELL50LibU;
using NortaNia.Models;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Utils;
using SyroRex.WebViews;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WelvoZo.Commands.CenterForms
{
    public class OpenInfoCommand : Command
    {
        /// <summary>
        /// No initializer, so Infos is null until set; an empty list is a separate case a handler
        /// may meet.
        /// </summary>
        public List<InfoModel> Infos { get; set; }

        /// <summary>
        /// These three flags are independent and all false by default; nothing here stops
        /// IsCellDesign and IsCellReadonly from being set together.
        /// </summary>
        public bool IsCellDesign { get; set; }

        public bool IsCellDesignLimit { get; set; }

        public bool IsCellReadonly { get; set; }

        public XAction BeforeCloseAction { get; set; }

        public XAction AfterOpenAction { get; set; }

        public ReturnHandlerModel ReturnHandler { get; set; }

        public ContextMenuStrip ContextMenuStrip { get; set; }

        /// <summary>
        /// Bundle of delegates; every property is settable and starts null, so each must be checked
        /// before it is invoked.
        /// </summary>
        public class ReturnHandlerModel
        {
            //公用
            public Action<string> TurnPageByIdAction { get; set; }
            public XAction<string, byte[]> OpenCell2ByIdAction { get; set; }
            public Action<string> CloseCell2ByIdAction { get; set; }
            //针对单个cell2
            public XAction<string, byte[]> SetCellContentByIdAction { get; set; }
            public XFunc<byte[], string> GetCellContentByIdFunc { get; set; }
            public XFunc<AxCell, string> GetCellByIdFunc { get; set; }
            //给渲染器设定值
            public Action<bool> TurnCellDesignStateAction { get; set; }

            public Action<bool> TurnCellReadonlyStateAction { get; set; }
            public XFunc<bool> GetCellReadonlyStateFunc { get; set; }
        }

        /// <summary>
        /// A bool paired with an XAction; nothing in this file creates or reads it.
        /// </summary>
        public class EditCommand
        {
            public bool AllowChange { get; set; }
            public XAction NextAction { get; set; }
        }

        /// <summary>
        /// Abstract, so each Infos entry must be a derived instance, such as CellInfoModel,
        /// PageInfoModel or FormInfoMode here.
        /// </summary>
        public abstract class InfoModel
        {
            public string Id { get; set; }
            public bool Selected { get; set; }
            public string Title { get; set; }
        }

        /// <summary>
        /// A cell item carries its content as a byte array alongside per-cell callbacks, each null
        /// unless assigned.
        /// </summary>
        public class CellInfoModel : InfoModel
        {
            public byte[] CellContent { get; set; }
            public Action<AxCell> SaveAction { get; set; }
            public XAction<AxCell, CellPosition> CellDoubleClickAction { get; set; }
            public XAction<AxCell, CellPosition> CellCheckboxChangeAction { get; set; }
            public Action<AxCell> CellEditAction { get; set; }
            public XAction<AxCell, KeyDownEventModel> CellKeyDownAction { get; set; }
            public XAction<AxCell, string> AskAiAction { get; set; }
            /// <summary>
            /// 带一个占位符用于填充名字
            /// 例如："询问AI:{0}"
            /// </summary>
            public string AskAiMenuTextFormat { get; set; }

            /// <summary>
            /// Two XFunc&lt;string&gt; suppliers for the table number and the table name, set per
            /// item.
            /// </summary>
            public XFunc<string> GetTableNumberFunc { get; set; }

            public XFunc<string> GetTableNameFunc { get; set; }
        }

        public class PageInfoModel : InfoModel
        {
            public string Url { get; set; }
            /// <summary>
            /// 一个js和mis交互的对象
            /// </summary>
            public WebBrowserScriptExecuter WebBrowserScriptObject { get; set; }
            /// <summary>
            /// The explicit null initializer matches the default; the parameterless constructor
            /// also leaves Url and WebBrowserScriptObject null.
            /// </summary>
            public IWebViewFactory WebViewFactory { get; set; } = null;
            public PageInfoModel()
            {

            }

            /// <summary>
            /// Sets all three page members in one call; the arguments are stored unchecked, so null
            /// values pass straight through.
            /// </summary>
            public PageInfoModel(IWebViewFactory webViewFactory, string url, WebBrowserScriptExecuter webBrowserScriptExecuter)
            {
                this.Url = url;
                this.WebBrowserScriptObject = webBrowserScriptExecuter;
                this.WebViewFactory = webViewFactory;
            }
        }

        /// <summary>
        /// A form item carries a live Form instance rather than content bytes.
        /// </summary>
        public class FormInfoMode : InfoModel
        {
            public Form FormControl { get; set; }
            /// <summary>
            /// 不复用已打开的同 Id 页签。FormInfoMode 的页签本来就不缓存，所以它只是说明调用方的意图
            /// </summary>
            public bool IgnoreCahced { get; set; }
        }
    }
}
