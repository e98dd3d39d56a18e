/*
 * Exception that Bootstraper.Resolve throws when there is no root scope. It provides the four
 * standard exception constructors, including the serialization one.
 */
using System;
using System.Runtime.Serialization;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.IOC
{
    public class BootstraperNotStartedException : Exception
    {
        public BootstraperNotStartedException()
        {
        }

        public BootstraperNotStartedException(string message) : base(message)
        {
        }

        public BootstraperNotStartedException(string message, Exception innerException) : base(message,
            innerException)
        {
        }

        protected BootstraperNotStartedException(SerializationInfo info, StreamingContext context) : base(info,
            context)
        {
        }
    }
}
