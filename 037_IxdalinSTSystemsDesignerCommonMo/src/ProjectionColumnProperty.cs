/*
 * Projection column for a single property; its header is that property's display name in the
 * service's current language and is read again on each access.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class ProjectionColumnProperty : ProjectionColumn
    {
        public override string DisplayName
        {
            get
            {
                return this.Property.Definition.Definition.DisplayNameProvider.GetDisplayName(this.Service.LanguageCode);
            }
        }

        public ProjectionPropertyDefinition Property { get; set; }
    }
}
