/*
 * Gives every service its own Autofac container. The constructor lists the modules to load, then
 * Build registers them and builds the container that derived services resolve from. Because each
 * derived service runs this constructor, every service instance holds a separate container.
 * Registrations marked SingleInstance are therefore shared only within that one container, not
 * across services.
 */
using Autofac;
using Autofac.Core;
using Ixdalin.ST.SystemsDesigner.Common.Model.Imp;
using Ixdalin.ST.SystemsDesigner.Common.Model.UI;
using Ixdalin.ST.SystemsDesigner.Common.Output.Imp;
using Ixdalin.ST.SystemsDesigner.Common.Output.UI;
using Ixdalin.ST.SystemsDesigner.Common.PIM.Imp;
using Ixdalin.ST.SystemsDesigner.Common.Projects.Imp;
using Ixdalin.ST.SystemsDesigner.Common.Projects.UI;
using Ixdalin.ST.SystemsDesigner.Common.UI;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;
using Ixdalin.ST.SystemsDesigner.Foundation;
using FoundationModule = Ixdalin.ST.SystemsDesigner.Foundation.Imp.Module;
using ModelUIModule = Ixdalin.ST.SystemsDesigner.Common.Model.UI.Module;
using ModelModule = Ixdalin.ST.SystemsDesigner.Common.Model.Imp.Module;
using PimModule = Ixdalin.ST.SystemsDesigner.Common.PIM.Imp.Module;
using ProjectUiModule = Ixdalin.ST.SystemsDesigner.Common.Projects.UI.Module;
using ProjectModule =Ixdalin.ST.SystemsDesigner.Common.Projects.Imp.Module;
using OutputModule = Ixdalin.ST.SystemsDesigner.Common.Output.Imp.Module;
using OutputUiModule = Ixdalin.ST.SystemsDesigner.Common.Output.UI.Module;
using FireModule = Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.Module;

namespace Ixdalin.ST.SystemsDesigner.API
{
    public class ServiceBase
    {
        /// <summary>
        /// Set by Build during construction; derived constructors can use it because the base
        /// constructor runs first.
        /// </summary>
        protected IContainer Container { get; set; }
        private IModule[] Modules { get; }

        public ServiceBase()
        {
            // Modules are registered in array order; when a service is registered more than once,
            // Autofac resolves the last registration by default.
            Modules = new IModule[]
            {
                new Module(),
                new FoundationModule(),
                new ModelModule(),
                new PimModule(),
                new ProjectModule(),
                new Common.UI.Module(),
                new ModelUIModule(),
                new ProjectUiModule(),
                new OutputModule(),
                new OutputUiModule(),
                new FireModule(),
                new Common.UI.Module()
            };
        
            Build();
        }

        private void Build()
        {
            var builder = new ContainerBuilder();
            Modules.ForEach(s => builder.RegisterModule(s));
            Container = builder.Build();
        }
    }
}
