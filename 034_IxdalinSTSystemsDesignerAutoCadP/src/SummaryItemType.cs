/*
 * Kinds of summary entry: system, panel, loop or device.
 */
namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain
{
    public enum SummaryItemType
    {
        System,
        Panel,
        Loop,
        Device
    }
}
