namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    ///  The interface ILocalizedRules.
    /// </summary>
    public interface ILocalizedRules
    {
        /// <summary>
        /// Determines whether the specified rule is a valid regular expression.
        /// </summary>
        /// <param name="rule">The rule.</param>
        /// <param name="country">The country.</param>
        /// <returns><c>true</c> if the specified rule is valid; otherwise, <c>false</c>.</returns>
        bool IsValid(string rule, string country);

        /// <summary>
        /// Determines whether the specified rule is a valid regular expression.
        /// </summary>
        /// <param name="rule">The rule.</param>
        /// <returns><c>true</c> if the specified rule is valid; otherwise, <c>false</c>.</returns>
        bool IsValid(string rule);
    }
}
