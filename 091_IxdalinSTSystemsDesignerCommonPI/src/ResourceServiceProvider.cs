/*
 * Turns resource references into complete URLs. References that already hold the remote base or
 * the private marker pass through unchanged, and the public marker is replaced by the remote base.
 * Anything else is rejected, and IsLocal reports whether the private marker is present.
 */
using System;

using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM
{
    public static class ResourceServiceProvider
    {
        // Allows to use different resource path for local/remote debugging
        private const string RemoteResourcePath = @"https://resources.cdn.example/public";
        private const string PublicPathToReplace = @"PublicResources";
        private const string LocalResourcePath = @"PrivateResources";

        public static string GetCompleteUrl(string relativeUrl)
        {
            ArgumentChecker.ThrowIfNullFast(relativeUrl);

            // This runs before the replacement so that complete or private references come back
            // unchanged. Contains is ordinal and case-sensitive.
            if (relativeUrl.Contains(RemoteResourcePath) || relativeUrl.Contains(LocalResourcePath))
            {
                return relativeUrl;
            }

            if (relativeUrl.Contains(PublicPathToReplace))
            {
                // Every occurrence is replaced, so "PublicResources/img/a.png" becomes the remote
                // base followed by "/img/a.png".
                return relativeUrl.Replace(PublicPathToReplace, RemoteResourcePath);
            }

            throw new ArgumentException("Invalid resource URL.");
        }

        public static bool IsLocal(string relativeUrl)
        {
            ArgumentChecker.ThrowIfNullFast(relativeUrl);
            return relativeUrl.Contains(LocalResourcePath);
        }
    }
}
