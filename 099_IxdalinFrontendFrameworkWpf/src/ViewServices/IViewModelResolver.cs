namespace Ixdalin.Frontend.Framework.Wpf.ViewServices
{
  /// <summary>
  /// Resolves a view model instance. This interface is used internally by the <see cref="IViewService" />.
  /// </summary>
  public interface IViewModelResolver
  {
    /// <summary>
    /// Resolves an instance of the specified <typeparamref name="T" />.
    /// </summary>
    /// <typeparam name="T">The view model type to resolve.</typeparam>
    /// <param name="viewModelId">The identifier that identifies the view model. A view model must have an identifier
    /// and a corresponding registered factory or be known to the underlying implementation, e.g. by having an
    /// id attribute for MEF exports. No special identifier is required, if there is only a single view model
    /// instance for this type.</param>
    /// <returns>The instance of the specified type <typeparamref name="T" />.</returns>
    T Resolve<T>(string viewModelId = null);
  }
}
