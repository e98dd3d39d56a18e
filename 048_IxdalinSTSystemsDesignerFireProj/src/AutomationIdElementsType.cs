/*
 * Separates the networking main node, element and extension kinds used for automation identifiers.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
  public enum AutomationIdElementsType
  {
    NetworkingMainNode,
    NetworkingElement,
    NetworkingExtension
  }
}
