/*
 * Fills in the runtime behaviour of every product interface that has none. It matches the model's
 * behaviour name against the supplied behaviours by class name, and falls back to a default entry.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    using System.Collections.Generic;
    using System.Linq;

    using Ixdalin.ST.SystemsDesigner.Foundation;

    internal class RuntimeInitializer
    {
        public RuntimeInitializer(IInfoModelProvider provider, IEnumerable<IRuntimeInterfaceBehavior> behaviors, IEnumerable<IRuntimeService> services)
        {
            var model = provider.Model;
            // Keys are class names, so two supplied behaviours of the same class make ToDictionary
            // throw.
            var runtimeBehaviors = behaviors.ToDictionary(s => s.GetType().Name, s => s);

            model.Products.SelectMany(s => s.Interfaces.Values)
                .ForEach(
                         s =>
                         {
                             if (s.Behavior == null)
                             {
                                 if (s.Model.Behavior != null)
                                 {
                                     // A model behaviour named Bus looks up BusInterfaceBehavior;
                                     // a missing key throws KeyNotFoundException.
                                     s.Behavior = runtimeBehaviors[s.Model.Behavior + "InterfaceBehavior"];
                                 }
                                 else
                                 {
                                     s.Behavior = runtimeBehaviors["DefaultRuntimeInterfaceBehavior"];
                                 }
                             }
                         });
        }
    }
}
