// Stand-in for AForge.Imaging.UnsupportedImageFormatException (library not served).
using System;

namespace AForge.Imaging
{
    /// <summary>Thrown when a filter gets a pixel format it does not process.</summary>
    public class UnsupportedImageFormatException : ArgumentException
    {
        public UnsupportedImageFormatException()
            : base("Unsupported pixel format of the source image.")
        {
        }

        public UnsupportedImageFormatException(string message)
            : base(message)
        {
        }
    }
}
