namespace Ixdalin.Frontend.Framework.Wpf.ViewServices
{
  /// <summary>
  /// View service. Allows to show views or controls in a specified view area.
  /// </summary>
  public interface IViewService
  {
    /// <summary>
    /// Shows / opens a new view in the specified <see cref="IViewArea" />. Each call to this method creates a new view
    /// control with the view model of the specified type <typeparamref name="T" />.
    /// </summary>
    /// <typeparam name="T">The type of the view model.</typeparam>
    /// <param name="parameters">Parameters that control how the view will be resolved and attached to its view area or <c>null</c> to use the
    /// default parameters.</param>
    /// <param name="viewModelId">The identifier that identifies the view model. A view model must have an identifier
    /// and a corresponding registered factory or be known to the underlying implementation, e.g. by having an
    /// id attribute for MEF exports. No special identifier is required, if there is only a single view model
    /// instance for this type.</param>
    /// <returns>The view session describing the created view session.</returns>
    IViewSession<T> BeginShow<T>(ShowViewParameters parameters = null, string viewModelId = null);

    /// <summary>
    /// Shows / opens a new view in the specified <see cref="IViewArea" /> using the specified <paramref name="viewModel"/>.
    /// </summary>
    /// <typeparam name="T">The type of the view model.</typeparam>
    /// <param name="viewModel">The view model instance to use for the view.</param>
    /// <param name="parameters">Parameters that control how the view will be resolved and attached to its view area or <c>null</c> to use the
    /// default parameters.</param>
    /// <returns>The view session describing the created view session.</returns>
    IViewSession<T> BeginShow<T>(T viewModel, ShowViewParameters parameters = null);

    /// <summary>
    /// Finds the view session that belongs to the specified <paramref name="viewModel"/>. This method
    /// only searches for sessions started with <see cref="BeginShow{T}(ShowViewParameters,string)"/>,
    /// not those started with <see cref="BeginShow{T}(T,ShowViewParameters)"/>, nor does it search
    /// the view area children that are not opened with any kind of session.
    /// </summary>
    /// <param name="viewModel">The view model to search a session for</param>
    /// <returns>The session or <code>null</code> if there is no view open with the specified
    /// <paramref name="viewModel"/> / created with the <see cref="IViewService"/>.</returns>
    IViewSession TryFindSession(object viewModel);

    /// <summary>
    /// Closes the specified view model with the specified <paramref name="returnCode"/>. A view model must have been opened
    /// with the <see cref="IViewService"/>.
    /// </summary>
    /// <param name="viewModel">The view model to close.</param>
    /// <param name="returnCode">The view return code to set on the view model session.</param>
    void Close(object viewModel, ViewReturnCode returnCode);
  }
}
