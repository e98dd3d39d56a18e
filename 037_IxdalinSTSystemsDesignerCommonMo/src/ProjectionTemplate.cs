/*
 * Named projection description: column and group keys plus filters, each pairing a string with an
 * array of values. ToString shows Name, so an unnamed template gives null.
 */
using System;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class ProjectionTemplate
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string[] Columns { get; set; }

        public string[] Groups { get; set; }

        public Tuple<string, object[]>[] Filters { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
