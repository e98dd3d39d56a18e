namespace Ixdalin.Frontend.Framework.Wpf.ViewServices
{
    /// <summary>
    /// How a view was left. A reference type, so that null stands for "not closed yet"; the three
    /// instances are compared by reference.
    /// </summary>
    public sealed class ViewReturnCode
    {
        public static readonly ViewReturnCode Ok = new ViewReturnCode(nameof(Ok));

        public static readonly ViewReturnCode Cancel = new ViewReturnCode(nameof(Cancel));

        public static readonly ViewReturnCode Close = new ViewReturnCode(nameof(Close));

        private readonly string name;

        private ViewReturnCode(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
