namespace Ixdalin.ST.SystemsDesigner.Common.Registration
{
    /// <summary>
    /// Provides system information required for registration
    /// </summary>
    public interface ISystemInformationProvider
    {
        /// <summary>
        /// Identifies this computer for registration.
        /// </summary>
        string ComputerSignature { get; }
    }
}
