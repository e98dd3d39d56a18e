using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Interface for the serializer to be exposed
    /// </summary>
    public interface ISerializer
    {
        /// <summary>
        /// Serializes a given object into the string format
        /// </summary>
        /// <typeparam name="T">Type to be serialized</typeparam>
        /// <param name="value">Value to be serialized</param>
        /// <param name="indended">Set true, if indentation is required</param>
        /// <returns>Returns the serialized content</returns>
        string Serialize<T>(T value, bool indended);

        /// <summary>
        /// Deserializes the given string into the given type
        /// </summary>
        /// <typeparam name="T">Type in which the string should be desterilised.</typeparam>
        /// <param name="value">Serilized string</param>
        /// <returns>Returns the deserialized value</returns>
        T Deserialize<T>(string value);

        /// <summary>
        /// Serializes the given object into the given type.
        /// </summary>
        /// <param name="type">type to be serialized.</param>
        /// <param name="value">value to be set</param>
        /// <param name="indended">Sets true, if indentation is required</param>
        /// <returns>Returns the serialized content</returns>
        string Serialize(Type type, object value, bool indended);

        /// <summary>
        /// Deserializes the given string into the given type
        /// </summary>
        /// <param name="type">type to be desterilised.</param>
        /// <param name="value">Serilized string</param>
        /// <returns>Returns the deserialized value</returns>
        object Deserialize(Type type, string value);
    }
}
