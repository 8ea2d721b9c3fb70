/*
 * Bus command without inputs; its handler fills ReturnArchiveCategories with archive category
 * models.
 */
using System.Collections.Generic;
using GarroRa.Models;

namespace GarroRa.Commands.Apis.InfoSubmition
{
    internal class GetArchiveCategoriesCommand : SyroRex.Bus.Command
    {
        //返回--归档类别
        public List<ArchiveCategoryModel> ReturnArchiveCategories { get; set; }
    }
}
