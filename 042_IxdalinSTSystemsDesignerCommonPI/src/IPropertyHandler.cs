using System.Collections.Generic;
using System.Xml.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    /// <summary>
    /// Interface that is used to handle a property
    /// </summary>
    public interface IPropertyHandler
    {
        /// <summary>
        /// Given the category, technical and taxonomy nodes, returns a collection of PimItem objects continaing one object for each property value
        /// </summary>
        /// <param name="ctn">The article number</param>
        /// <param name="category">The category NOde</param>
        /// <param name="technical">The technical node</param>
        /// <param name="taxonomy">The taxonomy node</param>
        /// <returns>A collection of PimItem objects with one object for each value of the property to be handled</returns>
        IEnumerable<PimItem> HandleProperty(string ctn, XElement category, XElement technical, XElement taxonomy);
    }
}
