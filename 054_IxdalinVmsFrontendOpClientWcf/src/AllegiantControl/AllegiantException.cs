/*
 * Exception type for Allegiant control errors, offering the standard message and inner-exception
 * constructors.
 */
using System;
using System.Runtime.Serialization;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.AllegiantControl
{
    [Serializable]
    public class AllegiantException : Exception
    {
        #region Constructors

        public AllegiantException()
        {
        }

        public AllegiantException(string message) : base(message)
        {
        }

        public AllegiantException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Rebuilds the exception from SerializationInfo during deserialization, which the
        /// Serializable attribute relies on.
        /// </summary>
        protected AllegiantException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion
    }
}
