/*
 * Kinds of parent a device model records: system, panel, loop, unassigned.
 */
namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain
{
    public enum DeviceParentType
    {
        System,
        Panel,
        Loop,
        Unassigned
    }
}
