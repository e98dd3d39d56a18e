/*
 * Says whether an alarm depends on one device, several devices, or a mix of both.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
  internal enum AlarmDependencyEnum
  {
    OneDevice,
    MultipleDevices,
    Mix
  }
}
