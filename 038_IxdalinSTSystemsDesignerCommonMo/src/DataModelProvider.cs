/*
 * Holds one DataModel that is loaded on first access. Model.json in a Resources folder one level
 * above the assembly directory takes precedence; the data storage entry of the same name is used
 * only when that file is absent. The model can be written back either to that file or into the
 * storage entry.
 */
using System.IO;
using System.Reflection;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    public class DataModelProvider : IDataModelProvider
    {
        private const string ModelFileName = "Model.json";
        private const string Subfolder = @"..\Resources";

        private DataModel _model;
        private IStreamSerializer _serializer;
        private IDataStorage _dataStorage;

        public DataModelProvider(IStreamSerializer serializer, IDataStorage dataStorage)
        {
            _serializer = serializer;
            _dataStorage = dataStorage;
        }

        public DataModel Model
        {
            get
            {
                EnsureModelLoaded();
                return _model;
            }
            // Setting the model skips loading; setting null makes the next read load again.
            set { _model = value; }
        }

        public void SaveModel()
        {
            var model = Model; // used to ensure model is inited
            // File.Create overwrites an existing file or creates a new one.
            using (var stream = File.Create(GetPath()))
            {
                _serializer.Serialize(stream, model, true);
            }
        }

        public void SaveDataStorage()
        {
            var model = Model; // loaded before the stored copy is truncated
            using (var stream = _dataStorage[ModelFileName])
            {
                // Truncating first keeps bytes of a longer earlier model from trailing the new
                // data.
                stream.SetLength(0);
                _serializer.Serialize(stream, model, false);
            }
        }

        private void EnsureModelLoaded()
        {
            if (_model == null)
            {
                if (File.Exists(GetPath()))
                {
                    using (var stream = File.OpenRead(GetPath()))
                    {
                        _model = _serializer.Deserialize<DataModel>(stream);
                    }
                }
                else
                {
                    using (var stream = _dataStorage[ModelFileName])
                    {
                        _model = _serializer.Deserialize<DataModel>(stream);
                    }
                }
            }
        }

        private string GetPath()
        {
            var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // For example, an assembly in C:\App\bin gives C:\App\bin\..\Resources\Model.json,
            // which resolves to C:\App\Resources\Model.json.
            return Path.Combine(Path.Combine(path, Subfolder), ModelFileName);
        }
    }
}
