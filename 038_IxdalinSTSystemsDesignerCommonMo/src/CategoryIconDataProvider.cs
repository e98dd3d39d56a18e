/*
 * Returns icon bytes for a name. The first lazy registrator whose metadata name matches supplies a
 * relative file path, which is joined to a photos folder located relative to the executing
 * assembly and then read whole. Every miss returns an empty array rather than null: no matching
 * registrator, no file at that path, or an IOException, which is logged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class CategoryIconDataProvider : ICategoryIconDataProvider
    {
        private const string PreinstalledPhotosFolder = @"..\Resources\Photos";

        private readonly IFileService _fileService;
        private readonly IErrorRegistry _errors;
        private readonly IEnumerable<Lazy<ResourceFileRegistrator, NamedMetadata>> _resourceFileRegistrators;

        private readonly string _photosDirectory;

        public CategoryIconDataProvider(IFileService fileService, IErrorRegistry errors, IEnumerable<Lazy<ResourceFileRegistrator, NamedMetadata>> resourceFileRegistrators)
        {
            _fileService = fileService;
            _errors = errors;
            _resourceFileRegistrators = resourceFileRegistrators;

            // Computed once: the assembly's directory joined with ..\Resources\Photos, one level
            // up from it.
            _photosDirectory = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), PreinstalledPhotosFolder);
        }

        public byte[] GetIcon(string name)
        {
            var registrator = _resourceFileRegistrators.FirstOrDefault(lazy => lazy.Metadata.Name == name);

            if (registrator != null)
            {
                // Only the matched lazy entry is asked for its value; the other registrators are
                // not touched.
                var filePath = registrator.Value.FilePath;
                var iconFilePath = Path.Combine(_photosDirectory, filePath);
                if (File.Exists(iconFilePath))
                {
                    try
                    {
                        using (var stream = new FileStream(iconFilePath, FileMode.Open, FileAccess.Read))
                        {
                            var data = new byte[stream.Length];
                            stream.Read(data, 0, (int)stream.Length);
                            return data;
                        }
                    }
                    catch (IOException iex)
                    {
                        // Wrapping the message in a Lazy defers building the exception text until
                        // the log reads it.
                        var info = new Lazy<string>(() => $"Error while reading file from disk: {iex}");
                        _errors.Log.Error(info);
                    }
                }
            }

            return new byte[0];
        }
    }
}
