namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Zero means Fail, so a default or uninitialised value reads as failure.
    /// </summary>
    public enum UserStateTypes : byte
    {
        Fail = 0,
        NotActive = 1,
        Active = 2
    }
}
