/*
 * Resolves localized error text for a model property or interface, falling back to the generic
 * unknown-calculation-error resource. The interface/property overload tries three localization
 * keys, from most to least specific. The two node overloads instead use custom providers named in
 * an "ErrorMessageProvider" attribute and match them by their runtime type name. Interface lookups
 * go through TryGetCustom, which caches the result per interface id, including the case where no
 * provider is found.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp;

using System;
using System.Collections.Generic;
using System.Linq;

using Foundation;

/// <summary>
/// Provides error messages.
/// </summary>
internal class ErrorMessageProvider : IErrorMessageProvider
{
    private const string ErrorSuffix = "_ErrorMessage";
    private const string PartsSeparator = "_";
    /// <summary>
    /// One attribute value can name several property providers, e.g. "A;B" splits into "A" and "B".
    /// </summary>
    private const char ProvidersSeparator = ';';
    private readonly ILocalizationService _localizationService;
    private readonly IEnumerable<ICustomPropertyErrorMessageProvider> _customPropertyProviders;
    private readonly IEnumerable<ICustomInterfaceErrorMessageProvider> _customInterfaceProviders;
    private readonly int _errorMessageProviderAttribute;
    /// <summary>
    /// Maps an interface id to its resolved provider; a null value records that the interface has
    /// no provider attribute, so later calls skip the attribute lookup.
    /// </summary>
    private readonly Dictionary<int, ICustomInterfaceErrorMessageProvider> _cache = new Dictionary<int, ICustomInterfaceErrorMessageProvider>();

    public ErrorMessageProvider(ILocalizationService localizationService, IEnumerable<ICustomPropertyErrorMessageProvider> customPropertyProviders, IEnumerable<ICustomInterfaceErrorMessageProvider> customInterfaceProviders, IModelHelper helper)
    {
        this._localizationService = localizationService;
        this._customPropertyProviders = customPropertyProviders;
        this._customInterfaceProviders = customInterfaceProviders;
        // The attribute id is resolved once here and shared by the node overload below and by
        // TryGetCustom.
        this._errorMessageProviderAttribute = helper.GetAttributeId("ErrorMessageProvider");
    }

    /// <inheritdoc />
    public string GetMessage(InterfaceInfo interfaceInfo, string propertyId)
    {
        // Example: model name "Bus" and property "Voltage" try "Bus_Voltage_ErrorMessage", then
        // "Voltage_ErrorMessage", then "Bus_ErrorMessage"; a null argument skips every key that
        // needs it.
        if (interfaceInfo != null && propertyId != null && this._localizationService.TryGet(interfaceInfo.Model.Name + PartsSeparator + propertyId + ErrorSuffix, out var text))
        {
            return text;
        }

        if (propertyId != null && this._localizationService.TryGet(propertyId + ErrorSuffix, out var text2))
        {
            return text2;
        }

        if (interfaceInfo != null && this._localizationService.TryGet(interfaceInfo.Model.Name + ErrorSuffix, out var text3))
        {
            return text3;
        }

        return TextResources.Resources.UnknownCalculationError;
    }

    /// <inheritdoc />
    public string GetMessage(Node node, InterfaceInfo interfaceInfo)
    {
        if (interfaceInfo != null && this.TryGetCustom(interfaceInfo, out var provider))
        {
            return provider.GetMessage(node, interfaceInfo);
        }

        // Reached when interfaceInfo is null or the interface has no provider attribute; there is
        // no localized fallback here.
        throw new InvalidOperationException();
    }

    /// <inheritdoc />
    public string GetMessage(Node node, string propertyId)
    {
        ArgumentChecker.ThrowIfNullFast(node);
        var text = node.ProductInfo.Attributes[this._errorMessageProviderAttribute];
        if (text != null)
        {
            string[] errorProviders = text.Split(ProvidersSeparator);

            // Candidates are tried in the order of the injected sequence, not the order in the
            // attribute. Evaluation is lazy, so it stops at the first non-null message. If every
            // candidate returns null, the generic text is used.
            return this._customPropertyProviders
                .Where((ICustomPropertyErrorMessageProvider p) => errorProviders.Contains(p.GetType().Name))
                .Select(p => p.GetMessage(node, propertyId))
                .FirstOrDefault((string m) => m != null) ?? TextResources.Resources.UnknownCalculationError;
        }

        return TextResources.Resources.UnknownCalculationError;
    }

    /// <summary>
    /// Try to get the custom implementation of an <see cref="ICustomInterfaceErrorMessageProvider"/>.
    /// </summary>
    /// <param name="interfaceInfo"> The related interface info. </param>
    /// <param name="provider"> null or specific provider. </param>
    /// <returns> True if the provider found. </returns>
    private bool TryGetCustom(InterfaceInfo interfaceInfo, out ICustomInterfaceErrorMessageProvider provider)
    {
        // A cached null returns false without checking the attributes again.
        if (this._cache.TryGetValue(interfaceInfo.Id, out provider))
        {
            return provider != null;
        }

        if (interfaceInfo.Attributes.TryGet(this._errorMessageProviderAttribute, out string handler))
        {
            // First throws InvalidOperationException when no injected provider has that type name;
            // nothing is cached then, so the next call tries again.
            provider = this._customInterfaceProviders.First((ICustomInterfaceErrorMessageProvider s) => s.GetType().Name == handler);
            this._cache[interfaceInfo.Id] = provider;
            return true;
        }

        this._cache[interfaceInfo.Id] = null;
        return false;
    }
}
