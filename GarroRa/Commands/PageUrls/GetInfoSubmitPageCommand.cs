using System.Collections.Generic;

namespace GarroRa.Commands.PageUrls
{
    //获取表格提交页面
    internal class GetInfoSubmitPageCommand : SyroRex.Bus.Command
    {
        //要提交的表格ID
        public List<long> InfoIds { get; set; }
        //是否签章
        public bool Sign { get; set; }
        //获取到的页面URL
        public string ReturnUrl { get; set; }
    }
}
