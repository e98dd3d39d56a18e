/*
 * Holds one AutoCAD command name as a shared string constant.
 */
namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.CAD
{
    public static class AutoCadCommands
    {
        public const string Properties = "PROPERTIES";
    }
}
