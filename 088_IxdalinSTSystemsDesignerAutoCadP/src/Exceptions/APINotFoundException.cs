/*
 * Exception type with the four standard constructors, thrown by AssemblyResolver's handler when
 * loading an SSD assembly from the install Bin folder fails, with that failure as the inner
 * exception.
 */
using System;
using System.Runtime.Serialization;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting.Exceptions
{
    public class APINotFoundException : Exception
    {
        public APINotFoundException()
        {
        }
        public APINotFoundException(string message)
            : base(message)
        {
        }
        public APINotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected APINotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
