/*
 * Bus command carrying a decimal-point setting held as a string.
 */
using SyroRex.Bus;

namespace BraroRia.Commands.Jians
{
	public class ChangePercisionCommand: Command
	{
		public string Decimalpoint{get;set;}
	}
}
