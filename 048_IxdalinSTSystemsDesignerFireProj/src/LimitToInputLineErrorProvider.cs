/*
 * A subclass of LimitToInputLineInterfaceErrorProvider that adds nothing and passes both
 * constructor arguments unchanged to its base.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class LimitToInputLineErrorProvider : LimitToInputLineInterfaceErrorProvider
    {
        public LimitToInputLineErrorProvider(IModelHelper helper, IProductNameHander productNameHandler)
            : base(helper, productNameHandler)
        {
        }
    }
}
