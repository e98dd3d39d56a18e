using System;
using System.IO;
using Xunit;
using ManifestFile = Ixdalin.Utilities.Manifest.Manifest;

namespace Ixdalin.Utilities.Tests
{
    public class ManifestTests : IDisposable
    {
        private readonly string directory = Path.Combine(Path.GetTempPath(), "manifest-" + Guid.NewGuid().ToString("N"));

        public ManifestTests()
        {
            Directory.CreateDirectory(directory);
            File.WriteAllText(Path.Combine(directory, "a.cfg"), "alpha");
            File.WriteAllText(Path.Combine(directory, "b.cfg"), "beta");
        }

        public void Dispose() => Directory.Delete(directory, true);

        private bool Verify(ManifestFile manifest)
        {
            using (var reader = new StreamReader(Path.Combine(directory, "Manifest.MD5")))
            {
                return manifest.VerifyManifest(directory, reader);
            }
        }

        [Fact]
        public void ManifestOfAFolderVerifiesUntilAFileChangesAndThenNamesThatFile()
        {
            var manifest = new ManifestFile();
            manifest.MakeManifest(directory);
            Assert.True(Verify(manifest));

            File.WriteAllText(Path.Combine(directory, "b.cfg"), "changed");
            Assert.False(Verify(manifest));

            manifest.SetSearchPattern(".*", new DateTime(0), ManifestFile.MNFST_UNVERIFIED_FILES);
            Assert.Equal("b.cfg", manifest.GetFirst().Filename);
            Assert.Null(manifest.GetNext());
        }

        [Fact]
        public void ExtraFilesOnlyFindsFilesTheManifestDoesNotList()
        {
            var manifest = new ManifestFile();
            manifest.MakeManifest(directory);
            File.WriteAllText(Path.Combine(directory, "c.cfg"), "new");
            Assert.False(Verify(manifest));

            manifest.SetSearchPattern(".*", new DateTime(0), ManifestFile.MNFST_EXTRA_FILES_ONLY);
            Assert.Equal("c.cfg", manifest.GetFirst().Filename);
            Assert.Null(manifest.GetNext());
        }

        [Fact]
        public void UnchangedFilesWithFractionalWriteTimesAreTheSameAge()
        {
            File.SetLastWriteTime(Path.Combine(directory, "a.cfg"), new DateTime(2024, 5, 6, 7, 8, 9, 500));
            var manifest = new ManifestFile();
            manifest.MakeManifest(directory);
            Assert.True(Verify(manifest));

            manifest.SetSearchPattern(@"a\.cfg", new DateTime(0), ManifestFile.MNFST_TIME_MASK);
            Assert.Equal("a.cfg", manifest.GetFirst()?.Filename);
        }

        [Fact]
        public void SearchBeforeVerifyIsRefused()
        {
            Assert.Throws<Exception>(() => new ManifestFile().SetSearchPattern(".*", new DateTime(0), ManifestFile.MNFST_NO_FLAGS));
        }
    }
}
