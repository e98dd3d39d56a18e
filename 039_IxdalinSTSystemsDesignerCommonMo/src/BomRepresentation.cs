using System.ComponentModel;
using Ixdalin.ST.SystemsDesigner.Common.UI;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.UI
{
    /// <summary>
    /// Provide a container for Bom pages to be added to a <see cref="IProjectConfigurationPage"/>.
    /// </summary>
    /// <seealso cref="IProject"/>
    /// <seealso cref="IProjectConfigurationView"/>
    public class BomRepresentation : IProjectConfigurationView, INotifyPropertyChanged
    {
        /// <summary>
        /// The bom service
        /// </summary>
        private readonly IBomService _bomService;

        /// <summary>
        /// This is changed only through SetActive.
        /// </summary>
        private bool _isActive;

        /// <summary>
        /// Initializes a new instance of the <see cref="BomRepresentation"/> class.
        /// </summary>
        /// <param name="bomService">The Bom service. Cannot be <c>Null</c>. The caller has to make sure the value is valid.</param>
        /// <param name="bomViewProvider">Instance to create bom views. Cannot be <c>Null</c>.</param>
        public BomRepresentation(IBomService bomService, IBomViewProvider bomViewProvider)
        {
            // Only the provider is checked, because it is dereferenced on the next lines. The
            // service is stored as given.
            ArgumentChecker.ThrowIfNullFast(bomViewProvider);

            _bomService = bomService;
            // Both contents are read once here. Later changes on the provider are not reflected.
            MainContent = bomViewProvider.BomView;
            SideContent = bomViewProvider.BomConfigurator;
        }

        /// <summary>
        /// Occurs when a property changed.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Gets the name of the of the page this representation is displaying.
        /// </summary>
        /// <value>
        /// Name of the page.
        /// </value>
        /// <remarks>
        /// <para>This name is reused to create objects that are visually connected to the original
        /// page like the node in the left navigation panel.</para>
        /// <para>Should therefore reflect the name of the wanted selectable page or section.
        /// Newly provided values for update are ignored.</para>
        /// </remarks>
        public string Name => "BomView";

        /// <summary>
        /// Gets the name of the page the representation should display as title in the representation.
        /// </summary>
        /// <value>
        /// Display name of the page.
        /// </value>
        /// <remarks>
        /// <para>This name is reused to create objects that are visually connected to the original
        /// page like the node in the left navigation panel.</para>
        /// <para>Should therefore reflect the name of the wanted selectable page or section.
        /// Newly provided values for update are ignored.</para>
        /// </remarks>
        public string DisplayName => TextResources.Resources.BomViewTitle;

        /// <summary>
        /// Gets the content display in the main area.
        /// </summary>
        /// <value>
        /// The object to be displayed in the main content control.
        /// </value>
        /// <remarks>The content could be a value type. The renderer is responsible for converting
        /// the content where needed. </remarks>
        public object MainContent { get; }

        /// <summary>
        /// Gets the content display in the side area.
        /// </summary>
        /// <value>
        /// The object to be displayed in the side content control.
        /// </value>
        /// <remarks>The content could be a value type. The renderer is responsible for converting
        /// the content where needed. </remarks>
        public object? SideContent { get; }

        /// <summary>
        /// Gets the service instance associated with the view representation the way shared between
        /// views.
        /// </summary>
        /// <value>
        /// The service instance. Can be <c>null</c>.
        /// </value>
        /// <remarks>
        /// <para>
        /// If <see cref="Service"/> is different from <c>null</c>, it is guaranteed to be
        /// <see cref="IBindable"/> too.
        /// <see cref="ITool"/> guarantees that service are bound to the same project for as long as a
        /// view exist that uses this service.
        /// If you call <see cref="ITool.UpdateProjectService"/> to update service and views with
        /// a new project, the views with become invalid, the service will become <c>null</c> and
        /// the services will start to point to the new project.
        /// </para>
        /// </remarks>
        public object Service => _bomService;

        /// <summary>
        /// Gets or sets a value indicating whether this representation is active.
        /// </summary>
        /// <value>
        ///   <c>true</c> if active; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>Used from UI to set state.</remarks>
        /// <seealso cref="SetActive(bool)"/>
        public bool Active
        {
            get => _isActive;

            // The assigned value is discarded. The setter only re-raises Active so that bindings
            // re-read the stored flag. Only SetActive changes the state.
            set => this.Notify(PropertyChanged, nameof(Active));
        }

        /// <summary>
        /// Gets a value indicating whether this representation has a separator attached.
        /// </summary>
        /// <value>
        ///   <c>true</c> if has a separator attached; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>This information is used by some renderers (currently Chimera) to add some
        /// visual separation.</remarks>
        public bool HasSeparator => false;

        /// <summary>
        /// Sets if this view is active or not.
        /// </summary>
        /// <param name="active">if set to <c>true</c> the view becomes active.</param>
        /// <seealso cref="Active"/>
        public void SetActive(bool active)
        {
            // The flag is stored before notifying so that handlers read the new value. A
            // notification is raised even when the value does not change.
            _isActive = active;
            this.Notify(PropertyChanged, nameof(Active));
        }

        /// <summary>
        /// Determines whether it is allowed to switch away from this view.
        /// </summary>
        /// <returns>Indicating whether the switch is allowed or not.</returns>
        public bool CanSwitch()
        {
            // Switching away is always allowed, since this view holds no pending edits to confirm.
            return true;
        }
    }
}
