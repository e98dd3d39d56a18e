/*
 * Holds one search request: optional UTC start and end times, the sources to search, the target
 * server, and attribute key/value filters. The constructor throws for null attributes or sources,
 * so the converter can enumerate both without checks. Null times and an empty server id are
 * accepted.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.AdditionalData
{
    public class SearchQuery<TSource>
    {
        public SearchQuery(DateTime? startTimeUtc, DateTime? endTimeUtc, IEnumerable<TSource> sources, Guid serverId, ICollection<KeyValuePair<string, string>> attributes)
        {
            if (attributes == null)
            {
                throw new ArgumentNullException("attributes");
            }

            if (sources == null)
            {
                throw new ArgumentNullException("sources");
            }

            // The collections are stored by reference, so later changes made by the caller show
            // through in the query.
            Attributes = attributes;
            ServerId = serverId;
            Sources = sources;
            EndTimeUtc = endTimeUtc;
            StartTimeUtc = startTimeUtc;
        }

        public DateTime? StartTimeUtc { get; private set; }

        public DateTime? EndTimeUtc { get; private set; }

        /// <summary>
        /// This may be a lazy sequence, in which case each enumeration, such as ToArray in the
        /// converter, runs it again.
        /// </summary>
        public IEnumerable<TSource> Sources { get; private set; }

        public ICollection<KeyValuePair<string, string>> Attributes { get; private set; }

        public Guid ServerId { get; private set; }
    }
}
