using System.Globalization;
using System.Windows.Controls;

using Ixdalin.ST.SystemsDesigner.Common.UI.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.DataValidation
{
    /// <summary>
    /// The name validation rule for project name.
    /// </summary>
    public class ProjectNameValidationRule : ValidationRule
    {
        /// <summary>
        /// Validates if the value is null or empty.
        /// </summary>
        /// <param name="value">The name.</param>
        /// <param name="cultureInfo">Current culture info.</param>
        /// <returns>Validation result.</returns>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Any non-string value, including null, fails with no error message.
            if (value is string)
            {
                // Only null or an empty string fails; a name of just spaces passes.
                return string.IsNullOrEmpty((string)value)
                    ? new ValidationResult(false, Resources.ProjectEmptyNameValidationError)
                    : new ValidationResult(true, null);
            }

            return new ValidationResult(false, null);
        }
    }
}
