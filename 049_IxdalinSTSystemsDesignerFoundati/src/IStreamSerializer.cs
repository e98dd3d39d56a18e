using System.IO;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Interface for the stram serializer
    /// </summary>
    public interface IStreamSerializer
    {
        /// <summary>
        /// Serializes a given object into the stream format
        /// </summary>
        /// <typeparam name="T">Type to be serialized</typeparam>
        /// <param name="stream">Stream to which the value has to be serialized.</param>
        /// <param name="value">Value to be serialized</param>
        /// <param name="indended">Set true, if indentation is required</param>
        void Serialize<T>(Stream stream, T value, bool indended);

        /// <summary>
        /// Deserializes the given stream into the given type
        /// </summary>
        /// <typeparam name="T">Type in which the string should be desterilised.</typeparam>
        /// <param name="stream">Serilized stream</param>
        /// <returns>Returns the deserialized value</returns>
        T Deserialize<T>(Stream stream);
    }
}
