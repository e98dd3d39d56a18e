/*
 * Exception type with no members of its own: its constructors forward to Exception, and the
 * protected one lets [Serializable] deserialization rebuild it.
 */
using System;
using System.Runtime.Serialization;

namespace Ixdalin.Utilities
{
    [Serializable]
    public class IxdalinCriticalException : Exception
    {
        public IxdalinCriticalException() { }

        public IxdalinCriticalException(string msg) : base(msg) { }

        public IxdalinCriticalException(string msg, Exception inner) : base(msg, inner) { }

        protected IxdalinCriticalException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
