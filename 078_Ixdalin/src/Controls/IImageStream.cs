using System.Drawing;


namespace Ixdalin.Controls
{
    /// <summary>
    /// This interface specifies the methodology to obtain and query status 
    /// regarding an image stream.
    /// </summary>
    public interface IImageStream
    {
        /// <summary>
        /// This method will be called whenever the status of this 
        /// image stream object is desired.  Ideally, this method should
        /// be driven by a timer.  
        /// </summary>
        /// <returns>
        /// 'false' - Unable to obtain the status at this time.  This
        /// is often due to the stream being in a state where it is 
        /// difficult to obtain the requested data.
        /// </returns>
        /// <param name="msg">Any associated status messages are returned here.</param>
        bool GetStatus(ref string msg);


        /// <summary>
        /// This method returns the latest image in the "bitmap"
        /// directly.  This method unlike most other image retrival
        /// methods does not do a deep copy of the image data contained
        /// within the stream.
        /// </summary>
        /// <returns>
        /// Returns 0 if successful, however a bitmap maybe set to null.
        /// Should a negative value assigned then the stream must be
        /// considered invalid.  A positive value is a state condition
        /// and implies that the image is not ready, but it is not a 
        /// stream error.  This keeps the device from reloading 
        /// the device with a warm/cold start and the stream from
        /// being marked as in error.
        /// </returns>
        int GetLatestImage(out Bitmap bitmap);

        // Image stream controls
        void Start();
        void Stop();
        void Pause();
        bool Step();
    }

    /// <summary>
    /// delegate of the method that will be invoked when new image
    /// data arrives.  The implementation if this method must take
    /// care of threads and reentrance.
    /// </summary>
    public delegate void ImageArrivedHandler(object sender);
}
