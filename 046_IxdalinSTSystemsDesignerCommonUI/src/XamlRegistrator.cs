using Autofac;
using Autofac.Builder;

namespace Ixdalin.ST.SystemsDesigner.Common.UI
{
    /// <summary>
    /// A XAML resource dictionary of a module's assembly that the application merges into its
    /// resources at start (views, data templates, styles); Resource is its pack URI.
    /// </summary>
    public class XamlRegistrator
    {
        public XamlRegistrator(string resource)
        {
            Resource = resource;
        }

        public string Resource { get; private set; }
    }

    public static class XamlRegistratorExtension
    {
        /// <summary>
        /// Registers the dictionary at <paramref name="path"/> (relative to the project) of the
        /// module's own assembly.
        /// </summary>
        public static IRegistrationBuilder<XamlRegistrator, SimpleActivatorData, SingleRegistrationStyle> RegisterXaml(
            this ContainerBuilder builder, Autofac.Module module, string path)
        {
            var resource = $"pack://application:,,,/{module.GetType().Assembly.GetName().Name};component/{path}";
            return builder.Register(c => new XamlRegistrator(resource));
        }
    }
}
