/*
 * Named root project that starts with an empty ProjectSystem.
 */
namespace Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model;

public class Project : BaseElement
{
	public ProjectSystem System { get; set; }

	public Project() => this.System = new ProjectSystem();
}
