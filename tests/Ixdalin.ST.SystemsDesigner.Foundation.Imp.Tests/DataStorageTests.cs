using System.IO;
using Autofac;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp.Tests
{
    public class DataStorageTests
    {
        [Fact]
        public void WithoutAProductPackageEveryPartIsEmpty()
        {
            using (var container = FoundationContainer.Build())
            {
                var storage = container.Resolve<IDataStorage>();
                Assert.False(File.Exists(Path.Combine(storage.PackageFolder, "Package.dat")));

                using (var reader = new StreamReader(storage["PIM/PimModel.json"]))
                {
                    Assert.Equal(string.Empty, reader.ReadToEnd());
                }
            }
        }
    }
}
