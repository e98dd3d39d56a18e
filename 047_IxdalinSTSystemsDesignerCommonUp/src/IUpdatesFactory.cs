/*
 * Turns update data into an entry object of any type.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Updater
{
    public interface IUpdatesFactory
    {
        object CreateUpdateEntry(UpdateDataDTO data);
    }
}
