namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Zero means Fail, so a default or uninitialised value reads as failure.
    /// </summary>
    public enum UserStateTypes : byte
    {
        Fail = 0,
        NotActive = 1,
        Active = 2,

        /// <summary>
        /// What a system-user state query holds until the panel answers: no state, that is Fail.
        /// </summary>
        LOGOUT = Fail
    }
}
