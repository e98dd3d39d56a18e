namespace Ixdalin.Frontend.Framework.Wpf.ViewServices
{
  /// <summary>
  /// Optionally implemented by a view model, which wants to participate in <see cref="IViewService.BeginShow{T}(T,ShowViewParameters)"/>
  /// with a view model instance.
  /// </summary>
  public interface IViewServiceAwareViewModel
  {
    /// <summary>
    /// Called by the <see cref="IViewService"/>, when this view model is going to be shown.
    /// </summary>
    void OnBeforeShow();
  }
}
