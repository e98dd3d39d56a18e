/*
 * Creates the mounting product a node needs. The choice between the rack and the standard-or-DIN
 * mounting interface depends on the installation parameter of the node connected on the USF
 * require-tree interface. The first product listed for the chosen interface is created once and
 * connected through the small-mounting require-tree interface. All interface ids, and the
 * small-mounting interface object, are resolved once in the constructor.
 */
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
   internal class FrameUniversalMountingInterfaceBehavior : IRuntimeInterfaceBehavior
   {
      private readonly IRuntimeHelper _runtimeHelper;
      private readonly int _usfRequireTreeInterfaceId;
      private readonly int _frameUniversalMountingRackInterfaceId;
      private readonly int _frameUniversalMountingStandardOrDinInterfaceId;
      private readonly InterfaceInfo _smallMountingRequireTree;

      public FrameUniversalMountingInterfaceBehavior(IRuntimeHelper runtimeHelper, IModelHelper modelHelper)
      {
         ArgumentChecker.ThrowIfNullFast(runtimeHelper);
         ArgumentChecker.ThrowIfNullFast(modelHelper);

         _runtimeHelper = runtimeHelper;
         _usfRequireTreeInterfaceId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.UsfRequireTreeInterface);
         _frameUniversalMountingRackInterfaceId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.FrameUniversalMountingRackInterface);
         _frameUniversalMountingStandardOrDinInterfaceId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.FrameUniversalMountingStandardOrDinInterface);
         // First() throws when no interface carries this name, so construction fails if the model
         // lacks it.
         _smallMountingRequireTree = modelHelper.GetInterfaceByName(FireModelDefinitions.SmallMountingRequireTreeInterface).First();
      }

      public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
      {
         ArgumentChecker.ThrowIfNullFast(node);

         // Requires at least one node on the USF require-tree connection, since First() throws
         // otherwise. Only an exact match with the rack value selects the rack interface; any
         // other value, including null, selects standard-or-DIN.
         int frameUniversalMountingInterfaceId = node.Connections[_usfRequireTreeInterfaceId].Nodes.First()
            .PropertyBag.GetProperty<string>(FireModelDefinitions.InstallationParametersProperty) ==
                                                 FireModelDefinitions.RackInstallationParameterValue
            ? _frameUniversalMountingRackInterfaceId
            : _frameUniversalMountingStandardOrDinInterfaceId;

         // The node must already hold a connection on the chosen interface, and that interface
         // must list at least one product.
         var requiredProduct = node.Connections[frameUniversalMountingInterfaceId].InterfaceInfo.Products.First();
         // Exactly one instance of the product is created and attached through the small-mounting
         // interface, and the method then reports success unconditionally.
         _runtimeHelper.CreateNewAndConnect(requiredProduct, 1, _smallMountingRequireTree, node, context);

         return true;
      }
   }
}
