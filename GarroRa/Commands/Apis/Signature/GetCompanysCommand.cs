using System.Collections.Generic;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.Signature
{
    //取签章单位信息
    internal class GetCompanysCommand : SyroRex.Bus.Command
    {
        //参数--工程id
        public long ProjectId { get; set; }
        //返回--取到的签章单位集合
        public List<CompanyModel> ReturnCompanys { get; set; }
    }
}
