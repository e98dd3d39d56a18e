/*
 * Classifies where a synchronization error arose, among four sources.
 */
namespace Ixdalin.VALVOZA.Domain.Events.Synchronization
{
    public enum SynchronizationErrorType
    {
        PanelError,
        PanelRequestError,
        DatabaseError,
        ValvozaError
    }
}
