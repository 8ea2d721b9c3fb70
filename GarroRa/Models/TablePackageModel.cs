/*
 * Describes a table package in a set, optionally nested under ParentId and linked to
 * TbTablePackageId, with a description, sort order, hidden flag, template-node items and an
 * optional plan date.
 */
using System;
using System.Collections.Generic;

namespace GarroRa.Models
{
    public class TablePackageModel
    {
        public long Id { get; set; }

        public long? ParentId { get; set; }

        public long SetId { get; set; }

        public string Name { get; set; }

        public long? TbTablePackageId { get; set; }

        public string Descript { get; set; }

        public int SortNo { get; set; }

        public bool IsHidden { get; set; }

        public List<TablePackageItemModel> Items { get; set; }

        public DateTime? PlanDate { get; set; }
    }
}
