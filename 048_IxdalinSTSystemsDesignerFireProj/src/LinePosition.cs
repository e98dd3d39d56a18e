/*
 * Positions for a line: first or last, each either visible or hidden, or a single hidden element.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
  public enum LinePosition
  {
    FirstPositionHidden,
    FirstPositionVisible,
    LastPositionHidden,
    LastPositionVisible,
    OnlyOneElementHidden,
  }
}
