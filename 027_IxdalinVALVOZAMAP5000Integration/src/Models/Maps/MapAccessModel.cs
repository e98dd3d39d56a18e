/*
 * Mutable record pairing an access model identifier with a profile level; the identifier starts
 * empty, not null.
 */
using Newtonsoft.Json;

namespace Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps
{
    public sealed record MapAccessModel
    {
        public string AccessModelID { get; set; }
        public int AccessProfileLevel { get; set; }

        public MapAccessModel()
        {
            AccessModelID = string.Empty;
        }
    }
}
