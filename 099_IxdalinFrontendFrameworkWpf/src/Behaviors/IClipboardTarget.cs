namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    /// <summary>
    /// Represents entities that can process clipboard text.
    /// </summary>
    public interface IClipboardTarget
    {
        /// <summary>
        /// Checks whether the target can process the clipboard content.
        /// </summary>
        /// <param name="clipboardText">The text from the clipboard.</param>
        /// <returns>True if the target can process the text otherwise false.</returns>
        bool Accept(string clipboardText);
    }
}
