namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    /// <summary>
    /// Names a preinstalled resource file (relative to the photos folder); registered with
    /// <c>NamedMetadata</c> so that <see cref="CategoryIconDataProvider"/> finds it by name.
    /// </summary>
    public class ResourceFileRegistrator
    {
        public ResourceFileRegistrator(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; }
    }
}
