/*
 * Contract that returns the size a decorator needs for a node, given a ModelTreeViewMeasurer.
 */
using System.Windows;
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
  public interface IDecoratorMeasurer
  {
    Size Measure(Node node, ModelTreeViewMeasurer measurer);
  }
}
