using System.ComponentModel;

namespace Ixdalin.ST.SystemsDesigner.Common.UI
{
    /// <summary>
    /// A flag a view can trigger on: Raise sets Value to true and, once the change is announced,
    /// puts it back to false, so every Raise is seen as a new rising edge.
    /// </summary>
    public class AutoResetBoolean : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public bool Value { get; private set; }

        public void Raise()
        {
            Value = true;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
            Value = false;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
        }
    }
}
