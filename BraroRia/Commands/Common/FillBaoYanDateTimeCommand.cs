/*
 * Carries an optional date and a cell control, plus an integer fill count that nothing in this
 * class sets.
 */
using System;
using SyroRex.Bus;

namespace BraroRia.Commands.Common
{
    public class FillBaoYanDateTimeCommand : Command
    {
        public DateTime? DateTime { get; set; }
        public AxCELL50LibU.AxCell Cell { get; set; }
        public int ReturnFillAmount { get; set; }
    }
}
