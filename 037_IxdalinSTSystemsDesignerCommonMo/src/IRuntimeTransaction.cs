/*
 * Declares a disposable transaction handle, usable in a using block, that exposes its name and
 * search context.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;

    public interface IRuntimeTransaction : IDisposable
    {
        SearchContext Context { get; }

        string Name { get; }
    }
}
