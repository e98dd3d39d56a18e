using System.IO;
using Autofac;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp.Tests
{
    public class FileServiceTests
    {
        [Fact]
        public void FilesAreWrittenMovedReadAndDeletedInTheUserStore()
        {
            using (var container = FoundationContainer.Build())
            {
                var files = container.Resolve<IFileService>();
                using (var handler = files.CreateStreamHandler("Tests/first.txt", FileMode.Create, FileAccess.Write))
                using (var writer = new StreamWriter(handler.Stream))
                {
                    writer.Write("content");
                }

                files.Move("Tests/first.txt", "Tests/second.txt");
                using (var reader = new StreamReader(files.Create("Tests/second.txt", FileMode.Open, FileAccess.Read)))
                {
                    Assert.Equal("content", reader.ReadToEnd());
                }

                files.Delete("Tests/second.txt");
                files.Delete("Tests/second.txt");
                using (var stream = files.Create("Tests/second.txt", FileMode.OpenOrCreate, FileAccess.Read))
                {
                    Assert.Equal(0, stream.Length);
                }

                files.Delete("Tests/second.txt");
            }
        }
    }
}
