using System;
using Ixdalin.Utilities;

namespace Ixdalin.Frontend.Framework.Wpf.ViewServices
{
  /// <summary>
  /// Represents the state of a view model that has been opened by the <see cref="IViewService"/>.
  /// </summary>
  public interface IViewSession
  {
    /// <summary>
    /// Gets the view model.
    /// </summary>
    object ViewModel { get; }

    /// <summary>
    /// Gets the view area the view is hosted in.
    /// </summary>
    IViewArea ViewArea { get; }

    /// <summary>
    /// Closes the view with the specified <paramref name="returnCode"/>.
    /// </summary>
    /// <param name="returnCode">The return code to return to the view model.</param>
    /// <remarks>This method can be called from multiple threads, implementations must ensure
    /// that the view is only closed once</remarks>
    void Close(ViewReturnCode returnCode);
  }

  /// <summary>
  /// Represents the state of a view model that has been opened by the <see cref="IViewService"/>.
  /// </summary>
  /// <typeparam name="T">The type of the view model, either like <see cref="IBaseViewModel{T}.DerivedType"/> ore like <see cref="IViewModel"/>.</typeparam>
  public interface IViewSession<out T> : IViewSession
  {
    /// <summary>
    /// Subscribes a callback to the event, that is emitted, when the view is closed.
    /// </summary>
    /// <param name="callback">The callback, that gets executed get executed, when 
    /// this view is closed. The callback is called with the view model, that has finished
    /// the interaction and the <see cref="ViewReturnCode"/> it emitted. The callback method
    /// is performed on the ui thread.</param>
    ISubscription SubscribeOnClosed(Action<T, ViewReturnCode> callback);

    /// <summary>
    /// Gets the view model.
    /// </summary>
    new T ViewModel { get; }
  }
}
