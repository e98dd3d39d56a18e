/*
 * Declares running with arguments, activation, opening a project from a file path, and closing.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Application
{
    public interface IApplication
    {
        void Run(string[] args);
        /// <summary>
        /// The args parameter defaults to null, so callers may pass nothing.
        /// </summary>
        void Activate(string[] args = null);
        void OpenProjectFromFile(string file);

        void CloseApplication();
    }
}
