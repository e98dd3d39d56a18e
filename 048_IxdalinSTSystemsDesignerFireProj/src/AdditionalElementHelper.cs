/*
 * Finds the lines that hang on the same module interface as a given line and carry the same
 * product, by resolving the line's parent module and the interface linking them.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class AdditionalElementHelper
	{
		private readonly IModelHelper _modelHelper;
		public AdditionalElementHelper(IModelHelper modelHelper)
		{
			this._modelHelper = modelHelper;
		}
		internal List<Node> GetSisterLines(Node line)
		{
			Node module = this._modelHelper.GetParent(line, out InterfaceInfo lineToModule);
			return this.GetSisterLines(module, lineToModule, line);
		}
		private List<Node> GetSisterLines(Node module, InterfaceInfo lineToModule, Node line)
		{
			return module[lineToModule.Model.Name].Where(c => c.ProductInfo.Id == line.ProductInfo.Id).ToList();
		}
	}
}
