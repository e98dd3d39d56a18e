/*
 * Pairs one BOM entry with a set of nodes, each node held once.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class BomValue
    {
        public BomEntry BomEntry { get; set; }
        public HashSet<Node> Nodes { get; } = new HashSet<Node>();
    }
}
