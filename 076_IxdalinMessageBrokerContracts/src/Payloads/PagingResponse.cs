namespace Ixdalin.MessageBroker.Contracts.Payloads
{
	/// <summary>
	/// A paging response for retrieving data in pages.
	/// </summary>
	public class PagingResponse
	{
		/// <summary>
		/// A null next cursor means no further page exists.
		/// </summary>
		public PagingResponse (string nextCursor = null)
		{
			this.NextCursor = nextCursor;
        }

        /// <summary>
        /// Returned if there are more items available than provided in the response.
        /// </summary>
        public string NextCursor { get; }
    }
}
