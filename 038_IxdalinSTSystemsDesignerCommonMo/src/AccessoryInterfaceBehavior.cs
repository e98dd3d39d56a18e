/*
 * Satisfies an accessory interface's backlog by handing the node, the interface, this behavior
 * object and the runtime helper to the taxonomy property service, and returns that service's
 * result unchanged. It keeps no state beyond the two injected services.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;

#nullable enable
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp;

public class AccessoryInterfaceBehavior : IRuntimeInterfaceBehavior
{
  private ITaxonomyPropertyService _taxonomyPropertyService;
  private IRuntimeHelper _runtimeHelper;

  public AccessoryInterfaceBehavior(ITaxonomyPropertyService taxonomyPropertyService, IRuntimeHelper runtimeHelper)
  {
    this._taxonomyPropertyService = taxonomyPropertyService;
    this._runtimeHelper = runtimeHelper;
  }

  public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context) => this._taxonomyPropertyService.SatisfyBacklog(node, interfaceInfo, (IRuntimeInterfaceBehavior) this, this._runtimeHelper, context);
}
