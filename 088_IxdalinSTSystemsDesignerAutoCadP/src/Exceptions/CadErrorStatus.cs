namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting.Exceptions
{
    /// <summary>
    /// CAD errors the plug-in reports to its callers. The values are those of the CAD host's
    /// ErrorStatus (stubs/AutoCAD), so a host status converts by a cast.
    /// </summary>
    public enum CadErrorStatus
    {
        FileNotFound = 400,
        OnLockedLayer = 402,
        LockViolation = 403,
        InvalidDwgVersion = 433
    }
}
