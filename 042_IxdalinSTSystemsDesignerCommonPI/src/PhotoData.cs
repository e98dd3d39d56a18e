/*
 * Holds one photo's entity tag, file name and optional last-modified time.
 */
using System;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    internal class PhotoData
    {
        public string ETag { get; set; }

        public string FileName { get; set; }

        public DateTime? LastMofidied { get; set; }
    }
}
