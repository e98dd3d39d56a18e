namespace Ixdalin.Ace.Bootstrapper.Common.Controls
{
    /// <summary>
    /// One step of the wizard's progress bar.
    /// </summary>
    public class IxdalinProgressBarItem
    {
        public IxdalinProgressBarItem(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }
}
