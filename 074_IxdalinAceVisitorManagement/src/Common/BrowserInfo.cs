using Microsoft.AspNetCore.Http;
using Microsoft.Net.Http.Headers;
using System;
using System.Linq;

namespace Ixdalin.Ace.VisitorManagement.Common
{
    /// <summary>
    /// Derives browser name, version and language from the request headers using substring checks
    /// on the user agent.
    /// </summary>
    public class BrowserInfo
    {
        private readonly string userAgent;
        private readonly string acceptLanguage;

        public BrowserInfo(IHeaderDictionary headers)
        {
            userAgent = headers[HeaderNames.UserAgent];
            acceptLanguage = headers[HeaderNames.AcceptLanguage];
        }

        public string Name
        {
            get
            {
                if (string.IsNullOrEmpty(userAgent))
                {
                    return "";
                }
                else if (userAgent.Contains("firefox", StringComparison.OrdinalIgnoreCase))
                {
                    return "Firefox";
                }
                else if (userAgent.Contains("Edge", StringComparison.OrdinalIgnoreCase))
                {
                    return "Edge";
                }
                else if (userAgent.Contains("Edg", StringComparison.OrdinalIgnoreCase))
                {
                    return "Edge";
                }
                else if (userAgent.Contains("chrome", StringComparison.OrdinalIgnoreCase))
                {
                    return "Chrome";
                }
                else if (userAgent.Contains("Safari", StringComparison.OrdinalIgnoreCase))
                {
                    return "Safari";
                }
                else if (userAgent.Contains("Webkit", StringComparison.OrdinalIgnoreCase))
                {
                    return "Webkit based browser";
                }
                else if (userAgent.Contains("MSIE", StringComparison.OrdinalIgnoreCase) || userAgent.Contains("rv:11.0", StringComparison.OrdinalIgnoreCase))
                {
                    return "Internet Explorer";
                }

                return "";
            }
        }

        public string Version
        {
            get
            {
                if (string.IsNullOrEmpty(userAgent))
                {
                    return "";
                }
                else if (userAgent.Contains("version", StringComparison.OrdinalIgnoreCase))
                {
                    // The text after the first "version" is split at the first space and its
                    // slashes are removed.
                    return userAgent.ToLower().Split("version")[1].Split(" ")[0].Replace("/", "");
                }
                else if (userAgent.Contains("firefox", StringComparison.OrdinalIgnoreCase))
                {
                    return userAgent.ToLower().Split("firefox")[1].Split(" ")[0].Replace("/", "");
                }
                else if (userAgent.Contains("Edge", StringComparison.OrdinalIgnoreCase))
                {
                    return userAgent.ToLower().Split("edge")[1].Split(" ")[0].Replace("/", "");
                }
                else if (userAgent.Contains("Edg", StringComparison.OrdinalIgnoreCase))
                {
                    return userAgent.ToLower().Split("edg")[1].Split(" ")[0].Replace("/", "");
                }
                else if (userAgent.Contains("chrome", StringComparison.OrdinalIgnoreCase))
                {
                    return userAgent.ToLower().Split("chrome")[1].Split(" ")[0].Replace("/", "");
                }
                else if (userAgent.Contains("Safari", StringComparison.OrdinalIgnoreCase))
                {
                    return userAgent.ToLower().Split("safari")[1].Split(" ")[0].Replace("/", "");
                }
                else if (userAgent.Contains("Webkit", StringComparison.OrdinalIgnoreCase))
                {
                    return userAgent.ToLower().Split("applewebkit")[1].Split(" ")[0].Replace("/", "");
                }
                else if (userAgent.Contains("rv:11.0", StringComparison.OrdinalIgnoreCase))
                {
                    return "11.0";
                }
                else if (userAgent.Contains("MSIE", StringComparison.OrdinalIgnoreCase))
                {
                    // For "MSIE 10.0; Windows" the text after "msie" is trimmed, split at the
                    // space and stripped of ';', giving "10.0".
                    return userAgent.ToLower().Split("msie")[1].Trim().Split(" ")[0].Replace("/", "").Replace(";", "");
                }

                return "";
            }
        }

        /// <summary>
        /// Operating system of the server that answers the request.
        /// </summary>
        public string ServerName => Environment.OSVersion.VersionString;

        public string Language
        {
            get
            {
                if (string.IsNullOrEmpty(acceptLanguage))
                {
                    return "";
                }
                // Takes the first tag without a q-weight. For "de-DE,de;q=0.9" this gives "de-DE".
                // It can return null when every tag has a q.
                return acceptLanguage.Split(';')[0].Split(",").Where(c => !c.Contains("q=")).FirstOrDefault();
            }
        }
    }
}
