namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// A saved model: its nodes, the root first.
    /// </summary>
    public class Storage
    {
        public NodeStorage[] Nodes { get; set; } = new NodeStorage[0];
    }
}
