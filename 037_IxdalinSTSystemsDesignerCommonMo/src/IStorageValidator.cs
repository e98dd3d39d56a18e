namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// Adjusts loaded storage to project rules before use.
    /// </summary>
    public interface IStorageValidator
    {
        /// <summary>
        /// Modifies the storage to match the specific task specific requirements. E.g. making <see cref="IGeneralSettingsModel"/> read only. 
        /// </summary>
        /// <param name="storage">Stored to be validated</param>
        /// <param name="context">The runtime context.</param>
        /// <returns><see cref="Storage"/> which satisfies project specific requirements.</returns>
        Storage ValidateStorage(Storage storage, IRuntimeContext context);
    }
}
