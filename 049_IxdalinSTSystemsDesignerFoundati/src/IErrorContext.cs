using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Interface that is used to provide some context
    /// to make a correction with an error
    /// </summary>
    public interface IErrorContext
    {
        /// <summary>
        /// Gets the NavigateAction
        /// </summary>
        Action NavigateAction { get; }

        /// <summary>
        /// Gets or sets the register error action.
        /// </summary>
        /// <value>The error registered action.</value>
        Action ErrorRegisteredAction { get; set; }

        /// <summary>
        /// Gets or sets the remove error action.
        /// </summary>
        /// <value>The error removed action.</value>
        Action ErrorRemovedAction { get; set; }
    }
}
