using System.Collections.Generic;
using System.ComponentModel;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// A single bindable value: views bind to Value and are told when it changes.
    /// </summary>
    /// <typeparam name="T">Type of the value</typeparam>
    public class Property<T> : INotifyPropertyChanged
    {
        private T _value;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the value; setting an equal value raises nothing.
        /// </summary>
        public T Value
        {
            get
            {
                return _value;
            }

            set
            {
                if (!EqualityComparer<T>.Default.Equals(_value, value))
                {
                    _value = value;
                    this.Notify(PropertyChanged);
                }
            }
        }
    }
}
