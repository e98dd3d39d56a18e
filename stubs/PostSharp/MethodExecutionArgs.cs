// Stand-in for PostSharp's PostSharp.Aspects.MethodExecutionArgs (PostSharp is not served): the members its callers use.
using System;
using System.Reflection;

namespace PostSharp.Aspects
{
    /// <summary>
    /// The method an aspect handles, its exception and the flow chosen by the aspect.
    /// </summary>
    public class MethodExecutionArgs
    {
        /// <summary>The method that threw.</summary>
        public MethodBase Method { get; set; }

        /// <summary>The exception the method threw.</summary>
        public Exception Exception { get; set; }

        /// <summary>What happens after the aspect ran; <see cref="FlowBehavior.Default"/> until the aspect sets it.</summary>
        public FlowBehavior FlowBehavior { get; set; }
    }
}
