using System.Diagnostics.Contracts;

namespace Ixdalin.Frontend.Framework.Wpf.ViewServices
{
  /// <summary>
  /// A view service, which provides view service default parameters so that they can be set.
  /// </summary>
  public interface IViewServiceWithParameters : IViewService
  {
    /// <summary>
    /// Gets or sets the default parameters for this view service.
    /// </summary>
    ShowViewParameters DefaultParameters { get; set; }
  }
}
