using System;

using Ixdalin.VideoSDKs.DVR.DVRProxy.Core;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Live;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Playback;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Ixdalin.DVR.DVRProxy.UtilityLibrary
{
    /// <summary>
    /// VideoInput
    /// </summary>
    class VideoInput
    {
        #region Private Member
        private ISubDevice subDevice;
        private int trackId;

        private IArchive archive;
        #endregion

        #region constructor
        internal VideoInput(ISubDevice videoInput, int trackId)
        {
            this.subDevice = videoInput;
            this.trackId = trackId;
        }
        #endregion

        public ISubDevice SubDevice
        {
            get { return subDevice; }
        }

        public int TrackId
        {
            get { return trackId; }
        }

        public IArchive Archive
        {
            get
            {
                // The archive service is looked up once and cached; a null result is not cached,
                // so the lookup repeats on each call until it succeeds.
                if (archive == null)
                {
                    // The service id is the GuidAttribute declared on the IArchive interface, so
                    // it follows that attribute rather than a fixed value.
                    GuidAttribute idAttribute = (GuidAttribute)Attribute.GetCustomAttribute(typeof(IArchive), typeof(GuidAttribute));
                    Guid guid = new Guid(idAttribute.Value);
                    archive = subDevice.Factory.GetService(guid) as IArchive;
                }
                return archive;
            }
        }

        public IArchiveCursor VideoCursor
        {
            get
            {
                IArchive archive = Archive;
                // Returns null, not a cursor, when there is no archive or it lacks the video
                // stream; callers must check.
                if (archive != null && archive.ArchiveCursorSupportsDataStreams(ArchiveDataStreams.ArchiveDataStreams_Video))
                {
                    return archive.CreateArchiveCursor(ArchiveDataStreams.ArchiveDataStreams_Video);
                }
                return null;
            }
        }

        public IArchiveCursor AudioCursor
        {
            get
            {
                IArchive archive = Archive;
                // Same rule as VideoCursor, for the audio stream.
                if (archive != null && archive.ArchiveCursorSupportsDataStreams(ArchiveDataStreams.ArchiveDataStreams_Audio))
                {
                    return archive.CreateArchiveCursor(ArchiveDataStreams.ArchiveDataStreams_Audio);
                }
                return null;
            }
        }
    }
}
