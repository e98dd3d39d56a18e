/*
 * Contract for drawing exporters: check whether a format is supported, build an output file name
 * from project name, suffix and format, export a model asynchronously, and expose progress.
 */
using System.Threading.Tasks;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Output.UI;

public interface IDrawingExporter
{
    IProgressReporter ProgressReporter { get; }
    string GenerateOutputFileName(string projectName, string suffixName, string format);
    Task<bool> ExportAsync(IDrawingModel model, string format, string outputFileName);
    bool SupportFormat(string format);
}
