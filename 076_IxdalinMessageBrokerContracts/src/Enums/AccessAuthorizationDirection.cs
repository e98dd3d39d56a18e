/*
 * Enumerates access authorization directions; Unknown takes the default value zero.
 */
namespace Ixdalin.MessageBroker.Contracts.Enums
{
    public enum AccessAuthorizationDirection
    {
        Unknown,
        In,
        Out,
        InAndOut
    }
}
