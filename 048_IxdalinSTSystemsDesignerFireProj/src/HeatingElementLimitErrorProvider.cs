/*
 * Builds the heating element limit error text by inserting the interface's multiplicity into a
 * resource string. The property-based overload always throws InvalidOperationException, so this
 * provider serves only interface-based errors.
 */
using System;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
  internal class HeatingElementLimitErrorProvider : ICustomErrorMessageProvider
  {
    public string GetMessage(Node node, InterfaceInfo interfaceInfo)
    {
      ArgumentChecker.ThrowIfNullFast(interfaceInfo);
      return string.Format(Resources.HeatingElementLimitError, (object) interfaceInfo.Multiplicity);
    }

    public string GetMessage(Node node, string propertyId)
    {
      throw new InvalidOperationException();
    }
  }
}
