using System;
using Ixdalin.ST.SystemsDesigner.Common.Registration.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration
{
    /// <summary>
    /// Can be thrown from the <see cref="RegistrationWorkflow"/> in case of a not supported workflow state.
    /// </summary>
    [Serializable]
    internal class NotSupportedWorkflowStateException : Exception
    {
        #region Construction

        /// <summary>
        /// Creates a new instance of the <see cref="NotSupportedWorkflowStateException"/> class.
        /// </summary>
        internal NotSupportedWorkflowStateException()
            : base(Resources.NotSupportedWorkflowStateError)
        {
        }

        #endregion
    }
}
