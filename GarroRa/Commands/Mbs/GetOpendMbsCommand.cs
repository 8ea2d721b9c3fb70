using System.Collections.Generic;
using GarroRa.Models;

namespace GarroRa.Commands.Mbs
{
    // 获取绑定到的检验批
    public class GetOpendMbsCommand : SyroRex.Bus.Command
    {
        // 绑定到的绑定到的检验批模型
        public List<MbModel> ReturnMbs { get; set; }
    }
}
