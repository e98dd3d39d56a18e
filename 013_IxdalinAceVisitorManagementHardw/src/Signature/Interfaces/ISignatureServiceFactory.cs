namespace Ixdalin.Ace.VisitorManagement.Interfaces
{
    public interface ISignatureServiceFactory
    {
        /// <summary>
        /// The first available signature pad, or null when there is none.
        /// </summary>
        ISignatureService GetService();
    }
}
