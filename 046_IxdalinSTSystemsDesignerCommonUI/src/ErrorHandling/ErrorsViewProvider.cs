/*
 * Exposes a given ErrorsViewModel through IModelErrorsViewerProvider as the untyped ErrorsViewer
 * object.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.ErrorHandling
{
    internal class ErrorsViewProvider : IModelErrorsViewerProvider
    {
        public ErrorsViewProvider(ErrorsViewModel viewModel)
        {
            ErrorsViewer = viewModel;
        }

        /// <summary>
        /// Assigned only in the constructor; the private setter keeps callers from replacing it.
        /// </summary>
        public object ErrorsViewer { get; private set; }
    }
}
