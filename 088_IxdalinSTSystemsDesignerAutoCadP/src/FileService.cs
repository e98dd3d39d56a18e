/*
 * Reads a whole text file located relative to the folder of the executing assembly, logging the
 * error and returning a message string when the file is missing.
 */
using System.IO;
using System.Reflection;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting
{
    public class FileService : IFileService
    {
        readonly ILogService _logService;

        public FileService(ILogService logService)
        {
            _logService = logService;
        }

        public string ReadTextFile(string path)
        {
            // The base is the folder holding this assembly, not the current directory:
            // "Templates\a.txt" becomes "<assembly folder>\Templates\a.txt", and a rooted path
            // replaces the base entirely.
            var location = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var dllPath = Path.Combine(location, path);

            try
            {
                using var sr = new StreamReader(dllPath);
                return sr.ReadToEnd();
            }
            catch(FileNotFoundException fnfEx)
            {
                _logService.Error(fnfEx, fnfEx.Message);
                return $"File '{path}' was not found.";
            }
        }
    }
}
