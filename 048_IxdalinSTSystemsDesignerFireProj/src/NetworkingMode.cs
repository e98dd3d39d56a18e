/*
 * Networking mode choices: automatic, multi-mode, single-mode, or none at all.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
  public enum NetworkingMode
  {
    Automatic,
    MultiMode,
    SingleMode,
    None
  }
}
