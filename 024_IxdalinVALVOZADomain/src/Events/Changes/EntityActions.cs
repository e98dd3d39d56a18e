/*
 * Names the three kinds of change an entity can undergo: created, updated or deleted.
 */
namespace Ixdalin.VALVOZA.Domain.Events.Changes
{
    public enum EntityActions
    {
        Created,
        Updated,
        Deleted
    }
}
