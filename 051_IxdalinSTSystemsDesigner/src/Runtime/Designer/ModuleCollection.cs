/*
 * Lists the Autofac modules whose registrations make up the designer's container, and
 * Bootstrapper.Build registers each of them in array order. Because the property has an
 * initializer, every ModuleCollection instance creates new module objects.
 */
namespace Ixdalin.ST.SystemsDesigner.Runtime.Designer
{
    #region Using

    using Autofac.Core;

    #endregion

    internal class ModuleCollection
    {
        #region Properties

        public IModule[] Modules { get; } =
        {
            new Foundation.Imp.Module(),
            new Common.Model.Imp.Module(),
            new Common.PIM.Imp.Module(),
            new Common.Output.Imp.Module(),
            new Common.Projects.Imp.Module(),
            new Common.UI.Module(),
            new Common.Model.UI.Module(),
            new Common.Application.UI.Module(),
            new Common.Projects.UI.Module(),
            new Common.Output.UI.Module(),
            new Fire.Projects.UI.Module()
        };

        #endregion
    }
}
