/*
 * A subscription that ends through Unsubscribe or disposal.
 */
using System;

namespace Ixdalin.Utilities
{
    public interface ISubscription : IDisposable
    {
        void Unsubscribe();
    }
}
