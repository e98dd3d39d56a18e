/*
 * Holds one property name as event data, set once at construction and read-only afterwards.
 */
namespace Ixdalin.Frontend.Framework.Wpf
{
    using System;

    public class ModelValueChangedEventArgs : EventArgs
    {
        public ModelValueChangedEventArgs(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; }
    }
}
