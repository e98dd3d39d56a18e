namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
   using Ixdalin.ST.SystemsDesigner.Foundation;

   /// <summary>
   /// Disposal: takes back the navigation entries the constructor registered.
   /// </summary>
   public partial class ModelRepresentation
   {
      protected virtual void Dispose(bool disposing)
      {
         if (_isDisposed)
         {
            return;
         }

         if (disposing)
         {
            _projectViews.ForEach(view =>
            {
               _navigation.Unregister(view);
               if (view.Service != null)
               {
                  _navigation.Unregister(view.Service);
               }
            });
            _navigation.Unregister(RuntimeContext.Runtime);
         }

         _isDisposed = true;
      }
   }
}
