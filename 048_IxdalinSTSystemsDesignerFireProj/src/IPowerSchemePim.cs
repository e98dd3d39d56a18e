/*
 * Contract for reading current consumption, inrush and other decimal properties for a ctn, either
 * looked up directly or taken from PIM items the caller supplies.
 */
using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.Common.PIM;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
  public interface IPowerSchemePim
  {
    PowerSchemeCurrentData GetCurrentConsumption(string ctn);

    PowerSchemeCurrentData GetFromPimCurrentConsumptionData(IEnumerable<PimItem> pimData, string ctn);

    decimal GetInrush(string ctn);

    /// <summary>
    /// Because attributes is a params array, callers can pass any number of attribute names.
    /// </summary>
    decimal GetPropertyFromSet(IEnumerable<PimItem> pimData, params string[] attributes);

    decimal GetPimProperty(string ctn, string v, string fallbackProperty = null);
  }
}
