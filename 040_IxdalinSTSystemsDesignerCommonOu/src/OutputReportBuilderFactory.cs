/*
 * Hands out report builders. Create returns an OutputReportBuilder for sheet templates, and
 * CreateWordDocumentBuilder returns a WordDocumentBuilder for Word templates; each call returns a
 * new builder.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Output.Imp
{
    using Ixdalin.ST.SystemsDesigner.Common.Output;

    internal class OutputReportBuilderFactory : IOutputReportBuilderFactory
    {
        public IOutputReportBuilder Create(string language, string restGroupingName, string sheetName, string templateFilePath)
        {
            // OutputReportBuilder takes the template path as its second argument, so the arguments
            // are reordered here.
            return new OutputReportBuilder(language, templateFilePath, restGroupingName, sheetName);
        }

        public IOutputReportBuilder CreateWordDocumentBuilder(string language, string templateFilePath)
        {
            return new WordDocumentBuilder(language, templateFilePath);
        }
    }
}
