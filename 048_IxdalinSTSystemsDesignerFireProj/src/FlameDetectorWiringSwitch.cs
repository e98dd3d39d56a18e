/*
 * Registers as a runtime service that observes connection and property changes, but takes no
 * action. The constructor stores no dependency and subscribes to nothing, and both callbacks and
 * Rebuild return without touching the model.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class FlameDetectorWiringSwitch : IRuntimeService, IRuntimeChangeConnectionObserver, IRuntimeChangePropertyObserver
    {
        
        /// <summary>
        /// The dependencies are accepted here but not kept.
        /// </summary>
        public FlameDetectorWiringSwitch(IModelHelper modelHelper, IRuntimeHelper runtimeHelper, IPropertyService propertyService, IRuntimeChangeController changeController)
        {
           
        }

        /// <inheritdoc />
        public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
        {
            
        }

        /// <inheritdoc />
        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            
        }

        private void Rebuild(Node node, SearchContext context)
        {
            
        }
    }
}
