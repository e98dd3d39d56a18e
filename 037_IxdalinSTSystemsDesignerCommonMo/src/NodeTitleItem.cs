/*
 * Text fields for a node's title block: settable strings, plus a sequence of secondary product
 * strings. Every field starts null.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class NodeTitleItem
    {
        public NodeTitleItem() { }

        public string Title { get; set; }

        public string Ctns { get; set; }

        public string Description { get; set; }

        public IEnumerable<string> SecondaryProducts { get; set; }

        public string Accessories { get; set; }
    }
}
