namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Definition of Configuration parameter.
    /// </summary>
    /// <typeparam name="T">Type of configuration</typeparam>
    public interface IConfigurationParameter<T> where T : new()
    {
        /// <summary>
        /// Value of Configuration paramter.
        /// </summary>
        T Value { get; }
    }
}
