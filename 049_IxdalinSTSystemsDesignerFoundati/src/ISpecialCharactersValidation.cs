namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Definition class of special character validation.
    /// </summary>
    public interface ISpecialCharactersValidation
    {
        /// <summary>
        /// Function to remove special character in input value.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <returns>Valid value.</returns>
        string RemoveSpecialCharacters(string value);
    }
}
