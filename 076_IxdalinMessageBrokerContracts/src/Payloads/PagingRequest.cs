using System;

namespace Ixdalin.MessageBroker.Contracts.Payloads
{
	/// <summary>
	/// A paging request for retrieving data in pages.
	/// </summary>
	public class PagingRequest
	{		
		/// <summary>
		/// Limit must be at least 1; 0 or negative throws. It defaults to 100 items per page.
		/// </summary>
		public PagingRequest(string cursor = null, int limit = 100)
		{
			if (limit < 1)
				throw new ArgumentOutOfRangeException(nameof(limit));

			// A null cursor requests the first page.
			this.Cursor = cursor;
			this.Limit = limit;
        }

        /// <summary>
        /// The maximum number of elements to be returned.
        /// </summary>
        public int Limit { get; }

        /// <summary>
        /// The page identifier for the next page.
        /// 
        /// A <c>null</c> value refers to the first page.
        /// </summary>
        public string Cursor { get; }
    }
}
