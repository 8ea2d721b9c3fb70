/*
 * Bus command pairing an AxCell and a CellArea with the link node code to apply.
 */
using AxCELL50LibU;
using NortaNia.Models;
using SyroRex.Bus;

namespace BraroRia.Commands.Links
{
	public class SetLinkToCellAreaCommand:Command
	{
		public AxCell Cell { get; set; }

		public CellArea Area { get; set; }

		public string LinkNodeCode { get; set; }

	}
}
