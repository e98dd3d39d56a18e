/*
 * Holds photo records, in a list that starts empty, and the optional time of the last sync run.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    internal class PhotosData
    {
        public PhotosData()
        {
            Photos = [];
        }

        public DateTime? LastSyncRun { get; set; }

        public List<PhotoData> Photos { get; set; }
    }
}
