/*
 * Holds all PimItems grouped by Ctn, loaded lazily from PimModel.json on first use and written
 * back on request. The model is read from a Resources\PIM folder beside the assembly when that
 * file exists, otherwise from the data storage under "PIM/". Saving always goes to the data
 * storage.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    public class ProductInfoStorageProvider : IProductInfoStorageProvider
    {
        private const string ResourcesFolder = @"..\Resources";

        private const string PIMFolder = "PIM";
        private const string TaxonomyFile = "taxonomy.json";
        private const string PIMModelFile = "PimModel.json";

        private IStreamSerializer _serializer;
        private Dictionary<string, List<PimItem>> _items;
        private IDataStorage _dataStorage;

        public ProductInfoStorageProvider(
            IStreamSerializer serializer,
            IDataStorage dataStorage
        )
        {
            _serializer = serializer;
            _dataStorage = dataStorage;
        }

        public IEnumerable<PimItem> Items => (_items ??= LoadModel()).Values.SelectMany(v => v);

        public List<PimItem> this[
            string ctn
        ]
        {
            get
            {
                _items ??= LoadModel();

                // An unknown ctn gets a fresh empty list that is not kept, so adding to it stores
                // nothing.
                return _items.TryGetValue(ctn, out var item) ? item : new List<PimItem>();
            }
        }

        public void SaveDataStorage()
        {
            _items ??= LoadModel();
            using var stream = _dataStorage[$"{PIMFolder}/{PIMModelFile}"];

            // Truncating first stops a shorter model from leaving old bytes at the end of the
            // stream.
            stream.SetLength(0);
            // Items flattens the lists in _items on each read, so changes made to those lists are
            // written.
            _serializer.Serialize(stream, Items, false);
        }

        private Dictionary<string, List<PimItem>> LoadModel()
        {
            var items = ReadFile(PIMModelFile);
            Dictionary<string, List<PimItem>> result = [];

            // Items keep their file order within each Ctn group.
            foreach (var item in items)
            {
                if (!result.ContainsKey(item.Ctn))
                {
                    result[item.Ctn] = [];
                }

                result[item.Ctn]
                    .Add(item);
            }

            return result;
        }

        private IEnumerable<PimItem> ReadFile(
            string filename
        )
        {
            IEnumerable<PimItem> result;

            var path = Path.Combine(
                Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                ResourcesFolder,
                PIMFolder,
                filename
            );

            // The file beside the assembly takes precedence over the data storage copy, even when
            // that copy was written by SaveDataStorage.
            if (File.Exists(path))
            {
                using var file = File.OpenRead(path);
                result = _serializer.Deserialize<IEnumerable<PimItem>>(file);
            }
            else
            {
                result = _serializer.Deserialize<IEnumerable<PimItem>>(_dataStorage[$"{PIMFolder}/{filename}"]);
            }

            return result;
        }
    }
}
