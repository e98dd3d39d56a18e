/*
 * Specialises PhotoHandler so that the property value is the text body downloaded from the image
 * URL in the element's attribute, instead of the URL itself. Downloads are cached per handler
 * instance, keyed by the URL returned from ResourceServiceProvider.GetCompleteUrl, so a repeated
 * icon is fetched once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    public class IconHandler : PhotoHandler
    {
        private readonly ILogger _logger;
        private readonly Dictionary<string, string> _cache = new Dictionary<string, string>();

        public IconHandler(ILogger logger, string propertyName, string[] nodePath, string attributeName, int index, string extension, bool countrySensitive = false) : base(propertyName, nodePath, attributeName, index, extension, countrySensitive)
        {
            _logger = logger;
        }

        /// <summary>
        /// Returns an empty string when the attribute is absent or empty, or when the download
        /// fails with a WebException. Only successful downloads are cached, so a failed URL is
        /// tried again on the next call. Exceptions other than WebException propagate to the
        /// caller.
        /// </summary>
        protected override string GetValueData(XElement element)
        {
            ArgumentChecker.ThrowIfNullFast(element);
            var iconSource = string.Empty;
            var imageUrl = element.Attribute(AttributeName)?.Value;
            if (!string.IsNullOrEmpty(imageUrl))
            {
                imageUrl = ResourceServiceProvider.GetCompleteUrl(imageUrl);
                if (!_cache.TryGetValue(imageUrl, out iconSource))
                {
                    try
                    {
                        var webRequest = (HttpWebRequest)WebRequest.Create(imageUrl);

                        // When a proxy is configured, both the request and the proxy use the
                        // current user's default credentials.
                        if (webRequest.Proxy != null)
                        {
                            webRequest.UseDefaultCredentials = true;
                            webRequest.Proxy.Credentials = CredentialCache.DefaultCredentials;
                        }

                        iconSource = new StreamReader(webRequest.GetResponse().GetResponseStream(), Encoding.UTF8).ReadToEnd();
                        _cache.Add(imageUrl, iconSource);
                    }
                    catch (WebException ex)
                    {
                        // A 404 response is logged as a warning. Any other web failure, including
                        // one with no response, is logged as an error together with the exception.
                        if ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
                        {
                            _logger.Warn($"{imageUrl} not found.");
                        }
                        else
                        {
                            _logger.Error(ex, $"{imageUrl} failed to download.");
                        }

                        iconSource = string.Empty;
                    }
                }
            }

            return iconSource;
        }
    }
}
