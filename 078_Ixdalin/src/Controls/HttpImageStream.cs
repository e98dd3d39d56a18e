/*
 * Polls one URI for images with a WebClient. Each completed download is decoded into one of two
 * bitmap slots, and while the stream runs, the completion handler starts the next download at
 * once. mutex_ serializes the flags and the client between the public calls and that handler,
 * while the frames_ lock keeps a reader from copying a bitmap that is being replaced. While
 * paused, downloads continue into the slot that is not shown, and Step switches between the two
 * latest images; a download error stops the stream, and GetStatus reports its message.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace Ixdalin.Controls
{
    public class HttpImageStream : IImageStream
    {
        #region public functions

        /// <summary>
        /// Needed to download the video from the camera, which usually has a self-signed certificate
        /// </summary>
        public static void InitiateSSLTrust(Uri camera)
        {
            try
            {
                ServicePointManager.ServerCertificateValidationCallback =
                   delegate(object se, X509Certificate cert, X509Chain chain, SslPolicyErrors sslerror)
                   {
                       //Accept any certificate of the camera's host; other hosts' must validate.
                       HttpWebRequest request = se as HttpWebRequest;
                       return sslerror == SslPolicyErrors.None || (request != null && request.RequestUri.Host == camera.Host);
                   };
            }
            catch (Exception)
            {}
        }


        public HttpImageStream(Uri uri, string user, string password)
        {
            client_ = new WebClient();
            uri_ = uri;
            if (uri.OriginalString.StartsWith("https:"))
            {
                InitiateSSLTrust(uri);
            }
            // A user of "cookie" sends the password as a cookie value behind a fixed prefix
            // instead of as credentials.
            if (user == "cookie")
            {
                password = "HcsoB=" + password;
                client_.Headers.Add(HttpRequestHeader.Cookie, password);
            }
            else if (!String.IsNullOrEmpty(user))
            {
                client_.Credentials = new NetworkCredential(user, password);
            }
            mutex_ = new Mutex();
            client_.DownloadDataCompleted += OnDownloadDataCompleted;
        }

        public bool Step()
        {
            // Toggling needs more than one image since the last Start; it switches the shown slot
            // from 1 to 0 or from 0 to 1.
            if (pause_ && numberOfImages_ > 1) {
                mutex_.WaitOne();
                int frame;
                if (currentFrame_ > 0)
                    frame = 0;
                else
                    frame = 1;                
                currentFrame_ = frame;
                mutex_.ReleaseMutex();
                return true;
            }
            return false;
        }
        public void Start()
        {
            mutex_.WaitOne();
            pause_ = false;
            if (!running_)
            {
                // Restarting clears an earlier error and the image count, so Step waits for two
                // new images.
                error_ = null;
                running_ = true;
                numberOfImages_ = 0;
                // If a cancelled download is still finishing, no new one starts here; the
                // completion handler restarts polling because running_ is true again.
                if (!client_.IsBusy)
                    client_.DownloadDataAsync(uri_);
            }
            mutex_.ReleaseMutex();
        }

        public void Pause()
        {
            mutex_.WaitOne();
            pause_ = true;
            mutex_.ReleaseMutex();
        }

        public void Stop()
        {
            mutex_.WaitOne();
            if (running_)
            {
                // The completion handler will then see running_ false and return without
                // requesting again.
                client_.CancelAsync();
                running_ = false;
            }
            mutex_.ReleaseMutex();
        }

        // member of IImageStream

        public bool GetStatus(ref string msg)
        {
            bool ok = true;
            // A download error takes priority; until the first image arrives, the stream reports
            // that it is connecting.
            if (error_ != null)
            {
                ok = false;
                msg = error_;
            }
            else if (currentFrame_ < 0)
            {
                ok = false;
                msg = TranslationHelper.tr("Connecting...");
            }
            return ok;
        }

    /// <summary>
    /// Returns a copy of the current image and also the index of that
    /// image. If nothing has been received yet it will return -1
    /// and null for the bitmap.
    /// </summary>
        public int GetLatestImage(out Bitmap bitmap)
        {
            int copied = -1;
            bitmap = null;
            if (currentFrame_ >= 0)
            {
                lock (frames_)
                {
                    // Copies under the frames_ lock because the completion handler disposes slot
                    // bitmaps under the same lock. The caller owns the copy, and the returned
                    // index is the slot, 0 or 1, not a count.
                    bitmap = ImageUtilities.DeepCopy(frames_[currentFrame_]);
                    copied = currentFrame_;
                }
            }
            return copied;
        }
    
        #endregion


        /// <summary>
        /// Holds the two latest received images; while paused, Step switches between them.
        /// </summary>
        Bitmap[] frames_ = new Bitmap[2];
        /// <summary>
        /// Slot being shown, or -1 before the first image.
        /// </summary>
        int currentFrame_ = -1;

        long numberOfImages_ = 0;
        string error_;
        Mutex mutex_;
        Uri uri_;
        WebClient client_;
        volatile bool running_;
        volatile bool pause_;

        private void OnDownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            mutex_.WaitOne();
            // A completion that arrives after Stop is dropped, which ends polling.
            if (!running_)
            {
                mutex_.ReleaseMutex();
                return;
            }
            // A cancellation while running means Start ran again before the cancel finished, so
            // polling resumes.
            if (e.Cancelled)
            {
                if (!client_.IsBusy)
                    client_.DownloadDataAsync(uri_);
                mutex_.ReleaseMutex();
                return;
            }
            if (e.Cancelled || e.Error != null)
            {
                // Any error stops polling and keeps its message for GetStatus.
                running_ = false;
                error_ = e.Error.Message;
            }
            else
            {
                MemoryStream ms = new MemoryStream(e.Result);
                // Empty responses and data that does not decode to a Bitmap are skipped, but
                // polling continues.
                if (ms.Length > 0)
                {
                    Bitmap bitmap = null;
                    try
                    {
                        bitmap = Image.FromStream(ms) as Bitmap;
                    }
                    catch (Exception)
                    {
                        bitmap = null;
                    }
                    if (bitmap != null)
                    {
                        int frame;
                        lock (frames_)
                        {
                            // Writes into the slot that is not shown: shown 1 gives 0, and shown 0
                            // or none gives 1; the slot's old bitmap is disposed first.
                            if (currentFrame_ > 0)
                                frame = 0;
                            else
                                frame = 1;

                            if (frames_[frame] != null)
                                frames_[frame].Dispose();
                            frames_[frame] = bitmap;

                            // While paused, the shown frame stays put and only the hidden slot is
                            // refreshed; the very first image is shown even when paused.
                            if (!pause_ || currentFrame_ < 0)
                                currentFrame_ = frame;
                        }
                        numberOfImages_++;
                    }
                }
                // Requests the next image immediately, so images arrive as fast as the server
                // answers.
                if (running_)
                    client_.DownloadDataAsync(uri_);
            }
            mutex_.ReleaseMutex();
        }


    }
}
