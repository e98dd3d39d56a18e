using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Collection of helper extension methods.
    /// </summary>
    public static class NotifyPropertyChangedExtensions
    {
        /// <summary>
        /// Invokes the specified sender and event argument.
        /// </summary>
        /// <param name="sender">Source of the notification</param>
        /// <param name="handler">Handler containing event information</param>
        /// <param name="propertyName">Calling member name</param>
        public static void Notify(this INotifyPropertyChanged sender, PropertyChangedEventHandler handler, [CallerMemberName] string propertyName = null)
        {
            // With no subscribers the handler is null, so the call is skipped rather than
            // throwing.
            if (handler != null)
            {
                // propertyName defaults to the calling member's name, so a property setter can
                // call Notify(handler) without passing it.
                handler(sender, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
