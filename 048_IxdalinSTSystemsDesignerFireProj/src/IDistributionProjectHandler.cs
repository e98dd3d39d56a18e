/*
 * Contract for the project lifecycle of a distribution run: settable runtime and taxonomy
 * services, creating a project from distribution input, removing products that were created but
 * are not needed for the distribution system, closing the project, and disposing of handlers
 * specific to distribution.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
  internal interface IDistributionProjectHandler
  {
    IRuntimeContext RuntimeContext { get; set; }

    IRuntimeHelper RuntimeHelper { get; set; }

    ITaxonomyPropertyService TaxonomyPropertyService { get; set; }

    Project InitProject(DistributionInput input);

    void CloseProject(Project project);

    void RemoveUnnecessaryProductsCreated(Project project, DistributionProduct distributionSystem);

    void DisposeDistributionSpecificHandlers();
  }
}
