/*
 * Declares a reader that builds a Project from the file at the given path.
 */
using Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model;

namespace Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC
{
    public interface IIFCReader
    {
        Project LoadProject(string filePath);
    }
}
