/*
 * Holds a resource id, a format string and the values for it; params lets values be passed as
 * separate arguments or as one array.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class CombinedTextResource
    {
        public CombinedTextResource(string id, string format, params string[] values)
        {
            this.Id = id;
            this.Format = format;
            this.Values = values;
        }

        public string Id { get; }

        public string Format { get; }

        public string[] Values { get; }
    }
}
