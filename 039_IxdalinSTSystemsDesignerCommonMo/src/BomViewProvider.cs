using System;
using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.UI
{
    /// <summary>
    /// A default bom view provider based on WPF. 
    /// </summary>
    /// <seealso cref="IBomViewProvider" />
    public class BomViewProvider : IBomViewProvider, IDisposable
    {
        /// <summary>
        /// The view model.
        /// </summary>
        private readonly BomDetailedViewModel _view;

        /// <summary>
        /// The configuration view model.
        /// </summary>
        private readonly BomConfigurator _configurator;

        /// <summary>
        /// False until disposed
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="BomViewProvider"/> class.
        /// </summary>
        /// <param name="service">The service in use. Shall not be <c>null</c>.</param>
        /// <param name="exporter">The exporter in use. Shall not be <c>null</c>.</param>
        /// <param name="context">The runtime context. Shall not be <c>null</c>.</param>
        /// <param name="languageService">The language service. Shall not be <c>null</c>.</param>
        /// <param name="bomTemplates">The bom templates to use.</param>
        public BomViewProvider(IBomService service, IBomExporter exporter, IRuntimeContext context, 
            ILanguageService languageService, IEnumerable<Lazy<IBomTemplate, OrderedMetadata>> bomTemplates)
        {
            // The view model is built first because the configurator subscribes to it and reads
            // its current template in its constructor.
            _view = new BomDetailedViewModel(service, context, bomTemplates);
            // The same service is shared by both objects, so the template and the language set
            // through one are seen by the other.
            _configurator = new BomConfigurator(service, exporter, languageService, _view);
        }

        /// <summary>
        /// Gets the instance of the view.
        /// </summary>
        /// <value>The main view instance.</value>
        public object BomView => _view;

        /// <summary>
        /// Gets the instance of the configurator.
        /// </summary>
        /// <value>The configurator instance.</value>
        public object BomConfigurator => _configurator;

        /// <inheritdoc/>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and (optionally) managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources;
        /// <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing after the first.
            if (!_disposed)
            {
                if (disposing)
                {
                    // Only the configurator is disposed here. It holds the subscriptions to the
                    // language service and to the document entries.
                    _configurator.Dispose();
                }

                _disposed = true;
            }
        }
    }
}
