using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp
{
    /// <summary>
    /// Content of the user preferences file: each key holds its value as raw JSON text.
    /// </summary>
    internal class UserPreferenceData
    {
        public Dictionary<string, JRaw> Values { get; set; } = new Dictionary<string, JRaw>();
    }
}
