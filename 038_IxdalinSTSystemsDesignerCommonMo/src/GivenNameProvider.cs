/*
 * Assigns, validates and scopes the GivenName property of products that carry a NamedProducts
 * attribute. A default name uses the localized attribute text as a format string, filled with the
 * lowest index not yet taken by a node of the same product kind under the root. Initialize names
 * new nodes; while loading, it only re-checks the stored name's length. When a node is replaced,
 * GiveName renames it only if the old name still follows the default pattern and the two products'
 * formats differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model.Imp.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class GivenNameProvider : IGivenNameProvider, IPropertyInitializer, IPropertyValidator, IPropertyScopeProvider
    {
        /// <summary>
        /// Names longer than this raise a warning; a null name passes.
        /// </summary>
        private const int MaxNameLength = 45;
        private ILocalizationService _localizationService;
        private IModelErrorRegister _modelErrorRegister;
        private IModelHelper _helper;
        private readonly IRuntimeHelper _runtimeHelper;
        private readonly IRuntime _runtime;

        /// <summary>
        /// Attribute id looked up once in the constructor and reused for every attribute read
        /// below.
        /// </summary>
        private int _namedProductsAttribute;

        public GivenNameProvider(ILocalizationService localizationService, IModelErrorRegister modelErrorRegister, 
                                 IModelHelper helper, IRuntimeHelper runtimeHelper, IRuntime runtime)
        {
            _localizationService = localizationService;
            _modelErrorRegister = modelErrorRegister;
            _helper = helper;
            _runtimeHelper = runtimeHelper;
            _runtime = runtime;

            _namedProductsAttribute = _helper.GetAttributeId("NamedProducts");
        }

        public IEnumerable<ProductInfo> GetScope(PropertyDefinition definition)
        {
            // Only scoped products that carry the name attribute are in scope for this property.
            return _helper.ScopedProducts.Where(s => SupportsName(s));
        }

        public bool ValidateValue(Node node, PropertyDefinition propertyDefinition, ref object value)
        {
            ArgumentChecker.ThrowIfNullFast(propertyDefinition);

            var name = (string)value;

            if (name != null && name.Length > MaxNameLength)
            {
                // The error flags include ResetToDefaultValue, and false is returned for the
                // too-long name.
                _modelErrorRegister.Register(node, propertyDefinition.PropertyId, nameof(GivenNameProvider),
                    string.Format(Resources.StringTooLongWarningMessage, MaxNameLength), ErrorTypes.Model | ErrorTypes.Warning | ErrorTypes.ResetToDefaultValue);

                return false;
            }

            // A valid name clears any error this provider registered for the node, keyed by the
            // provider's type name.
            _modelErrorRegister.Unregister(node, nameof(GivenNameProvider));
            return true;
        }

        public string GiveName(Node node, Node oldNode = null)
        {
            ArgumentChecker.ThrowIfNullFast(node);

            string name = null;

            // With no old node this is a fresh naming; with one, renaming happens only when
            // IsRenameRequired agrees. Null is returned when nothing was assigned.
            if (SupportsName(node.ProductInfo) && ((oldNode == null) || IsRenameRequired(node, oldNode)))
            {
                name = GetName(node);

                if (name != null)
                {
                    // The name is written into the property bag and also returned to the caller.
                    node.PropertyBag.SetProperty("GivenName", name);
                }
            }

            return name;
        }

        public void Initialize(Node node, PropertyDefinition propertyDefinition, bool loading, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(propertyDefinition);

            if (!loading)
            {
                GiveName(node);
            }
            else
            {
                // During loading the stored value is only checked, so the length warning is
                // registered or cleared; the boolean result is not used.
                var value = propertyDefinition.Getter.GetValue(node, propertyDefinition);

                ValidateValue(node, propertyDefinition, ref value);
            }
        }

        private bool IsRenameRequired(Node newNode, Node oldNode)
        {
            // A user-entered name on the old node is kept. Otherwise a rename is needed only when
            // the two products' localized formats differ.
            return !IsNameAssignedByUser(oldNode) && 
                   GetNameFormat(oldNode.ProductInfo) != GetNameFormat(newNode.ProductInfo);
        }

        /// <summary>
        /// Checks if product name is assigned by user.
        /// </summary>
        /// <param name="node">Node</param>
        /// <returns><code>true</code> if name is assigned or not </returns>
        private bool IsNameAssignedByUser(Node node)
        {
            // Builds the default name this node would receive now and compares the stored
            // GivenName against its pattern. A missing default or a missing stored name counts as
            // not user-assigned.
            var name = GetName(node);
            
            if (name == null)
            {
                return false;
            }
            
            var newName = (string)node.PropertyBag.GetProperty("GivenName");

            if (newName == null)
            {
                return false;
            }

            return !IsMatchedDefaultName(newName, name);
        }
        
        /// <summary>
        /// Checks if the new name is matched to the pattern providing by the default value function <paramref name="defaultValue"/>
        /// </summary>
        /// <param name="newName">new name</param>
        /// <param name="defaultValue">Default value</param>
        /// <returns><code>true</code> if the new name is matched</returns>
        private bool IsMatchedDefaultName(string newName, string defaultValue)
        {
            // Example: 'Panel 7' against the default 'Panel 1' splits into two words each, the
            // last word is all digits and 'Panel' matches, so it counts as a default name.
            // 'Panel', 'Panel 7a' and 'Main Panel 7' do not.
            var newNames = newName.Split(' ');
            var defaultValues = defaultValue.Split(' ');

            if (newNames.Length < 2 || newNames.Length != defaultValues.Length)
            {
                return false;
            }

            if (!newNames[newNames.Length - 1].All(char.IsDigit))
            {
                return false;
            }

            for (var i = 0; i < newNames.Length - 1; i++)
            {
                if (newNames[i] != defaultValues[i])
                {
                    return false;
                }
            }

            return true;
        }

        private string GetName(Node node)
        {
            var product = node.ProductInfo;

            if (SupportsName(product))
            {
                var format = GetNameFormat(product);
                var index = 1;

                // A format without a placeholder formats to itself, so it is returned as is with
                // no numbering. Example: 'Controller' with index 1 stays 'Controller'.
                if (string.Format(format, index).Equals(format, StringComparison.Ordinal))
                {
                    return format;
                }

                // Example: format 'Panel {0}' with 'Panel 1' and 'Panel 2' taken yields 'Panel 3'.
                // If 'Panel 1' is free, that gap is filled first. The loop ends because the set of
                // taken names is finite.
                var sameNames = GetSameProductNames(product);

                string name;
                
                while (true)
                {
                    name = string.Format(format, index);

                    if (!sameNames.Contains(name))
                    {
                        break;
                    }

                    index++;
                }

                return name;
            }

            return null;
        }

        private string GetNameFormat(ProductInfo productInfo)
        {
            // Returns null when the product lacks the attribute; otherwise the attribute value
            // serves as the key into the localization service.
            if (!productInfo.Attributes.TryGet(_namedProductsAttribute, out string translatedString))
            {
                return null;
            }

            return _localizationService[translatedString];
        }

        private HashSet<string> GetSameProductNames(ProductInfo product)
        {
            var attribute = product.Attributes[_namedProductsAttribute];
            // Collects the GivenName of each node that GetChildren returns for the runtime root
            // whose raw attribute value equals this product's. Nodes without a name are skipped.
            return new HashSet<string>(_helper.GetChildren(_runtime.Root).Where(s => attribute == s.ProductInfo.Attributes[_namedProductsAttribute])
                                                .Select(s => s.PropertyBag.GetProperty<string>("GivenName")).Where(s => s != null));
        }

        private bool SupportsName(ProductInfo product)
        {
            return product.Attributes.ContainsString(_namedProductsAttribute);
        }
    }
}
