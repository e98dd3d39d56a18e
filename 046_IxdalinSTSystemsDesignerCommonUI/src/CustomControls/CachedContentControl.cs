using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.CustomControls
{
    /// <summary>
    /// This control caches all visuals by default to avoid re-rendering upon
    /// switching between two contents. Main purpose is to replace heavy-GUI
    /// tabs in TabControls. Since a ContentControl can only host one content,
    /// we just create multiple content controls upon showing a new content for
    /// the first time and then switch their visibility instead of switching
    /// content each time.
    /// </summary>
    public class CachedContentControl : ContentControl
    {
        /// <summary>
        /// Identifies the Cache dependency property.
        /// </summary>
        public static readonly DependencyProperty CacheProperty =
            DependencyProperty.Register(nameof(Cache), typeof(ObservableCollection<ContentPresenter>), typeof(CachedContentControl));

        /// <summary>
        /// Exposes the cache of older contents.
        /// </summary>
        public ObservableCollection<ContentPresenter> Cache
        {
            get
            {
                // Must lazy-initialize the cache because property initialization does
                // not work on UI elements.
                if (GetValue(CacheProperty) == null)
                {
                    // Each control gets its own collection here, which avoids one shared default
                    // instance across controls.
                    SetValue(CacheProperty, new ObservableCollection<ContentPresenter>());
                }

                return (ObservableCollection<ContentPresenter>)GetValue(CacheProperty);
            }
        }

        /// <summary>
        /// Handles new content: Toggle visibilities on the cached content
        /// presenters and create new presenter if needed.
        /// </summary>
        /// <param name="oldContent">The old content.</param>
        /// <param name="newContent">The new content.</param>
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);

            // Matching is by equality of Content, so a content shown before reuses its presenter
            // and keeps its rendered visuals.
            var result = Cache.FirstOrDefault(presenter => presenter.Content == newContent);
            if (result == null)
            {
                // A presenter is created only the first time a content appears, and the cache
                // never shrinks, so every content shown stays alive.
                result = NewPresenter(newContent);
                Cache.Add(result);
            }

            // All other presenters are collapsed so exactly one cached view is visible, e.g. with
            // three cached tabs two are collapsed.
            Cache.Where(presenter => !ReferenceEquals(presenter, result))
                .ForEach(presenter => presenter.Visibility = Visibility.Collapsed);
            result.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Creates a new ContentPresenter for the provided content.
        /// </summary>
        /// <param name="content">Content to be hosted.</param>
        /// <returns>New ContentPresenter.</returns>
        private ContentPresenter NewPresenter(object content)
        {
            // Alignment and template are copied once at creation; changing them later does not
            // reach presenters already cached.
            return new ContentPresenter
            {
                Content = content,
                HorizontalAlignment = HorizontalContentAlignment,
                VerticalAlignment = VerticalContentAlignment,
                ContentTemplate = ContentTemplate,
            };
        }
    }
}
