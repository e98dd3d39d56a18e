/*
 * Contract for power handlers: add a node's current data beneath an upstream node, or calculate
 * the data for a single node.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
  internal interface IPowerHandler
  {
    PowerSchemeCurrentData Add(Node node, InterfaceInfo interfaceInfo, Node upNode, PowerSchemeCurrent data);

    PowerSchemeCurrentData Calculate(Node node);
  }
}
