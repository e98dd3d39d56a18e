/*
 * Creates report builders from a language and a template path; Create also takes a grouping name
 * and a sheet name.
 */
using System;

namespace Ixdalin.ST.SystemsDesigner.Common.Output
{
    public interface IOutputReportBuilderFactory
    {
        IOutputReportBuilder Create(String language, String restGroupingName, String sheetName,
            String templateFilePath);

        IOutputReportBuilder CreateWordDocumentBuilder(String language, String templateFilePath);
    }
}
