/*
 * Contract that returns the size a node's view needs, given a ModelTreeViewMeasurer.
 */
using System.Windows;
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
  public interface INodeViewMeasurer
  {
    Size Measure(Node node, ModelTreeViewMeasurer measurer);
  }
}
