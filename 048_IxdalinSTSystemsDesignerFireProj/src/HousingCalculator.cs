using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Places the panel's rail modules on the rails of its housings: a module that is on no rail
    /// goes to the first rail with a free place; when no rail has one, the cheapest housing of the
    /// panel's housing interface is added (with the cheapest short rail when the housing brings
    /// none). Housings left without any module are removed, the first housing of the panel stays.
    /// Run through the runtime pipeline when a panel's configuration changes.
    /// </summary>
    public class HousingCalculator : IPipelineCalculator
    {
        private readonly IModelHelper _modelHelper;
        private readonly IRuntimeHelper _runtimeHelper;
        private readonly int _housingsToPanelId;
        private readonly int _shortRailToHousingId;
        private readonly int _longRailToHousingId;
        private readonly int _modulesToRailsId;

        public HousingCalculator(IModelHelper modelHelper, IRuntimeHelper runtimeHelper)
        {
            _modelHelper = modelHelper;
            _runtimeHelper = runtimeHelper;
            _housingsToPanelId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.HousingsToPanel);
            _shortRailToHousingId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.ShortRailToHousing);
            _longRailToHousingId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.LongRailToHousing);
            _modulesToRailsId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.ModulesToRails);
        }

        public void Calculate(Node node, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            if (!node.IsRooted || !node.Connections.TryGetValue(_housingsToPanelId, out var housingConnection))
            {
                return;
            }

            var modules = _modelHelper.GetChildren(node)
                .Where(s => IsModule(s) && s.Connections.ContainsKey(_modulesToRailsId))
                .ToList();

            foreach (var module in modules.Where(s => s.Connections[_modulesToRailsId].Nodes.Count == 0))
            {
                var rail = FindFreeRail(housingConnection.Nodes, module) ?? AddHousingWithRail(node, housingConnection, module, context);
                if (rail != null)
                {
                    _runtimeHelper.Connect(module, module.Connections[_modulesToRailsId].InterfaceInfo, rail, context);
                }
            }

            foreach (var housing in housingConnection.Nodes.Skip(1).Where(s => !Rails(s).Any(r => r.Connections[_modulesToRailsId].Nodes.Count > 0)).ToList())
            {
                _runtimeHelper.Remove(housing, context);
            }
        }

        private bool IsModule(Node node)
        {
            return node.ProductInfo?.DownInterfaces != null && node.ProductInfo.DownInterfaces.Any(s => s.Id == _modulesToRailsId);
        }

        private IEnumerable<Node> Rails(Node housing)
        {
            return new[] { _shortRailToHousingId, _longRailToHousingId }
                .Where(housing.Connections.ContainsKey)
                .SelectMany(s => housing.Connections[s].Nodes);
        }

        private Node FindFreeRail(IEnumerable<Node> housings, Node module)
        {
            return housings.SelectMany(Rails).FirstOrDefault(rail =>
                rail.Connections.TryGetValue(_modulesToRailsId, out var onRail)
                && onRail.InterfaceInfo.Products.Contains(module.ProductInfo)
                && onRail.Nodes.Sum(s => s.Count) + module.Count <= onRail.InterfaceInfo.Multiplicity);
        }

        private Node AddHousingWithRail(Node panel, Connection housingConnection, Node module, SearchContext context)
        {
            var housingProduct = housingConnection.InterfaceInfo.Products.OrderBy(s => s.Model.Price).FirstOrDefault();
            if (housingProduct == null)
            {
                return null;
            }

            var housing = _runtimeHelper.CreateNewAndConnect(housingProduct, 1, housingConnection.InterfaceInfo, panel, context);
            var rail = FindFreeRail(new[] { housing }, module);
            if (rail == null && housing.Connections.TryGetValue(_shortRailToHousingId, out var railConnection))
            {
                var railProduct = railConnection.InterfaceInfo.Products.OrderBy(s => s.Model.Price).FirstOrDefault();
                if (railProduct != null)
                {
                    _runtimeHelper.CreateNewAndConnect(railProduct, 1, railConnection.InterfaceInfo, housing, context);
                    rail = FindFreeRail(new[] { housing }, module);
                }
            }

            return rail;
        }
    }
}
