/*
 * Supplies images from one file, or from every file in a directory. Each GetLatestImage call loads
 * the current file and then, unless paused, moves to the next. Start, Stop and Pause only set
 * flags that GetLatestImage reads.
 */
using System.Drawing;
using System.IO;

namespace Ixdalin.Controls
{
    public class FileImageStream : IImageStream
    {
        public FileImageStream(string path)
        {
            // When path is neither a file nor a directory, files_ stays null and GetStatus reports
            // the failure.
            currentFile_ = -1;
            if (File.Exists(path))
            {
                files_ = new string[] { path };
                currentFile_ = 0;
            }
            else if (Directory.Exists(path))
            {
                files_ = Directory.GetFiles(path);
                currentFile_ = 0;
            }
        }

        public bool GetStatus(ref string msg)
        {
            bool ok = true;
            if (files_ == null || files_.Length == 0)
            {
                ok = false;
                msg = TranslationHelper.tr("File not found.");
            }
            else if (currentFile_ < 0)
            {
                ok = false;
                msg = TranslationHelper.tr("Loading images...");
            }
            return ok;
        }

        /// <summary>
        /// Loads the current image from file and returns it together with its
        /// index. If nothing could be loaded it will return -1
        /// and null for the bitmap.
        /// </summary>
        public int GetLatestImage(out Bitmap bitmap)
        {
            int copied = -1;
            bitmap = null;
            // Nothing is loaded until Start has set running_, so calls before Start return -1.
            if (running_ || currentFile_ < 0)
            {
                if (files_ != null && files_.Length > 0)
                {
                    try
                    {
                        Image img = Image.FromFile(files_[currentFile_]);
                        bitmap = img as Bitmap;
                        // The returned index is the file's position in files_; if the file does
                        // not decode to a Bitmap, bitmap is null while the index is still
                        // returned.
                        copied = currentFile_;
                    }
                    catch (System.Exception)
                    {                        
                    }


                    // The stream advances even after a failed load, so one unreadable file does
                    // not stop the sequence.
                    if (!pause_)
                    {
                        Step();
                    }
                }                
            }
            return copied;
        }

        
        public bool Step()
        {
            if (files_ != null && files_.Length > 1)
            {
                // Wraps around, so three files give the order 0, 1, 2, 0; a single file never
                // advances, and Step returns false.
                currentFile_ = (currentFile_ + 1) % files_.Length;
                return true;
            }
            return false;
        }

        public void Start()
        {
            if (files_ != null && files_.Length > 0)
            {
                running_ = true;
                pause_ = false;
            }
            else
            {
                currentFile_ = -1;
            }
        }

        public void Stop()
        {
            running_ = false;
        }

        public void Pause()
        {
            // Pausing only stops the automatic advance in GetLatestImage; Step still moves to the
            // next file.
            pause_ = true;
        }

        string[] files_;
        bool running_;
        int currentFile_;
        bool pause_;
    }
}
