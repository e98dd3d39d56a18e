/*
 * Holds a settable ResourceManager, which can be given at construction; the default constructor
 * leaves it null.
 */
using System.Resources;

namespace Ixdalin.ST.SystemsDesigner.Foundation;

public class ResourceRegistrator
{
	public ResourceRegistrator()
	{
	}

	public ResourceRegistrator(ResourceManager resourceManager)
	{
		ResourceManager = resourceManager;
	}

	public ResourceManager ResourceManager { get; set; }
}
