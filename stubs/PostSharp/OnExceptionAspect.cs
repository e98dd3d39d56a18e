// Stand-in for PostSharp's PostSharp.Aspects.OnExceptionAspect (PostSharp is not served). A plain attribute: nothing
// weaves it into the marked methods; whoever handles a method's exception may call OnException itself.
using System;

namespace PostSharp.Aspects
{
    /// <summary>
    /// Base of an aspect that is told about an exception thrown by the method it marks.
    /// </summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property, AllowMultiple = true)]
    public abstract class OnExceptionAspect : Attribute
    {
        /// <summary>
        /// Called with the failed method, its exception and the flow the caller should take afterwards.
        /// </summary>
        public virtual void OnException(MethodExecutionArgs args)
        {
        }
    }
}
