/*
 * Outcome flag for results; Failure is the zero value, so an unset ResultCode reads as Failure.
 */
namespace Ixdalin.Ace.VisitorManagement.Common.Enums
{
    public enum ResultCode
    {
        Failure,
        Success
    }
}
