/*
 * Command whose settable ReturnTableName string starts null; nothing here fills it.
 */
using SyroRex.Bus;

namespace WelvoZo.Commands.CenterForms.Cells
{
    public class GetTableNameCommand : Command
    {
        public string ReturnTableName { get; set; }
    }
}
