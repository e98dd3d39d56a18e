using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Ixdalin.Utilities
{
    public static class ObjectCopy
    {
        /// <summary>
        /// Deep copy of a [Serializable] object graph, so that changing the copy leaves the
        /// original as it was.
        /// </summary>
        public static object Copy(object source)
        {
            if (source == null)
                return null;

            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, source);
                stream.Position = 0;
                return formatter.Deserialize(stream);
            }
        }
    }
}
