/*
 * Declares a writer that saves the given Project data to a file path.
 */
using Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model;

namespace Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC
{
    public interface IIFCWriter
    {
        void SaveProject(string filePath, Project projectData);
    }
}
