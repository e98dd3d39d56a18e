namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    ///  The validator for the values
    /// </summary>
    public interface IStaticValuesValidator
    {
        /// <summary>
        /// Validates the value.
        /// </summary>
        /// <param name="value">
        /// The wanted value.
        /// </param>
        void ValidateValue(ref object value);
    }
}
