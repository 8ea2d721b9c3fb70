/*
 * Named group of cell positions with an id, plain data with no logic.
 */
using NortaNia.Models;
using System.Collections.Generic;

namespace BraroRia.MergeLinks
{
    public class MergeLinkGroupModel
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public List<CellPosition> Positions { get; set; }
    }
}
