using System;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    using Ixdalin.ST.SystemsDesigner.Foundation;
    using Ixdalin.ST.SystemsDesigner.Common.Model;

    /// <summary>
    /// <para>This context provides callbacks that are executed on specific events for the model view model. The
    ///     context provides all callbacks for the navigation context. Additionally on error registered and on error removed
    ///     callbacks are provided.</para>
    /// </summary>
    internal class ModelErrorContext : IErrorContext
    {
        /// <summary>
        /// Every action may be null when no handler is assigned, so callers need a null check
        /// before invoking.
        /// </summary>
        public Action NavigateAction { get; set; }
        public Action ErrorRegisteredAction { get; set; }
        public Action ErrorRemovedAction { get; set; }
    }
}
