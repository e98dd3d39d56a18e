/*
 * Extends the auxiliary source shape with a zone name and a loop node, both settable.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
  internal interface IFppRepresentation : IAuxSourceRepresentation
  {
    string Zone { get; set; }

    Node Loop { get; set; }
  }
}
