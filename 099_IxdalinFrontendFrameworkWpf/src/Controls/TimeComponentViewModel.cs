/*
 * Base for one time unit's view model: the TextBox behaviour executes IncrementCommand with +1 or
 * -1 and then calls OnTargetPropertyChanged.
 */
using System.Windows.Input;
using Ixdalin.Frontend.Framework.Common;

namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    /// <summary>
    /// Abstracts time units for graphical representation. 
    /// </summary>
    public abstract class TimeComponentViewModel : BindableBase
    {
        public abstract TimeFormat.ITimeFormatToken Token { get; }
        public abstract string Text { get; set; }
        public abstract ICommand IncrementCommand { get; }
        
        internal abstract void OnTargetPropertyChanged();
    }
}
