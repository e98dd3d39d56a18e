using System.Drawing;
using System.Linq;

namespace Ixdalin.Controls
{
    static class TranslationHelper
    {
        internal static string tr(string text)
        {
            // Messages are looked up in the "ImageStreamMessage" translation context.
            return Ixdalin.SelfCalibration.Utilities.Translator.Translate("ImageStreamMessage", text);
        }
    }

    /// <summary>
    /// Static input image given when instantiationg the class.
    /// </summary>
    public class StaticImageStream : IImageStream
    {
        private Image img_;
        
        /// <summary>
        /// Initialize a ImageStream object with a fixed image
        /// </summary>
        /// <param name="img">input image</param>
        public StaticImageStream(Image img)
        {
            img_ = img;
        }

        /// <summary>
        /// Get the current status of the image steam
        /// </summary>
        /// <param name="msg">message of the status of the image stream</param>
        /// <returns>false in case the input image is not usable</returns>
        public bool GetStatus(ref string msg)
        {
            // Only a Bitmap counts as usable. On success msg is left unchanged.
            if (img_ == null || !(img_ is Bitmap))
            {
                msg = "Invalid input image.";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Get a copy of the image.
        /// </summary>
        /// <param name="bitmap">The image copy.</param>
        /// <returns>-1 if there's no image.</returns>
        public int GetLatestImage(out Bitmap bitmap)
        {
            bitmap = null;
            if (img_ != null)
            {
                // Each call makes a new copy, which the caller owns and must dispose. The cast
                // succeeds only when img_ is a Bitmap, the same condition GetStatus checks.
                bitmap = (Bitmap)img_.Clone();
                return 0;
            }
            // On failure bitmap stays null.
            return -1;
        }

        /// <summary>
        /// Nothing to start for a static image.
        /// </summary>
        public void Start()
        {
        }

        /// <summary>
        /// Nothing to stop for a static image.
        /// </summary>
        public void Stop()
        {
        }

        /// <summary>
        /// Take one frame from the stream.
        /// </summary>
        /// <returns>false in case there is no frame at all</returns>
        public bool Step()
        {
            // there's only this one frame, so nothing to do here
            return false;
        }

        /// <summary>
        /// Nothing to pause for a static image.
        /// </summary>
        public void Pause()
        {
        }

    }
}
