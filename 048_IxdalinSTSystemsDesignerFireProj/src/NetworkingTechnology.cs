/*
 * Networking technology choices, including automatic selection, none, and an unknown value.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
  public enum NetworkingTechnology
  {
    Automatic,
    EthCopper,
    Can,
    EthFoc,
    None,
    Unknown
  }
}
