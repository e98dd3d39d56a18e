namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// The SAP data provider.
    /// </summary>
    public interface ISAPDataProvider
    {
        /// <summary>
        /// Obtains the SAP data of specified node using specified language code.
        /// </summary>
        /// <param name="node">The current node.</param>
        /// <param name="languageCode">The current language code.</param>
        /// <returns>SAP data of specified node using specified language code.
        /// If data are not provided for specified language code <see langword="null"/> is returned.</returns>
        SAPItem Get(Node node, string languageCode);
    }
}
