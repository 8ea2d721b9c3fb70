/*
 * Bus command with no inputs; ReturnList holds table package set models.
 */
using System.Collections.Generic;
using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.TablePackages
{
    internal class GetTablePackageSetsCommand : Command
    {
        public List<TablePackageSetModel> ReturnList { get; set; }
    }
}
