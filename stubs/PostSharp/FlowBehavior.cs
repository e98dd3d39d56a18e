// Stand-in for PostSharp's PostSharp.Aspects.FlowBehavior (PostSharp is not served).
namespace PostSharp.Aspects
{
    /// <summary>
    /// Flow after an aspect handled a method's exception.
    /// </summary>
    public enum FlowBehavior
    {
        /// <summary>Not chosen: the exception is rethrown.</summary>
        Default,

        /// <summary>The exception is swallowed and the method returns normally.</summary>
        Continue,

        /// <summary>The exception is rethrown.</summary>
        RethrowException,
    }
}
