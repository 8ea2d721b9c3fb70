/*
 * Command data that carries a cell control and two names as input, plus a result slot pairing a
 * work-name settings object with a table-name settings object; it holds no logic of its own.
 */
using SyroRex.Bus;
using BraroRia.BaoYan;

namespace BraroRia.Commands.Common
{
    public class CreateBydDefaultDataSettingsViaDataCommand : Command
    {
        public ResultModel ReturnResult;
        public DefaultDataFromParm ParamModel;

        public class DefaultDataFromParm
        {
            public AxCELL50LibU.AxCell Cell { get; set; }
            public string PartNameFromInfo { get; set; }
            public string FbfxNameFromInfo { get; set; }
        }

        public class ResultModel
        {
            public BydWorkNameDataSettings BydWorkNameDataSettings { get; set; }
            public BydTableNameDataSettings BydTableNameDataSettings { get; set; }
        }
    }
}
