/*
 * A serializable exception type with the standard constructors: empty, message, message plus inner
 * exception, and deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace Ixdalin.RcpProxy
{
    [Serializable]
    public class RcpProxyException : Exception
    {
        public RcpProxyException( string message )
            : base(message)
        {
        }

        public RcpProxyException( string message, Exception innerException )
            : base(message, innerException)
        {
        }

        public RcpProxyException()
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data; together with the Serializable attribute,
        /// this lets the exception be deserialized.
        /// </summary>
        protected RcpProxyException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
    }
}
