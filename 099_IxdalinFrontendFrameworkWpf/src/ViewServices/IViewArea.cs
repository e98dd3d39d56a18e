using System.Collections.ObjectModel;

namespace Ixdalin.Frontend.Framework.Wpf.ViewServices
{
  /// <summary>
  /// Represents the UI view area that can host views of the specified <see cref="AreaId"/>.
  /// </summary>
  public interface IViewArea
  {
    /// <summary>
    /// Gets the ID of this view area.
    /// </summary>
    AreaId AreaId { get; }

    /// <summary>
    /// The child currently shown among Children.
    /// </summary>
    object CurrentChild { get; }

    /// <summary>
    /// Observable so hosts can follow views as they come and go.
    /// </summary>
    ObservableCollection<object> Children { get; }

    /// <summary>
    /// Gets or sets the view effect for the view area.
    /// </summary>
    object ViewEffect { get; set; }
  }
}
