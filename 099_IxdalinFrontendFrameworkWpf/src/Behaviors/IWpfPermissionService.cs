namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
  /// <summary>
  /// Service to evaluate user permissions for the given permission areas.
  /// </summary>
  public interface IWpfPermissionService
  {
    /// <summary>
    /// Checks the permissions to use the permission area.
    /// </summary>
    /// <param name="area">The permission area to check.</param>
    /// <returns>
    /// True, if user has permissions to use the  permission area. False otherwise.
    /// </returns>
    bool HasPermission(string area);
  }
}
