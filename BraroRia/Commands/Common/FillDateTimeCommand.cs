/*
 * Has the same fields as FillBaoYanDateTimeCommand plus an optional sheet limit; nothing here sets
 * the returned fill count.
 */
using System;
using SyroRex.Bus;

namespace BraroRia.Commands.Common
{
    public class FillDateTimeCommand : Command
    {
        public DateTime? DateTime { get; set; }
        public AxCELL50LibU.AxCell Cell { get; set; }
        public int? LimitedSheet { get; set; }
        public int ReturnFillAmount { get; set; }
    }
}
