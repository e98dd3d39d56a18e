/*
 * Mutable record grouping access model entries under one sync ID; a new instance starts with an
 * empty list.
 */
using System.Collections.Generic;

namespace Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps
{
    public sealed record MapAccessModelList
    {
        public long AccessModelSyncID { get; set; }

        /// <summary>
        /// Record equality compares this collection by reference, so separately built lists with
        /// equal items differ.
        /// </summary>
        public ICollection<MapAccessModel> List { get; set; }

        public MapAccessModelList()
        {
            List = new List<MapAccessModel>();
        }
    }
}
