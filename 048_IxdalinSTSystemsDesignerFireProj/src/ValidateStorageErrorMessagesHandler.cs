/*
 * Turns storage-validation errors stored in a node's "ValidateStorageErrors" property into model
 * error entries when that property is initialized. It then clears the property.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    public class ValidateStorageErrorMessagesHandler : IPropertyInitializer
    {
        public ValidateStorageErrorMessagesHandler(IModelErrorRegister modelErrorRegister, IRuntimeChangeController runtimeChangeController)
        {
            ArgumentChecker.ThrowIfNullFast(runtimeChangeController);

            _modelErrorRegister = modelErrorRegister;
        }

        public void Initialize(Node node, PropertyDefinition propertyDefinition, bool loading, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(node);

            // A null or empty set registers nothing and leaves the property untouched.
            var validateStorageErrors = node.PropertyBag.GetProperty<HashSet<NodeStorageError>>("ValidateStorageErrors");
            if (validateStorageErrors != null && validateStorageErrors.Any())
            {
                foreach (var nodeStorageError in validateStorageErrors)
                {
                    // Every entry uses the same property and source ids, and only the message and
                    // error type vary. Iteration order follows the HashSet, so it is not defined.
                    _modelErrorRegister.Register(node, propertyId: "ValidateStorageErrors", sourceId: nameof(ValidateStorageErrorMessagesHandler), message: nodeStorageError.ErrorMessage, type: nodeStorageError.ErrorType);
                }

                // Delete the ValidateStorageErrors so that the errors are not registered again.
                node.PropertyBag.SetProperty("ValidateStorageErrors", null);
            }
        }

        private readonly IModelErrorRegister _modelErrorRegister;

    }
}
