/*
 * Returns the credential from the Authorization header when the header splits on spaces into
 * exactly two parts, e.g. 'Bearer xyz' gives 'xyz'; otherwise it returns null. The scheme word is
 * not checked.
 */
using System.Linq;
using Microsoft.AspNetCore.Http;

namespace Ixdalin.Ace.Authorization.Client.Extensions
{
    public static class HttpContextExtensions
    {
        public static string AccessToken(this HttpContext context)
        {
            if (context.Request.Headers.TryGetValue("Authorization", out var values))
            {
                var headerParts = values.ToString().Split(' ');
                if (headerParts.Length == 2)
                {
                    return headerParts.Last();
                }
            }

            return null;
        }
    }
}
