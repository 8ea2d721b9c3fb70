/*
 * Bus command naming the AxCell whose links are all targeted.
 */
using AxCELL50LibU;
using SyroRex.Bus;

namespace BraroRia.Commands.Links
{
	public class ClearAllLinkToCellCommand:Command
	{
		public AxCell Cell { get; set; }
	}
}
