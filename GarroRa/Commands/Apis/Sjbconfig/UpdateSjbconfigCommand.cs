/*
 * Public, unlike most commands here; carries an Sjb entry's name, code, data type and value, all
 * as strings.
 */
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.Sjbconfig
{
    public class UpdateSjbconfigCommand : Command
    {
       public string SjbName { get; set; }
       public string SjbCode { get; set; }
       public string SjbDataType { get; set; }
       public string SjbValue { get; set; }
    }
}
