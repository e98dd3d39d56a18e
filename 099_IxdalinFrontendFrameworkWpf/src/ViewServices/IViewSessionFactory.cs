using System.Diagnostics.Contracts;

namespace Ixdalin.Frontend.Framework.Wpf.ViewServices
{
  /// <summary>
  /// For internal use only.
  /// </summary>
  /// <remarks>
  /// This interface implements a factory that creates session. The abstract stateless class ViewSessionBase is quite limited, especially in
  /// MCL 2.2. But it can not be made non-abstract and stateless at the same time. If this interface returns an instantiable class 
  /// (MCL 2.2 compatible) the state becomes difficult.
  /// </remarks>
  internal interface IViewSessionFactory
  {
    /// <summary>
    /// Wraps the given view model instance in a session built from the parameters and tied to the
    /// calling view service.
    /// </summary>
    ViewSessionBase<T> CreateViewSession<T>(T viewModel, ShowViewParameters parameters, IViewService viewService);
  }
}
