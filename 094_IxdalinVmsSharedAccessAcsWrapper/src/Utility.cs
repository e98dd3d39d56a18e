/*
 * Static helpers: one extracts a host name for messages, and two detect an HTTP 401 from two
 * different exception types.
 */
using System;
using System.Net;
using System.Web;
using Microsoft.Rest;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Imp
{
	internal static class Utility
	{
		/// <summary>
		/// Null or empty input gives "&lt;invalid&gt;". The Uri constructor accepts only absolute
		/// URIs, so a relative or malformed string makes it throw UriFormatException, and the input
		/// is then returned unchanged.
		/// </summary>
		public static string GetHost(string networkAddress)
		{
			if (string.IsNullOrEmpty(networkAddress))
			{
				return "<invalid>";
			}
			try
			{
				Uri uri = new Uri(networkAddress);
				return uri.Host;
			}
			catch (UriFormatException)
			{
				return networkAddress;
			}
		}

		/// <summary>
		/// Returns true only when a status code is present and equals 401; a null exception gives
		/// false.
		/// </summary>
		public static bool IsUnauthorized(HttpOperationException ex)
		{
			HttpStatusCode? statusCode = ex?.Response.StatusCode;
			return statusCode.GetValueOrDefault() == HttpStatusCode.Unauthorized && statusCode.HasValue;
		}

		/// <summary>
		/// Same rule for HttpException: true only when GetHttpCode yields 401.
		/// </summary>
		public static bool IsUnauthorized(HttpException ex)
		{
			int? httpCode = ex?.GetHttpCode();
			return httpCode.HasValue && httpCode.GetValueOrDefault() == 401;
		}
	}
}
