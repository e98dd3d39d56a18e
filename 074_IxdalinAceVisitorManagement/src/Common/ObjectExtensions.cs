using System;

namespace Ixdalin.Ace.VisitorManagement.Common
{
    /// <summary>
    /// Runs an action on a value and hands the same value on (used to fill a result in one expression).
    /// </summary>
    public static class ObjectExtensions
    {
        public static T Also<T>(this T value, Action<T> action)
        {
            action(value);
            return value;
        }
    }
}
