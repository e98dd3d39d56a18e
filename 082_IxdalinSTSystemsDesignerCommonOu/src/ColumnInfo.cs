/*
 * A column identified by its Id, with a Width as a double.
 */
using System;

namespace Ixdalin.ST.SystemsDesigner.Common.Output
{
    public class ColumnInfo
    {
        public String Id { get; set; }

        public Double Width { get; set; }
    }
}
