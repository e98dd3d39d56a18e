namespace Ixdalin.Frontend.Framework.Wpf.Controls.TimeFormat
{
    /// <summary>
    /// Enumerates over a string.
    /// </summary>
    internal class StringIterator
    {
        private readonly string input;

        /// <summary>
        /// Index of the next unread character; it may pass the end, which Eos treats as finished.
        /// </summary>
        private int currentPosition;

        /// <param name="input">Input to enumerate over.</param>
        public StringIterator(string input)
        {
            this.input = input;
        }

        /// <summary>
        /// Gets the end-of-string condition which is reached once all characters have been processed.
        /// </summary>
        public bool Eos => this.currentPosition >= this.input.Length;

        /// <summary>
        /// Gets the next character in the current string.
        /// </summary>
        public char Next => this.Eos ? (char)0 : this.input[this.currentPosition];

        /// <summary>
        /// Proceeds to the next character in the current string.
        /// </summary>
        /// <returns>True indicates that the iterator was successfully proceed to the next character, false
        /// indicates that no further character is available.</returns>
        public bool Proceed()
        {
            // Advancing is unconditional; the return value reports whether a character is
            // available afterwards.
            this.currentPosition++;
            return !this.Eos;
        }
    }
}
