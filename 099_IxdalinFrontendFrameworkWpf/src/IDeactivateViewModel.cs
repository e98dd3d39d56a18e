namespace Ixdalin.Frontend.Framework.Wpf
{
  /// <summary>
  /// Defines a contract for view model deactivate.
  /// </summary>
  public interface IDeactivateViewModel
  {
    /// <summary>
    /// Deactivates the view model.
    /// </summary>
    void DeactivateViewModel();
  }
}
