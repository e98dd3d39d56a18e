namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    using System;

    /// <summary>
    /// Thrown by <see cref="SvgIconParser"/> for icon markup it cannot turn into icon parts.
    /// </summary>
    [Serializable]
    public sealed class SvgIconParserException : Exception
    {
        public SvgIconParserException(string message)
            : base(message)
        {
        }
    }
}
