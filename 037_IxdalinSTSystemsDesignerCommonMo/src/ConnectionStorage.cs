namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// A saved connection: the interface and the storage ids of the connected nodes, in order.
    /// </summary>
    public class ConnectionStorage
    {
        public int InterfaceId { get; set; }

        public int[] Nodes { get; set; } = new int[0];
    }
}
