namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// Adds the "redundant" suffix to the name of a node's product when the node is redundant.
    /// </summary>
    public interface IRedundantSuffixProvider
    {
        string JoinSuffix(Node node, string taxonomy, string languageCode = null);
    }
}
