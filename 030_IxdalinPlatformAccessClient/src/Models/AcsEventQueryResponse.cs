using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using Microsoft.Rest;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ixdalin.Platform.Access.Client.Models
{
    /// <summary>
    /// An Access Control events query response.
    /// </summary>
    public class AcsEventQueryResponse
    {
        /// <summary>
        /// Initializes a new instance of the AcsEventQueryResponse class.
        /// </summary>
        public AcsEventQueryResponse()
        {
        }

        /// <summary>
        /// Initializes a new instance of the AcsEventQueryResponse class.
        /// </summary>
        /// <param name="acsEvents">Collection of events in query.</param>
        /// <param name="nextCursor">Bookmark to continue query response if
        /// query result is not complete.</param>

        public AcsEventQueryResponse(IList<AcsEvent> acsEvents = default(IList<AcsEvent>), string nextCursor = default(string))
        {
            // Both values are optional. AcsEvents can be null as well as empty, so callers should
            // check for null before iterating.
            AcsEvents = acsEvents;
            // By its description, NextCursor is set when more results remain, but nothing here
            // enforces that. Unlike the command contexts, this class has no Validate method.
            NextCursor = nextCursor;
        }

        /// <summary>
        /// Gets or sets collection of events in query.
        /// </summary>
        [JsonProperty(PropertyName = "acsEvents")]
        public IList<AcsEvent> AcsEvents { get; set; }

        /// <summary>
        /// Gets or sets bookmark to continue query response if query result is
        /// not complete.
        /// </summary>
        [JsonProperty(PropertyName = "nextCursor")]
        public string NextCursor { get; set; }
    }
}
