/*
 * Plain data shapes for a stored record: a list of entries, each pairing a cell position with
 * integer amounts keyed by string.
 */
using NortaNia.Models;
using System.Collections.Generic;

namespace BraroRia.Jians.JianDatas
{
    public class CheckAmount
    {
        public CellPosition Position { get; set; }
        public Dictionary<string, int> PartAmount { get; set; }
    }

    public class JianData
    {
        public List<CheckAmount> CheckAmounts { get; set; }
    }
}
