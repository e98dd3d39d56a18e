/*
 * Availability filter rule that also observes runtime property changes and undo.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IAvailabilityFilterPropertyRule : IAvailabilityFilterRule, IRuntimeChangeUndoObserver, IRuntimeChangePropertyObserver
    {
        string[] PropertiesToSubscribe { get; }
    }
}
