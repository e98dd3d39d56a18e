/*
 * Exception that carries a CadErrorStatus alongside its message and inner exception; the status
 * can also be changed after construction.
 */
using System;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting.Exceptions
{
    public class CadException : Exception
    {
        public CadErrorStatus ErrorStatus { get; set; }

        public CadException(CadErrorStatus errorStatus, string message, Exception innerException) : base(message,
            innerException)
        {
            ErrorStatus = errorStatus;
        }
    }
}
