using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// UI context dispatcher, to avoid any explict refereneces to any UI framework
    /// </summary>
    public interface IDispatcherWrapper
    {
        /// <summary>
        /// Invokes an operation in UI Context.
        /// </summary>
        /// <param name="action">UI Method</param>
        void InvokeInUIContext(Action action);
    }
}
