namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// A message about a node that a storage validator changed while a model was loaded.
    /// </summary>
    public class NodeStorageError
    {
        public string ErrorMessage { get; set; }

        public ErrorTypes ErrorType { get; set; }
    }
}
