/*
 * Holds the settable DataModel and offers separate saves for the model and the data storage.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IDataModelProvider
    {
        DataModel Model { get; set; }

        void SaveModel();

        void SaveDataStorage();
    }
}
