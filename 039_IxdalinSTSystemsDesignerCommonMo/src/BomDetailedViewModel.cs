using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.UI
{
    /// <summary>
    /// Represents the view model of the bill of material (BOM) feature.
    /// </summary>
    /// <seealso cref="IBomService"/>
    public class BomDetailedViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The bom service.
        /// </summary>
        private readonly IBomService _service;

        /// <summary>
        /// The runtime context
        /// </summary>
        private readonly IRuntimeContext _context;

        /// <summary>
        /// Initializes a new instance of the <see cref="BomDetailedViewModel"/> class.
        /// </summary>
        /// <param name="service">The service. Cannot be <c>Null</c>. The caller has to make sure the value is valid.</param>
        /// <param name="context">The context. Cannot be <c>Null</c>. The caller has to make sure the value is valid.</param>
        /// <param name="bomTemplates">The bom templates to use.</param>
        public BomDetailedViewModel(IBomService service, IRuntimeContext context, IEnumerable<Lazy<IBomTemplate, OrderedMetadata>> bomTemplates)
        {
            _service = service;
            _context = context;
            // Templates are sorted by their metadata Order, and reading Value creates every lazy
            // template at this point. ToList fixes the order once.
            Templates = bomTemplates.OrderBy(l => l.Metadata.Order).Select(l => l.Value).ToList();
            // First throws when no template is supplied, so at least one must be registered. The
            // template is written into the shared service.
            CurrentTemplate = Templates.First();
        }

        /// <summary>
        /// Occurs when a property changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Gets the service.
        /// </summary>
        /// <value>
        ///   The service.
        /// </value>
        /// <remarks>
        ///   <para>The value is guaranteed to be valid.</para>
        /// </remarks>
        public IBomService Service => _service;

        /// <summary>
        /// Gets the runtime context.
        /// </summary>
        /// <value>
        /// The runtime context.
        /// </value>
        /// <remarks>
        ///   <para>The value is guaranteed to be valid.</para>
        /// </remarks>
        public IRuntimeContext Context => _context;

        /// <summary>
        /// Gets or sets the current template of the bill of material.
        /// </summary>
        /// <value>
        /// The current template of the bill of material.
        /// </value>
        public IBomTemplate CurrentTemplate
        {
            // The template lives in the service, which is shared with the configurator.
            get => Service.CurrentTemplate;

            set
            {
                // There is no equality check, so assigning the same template still notifies and
                // resets the configurator's document selection.
                Service.CurrentTemplate = value;
                this.Notify(PropertyChanged, nameof(CurrentTemplate));
            }
        }

        /// <summary>
        /// Get the list of available templates.
        /// </summary>
        /// <value>
        /// The templates.
        /// </value>
        public IEnumerable<IBomTemplate> Templates { get; }

        /// <summary>
        /// Rebuilds the view. To be called in case of model changes.
        /// </summary>
        public void Rebuild()
        {
            // The service rebuilds before the notifications, so bindings read the rebuilt state.
            Service.Rebuild();

            this.Notify(PropertyChanged, nameof(Service));
            this.Notify(PropertyChanged, nameof(Context));
            // This notification also makes the configurator reset its export type and document
            // list.
            this.Notify(PropertyChanged, nameof(CurrentTemplate));
        }
    }
}
