using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace Ixdalin.Frontend.Framework.Wpf.Misc
{
    /// <summary>
    /// Resource dictionary that can be shared.
    /// </summary>
    public class SharedResourceDictionary : ResourceDictionary
    {
        /// <summary>
        /// Static and shared by every instance for the process lifetime; entries are never removed.
        /// It is not locked, so use is expected on one thread only.
        /// </summary>
        private static readonly Dictionary<Uri, ResourceDictionary> SharedResourceDictionaryCache = new Dictionary<Uri, ResourceDictionary>();
        private Uri locality;
        private string sourcelocation;

        /// <summary>
        /// Gets or sets the source.
        /// </summary>
        /// <value>The source.</value>
        public Uri Source
        {
            get => locality;

            set
            {
                locality = value;

                // The first dictionary for a URI loads the content and becomes the cached copy;
                // later ones merge that copy instead of loading it again.
                if (!SharedResourceDictionaryCache.ContainsKey(value))
                {
                    // If the dictionary is not yet loaded, load it by setting
                    // the source of the base class
                    base.Source = value;

                    // add it to the cache
                    SharedResourceDictionaryCache.Add(value, this);
                }
                else
                {
                    // If the dictionary is already loaded, get it from the cache
                    MergedDictionaries.Add(SharedResourceDictionaryCache[value]);
                }
            }
        }

        public string SourceLocation
        {
            get => sourcelocation;

            set
            {
                sourcelocation = value;

                // In the designer the cache is bypassed and the file is loaded directly every
                // time.
                if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
                {
                    base.Source = new Uri(sourcelocation, UriKind.RelativeOrAbsolute);
                }
                else
                {
                    Source = new Uri(sourcelocation, UriKind.RelativeOrAbsolute);
                }
            }
        }
    }
}
