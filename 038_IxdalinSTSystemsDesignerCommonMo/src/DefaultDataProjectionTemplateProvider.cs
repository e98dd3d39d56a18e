/*
 * Supplies one projection template, rebuilt on each read of Templates, whose id is the
 * AllElementsTemplate constant and whose display name is looked up with that same key in the
 * injected localization service. The template has fixed column and group keys.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp 
{
    internal class DefaultDataProjectionTemplateProvider : IProjectionTemplateProvider 
    {
        public const string AllElementsTemplate = "AllElementsTemplate";
        private readonly ILocalizationService _localizationService;

        public DefaultDataProjectionTemplateProvider(ILocalizationService localizationService)
        {
            _localizationService = localizationService;
        }

        /// <summary>
        /// A new array and template are built on every access, so the name comes from the
        /// localization service at the time of the read.
        /// </summary>
        public IEnumerable<ProjectionTemplate> Templates => new[]
        {
            new ProjectionTemplate
            {
                Id = AllElementsTemplate,
                Name = this._localizationService[AllElementsTemplate],
                Columns = new[] { "Lev1", "Lev2", "CTN", "FullName", "Count" },
                Groups = new[] { "Lev1", "Lev2", "Lev3", "Lev4" }
            }
        };
    }
}
