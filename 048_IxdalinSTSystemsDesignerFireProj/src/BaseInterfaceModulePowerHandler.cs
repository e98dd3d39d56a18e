/*
 * Shared base for interface-module power handlers. It holds the model helper, error register,
 * localization, language, calculator and power-scheme data services as protected read-only fields
 * that subclasses such as ENOPowerHandler use.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    abstract class BaseInterfaceModulePowerHandler
    {
        protected readonly IModelHelper _helper;
        protected readonly IModelErrorRegister _modelErrorRegister;
        protected readonly ILocalizationService _localizationService;
        protected readonly ILanguageService _languageService;
        protected readonly PowerSchemeCalculator _calculator;
        protected readonly PowerSchemeDataService _data;

        /// <summary>
        /// Stores each service as passed, without checks, so a null argument fails only when a
        /// subclass uses it.
        /// </summary>
        protected BaseInterfaceModulePowerHandler(IModelHelper helper, IModelErrorRegister modelErrorRegister,
                                                  ILocalizationService localizationService,
                                                  ILanguageService languageService, PowerSchemeCalculator calculator,
                                                  PowerSchemeDataService data)
        {
            _helper = helper;
            _modelErrorRegister = modelErrorRegister;
            _localizationService = localizationService;
            _languageService = languageService;
            _calculator = calculator;
            _data = data;
        }

    }
}
