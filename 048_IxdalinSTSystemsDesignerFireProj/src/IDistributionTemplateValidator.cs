/*
 * Contract that checks the content of a distribution Excel template and returns a
 * DistributionExcelInput as its result.
 */
using Ixdalin.ST.SystemsDesigner.Common.Projects;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
  public interface IDistributionTemplateValidator
  {
    DistributionExcelInput ValidateTemplateContent(DistributionExcelInput distributionExcelInput);
  }
}
