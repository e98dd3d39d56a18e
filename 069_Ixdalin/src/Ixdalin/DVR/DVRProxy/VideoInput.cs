using System;
using System.Collections.Generic;

using System.Text;
using Ixdalin.VideoSDKs.DVR.DVRProxy;
using Ixdalin.VideoSDKs.DVR.DVRService;

using Ixdalin.VideoSDKs.DVR.DVRProxy.Core;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Live;

using Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;
using ImageItem = Ixdalin.DVR.DVRProxy.ImageItem;
using IVideoInput2 = Ixdalin.DVR.DVRProxy.IVideoInput2;
using DVRProxyImageItem = Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.IImageItem;
using Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts;
namespace Ixdalin.DVR.DVRProxy
{
    /// <summary>
    /// VideoInput
    /// </summary>
    class VideoInput : LiveStreamSubDevice, Ixdalin.VideoSDKs.DVR.DVRProxy.Live.IVideoInput, IVideoInput2
    {
        #region Private Member

        IAudioInput audioInput;

        SyncList<IVideoInputEventSink> stateEvent = new SyncList<IVideoInputEventSink>();
        #endregion

        #region constructor
        internal VideoInput(DVRProxy dvrProxy, SubDeviceInfo subDeviceInfo) : base(dvrProxy, subDeviceInfo) { }
        #endregion

        #region IVideoInput Members

        public void AddEventSink(IVideoInputEventSink value)
        {
            stateEvent.Add(value);
        }

        public void RemoveEventSink(IVideoInputEventSink value)
        {
            stateEvent.Remove(value);
        }

        #endregion

        public VideoInputInfo VideoInputInfo
        {
            get { return (VideoInputInfo)SubDeviceInfo; }
            set
            {
                // Must be read before the field is replaced; it is the baseline for every
                // comparison below.
                VideoInputInfo oldSubDeviceInfo = VideoInputInfo;
                subDeviceInfo = value;

                bool changed = false;

                // Each property raises its own sink event, in this fixed order, before the single
                // general change notification.
                if (oldSubDeviceInfo.SignalPresence != VideoInputInfo.SignalPresence)
                {
                    changed = true;
                    // Sinks are called synchronously on the caller's thread; an exception from one
                    // skips the remaining sinks and NotifySubDeviceChanged.
                    foreach (IVideoInputEventSink videoInputEventSink in stateEvent)
                    {
                        videoInputEventSink.SignalPresenceChanged(this, SignalPresence);
                    }
                }
                if (oldSubDeviceInfo.SignalQuality != VideoInputInfo.SignalQuality)
                {
                    changed = true;
                    foreach (IVideoInputEventSink videoInputEventSink in stateEvent)
                    {
                        videoInputEventSink.SignalQualityChanged(this, SignalQuality);
                    }
                }
                if (oldSubDeviceInfo.MotionDetection != VideoInputInfo.MotionDetection)
                {
                    changed = true;
                    foreach (IVideoInputEventSink videoInputEventSink in stateEvent)
                    {
                        videoInputEventSink.MotionDetectionChanged(this, MotionDetection);
                    }
                }
                if (oldSubDeviceInfo.RecordingMode != VideoInputInfo.RecordingMode)
                {
                    changed = true;
                    foreach (IVideoInputEventSink videoInputEventSink in stateEvent)
                    {
                        videoInputEventSink.RecordingModeChanged(this, RecordingMode);
                    }
                }
                // A timestamp difference counts as a change for the general notification but
                // raises no specific sink event.
                if (oldSubDeviceInfo.TimeStamp != this.timestamp)
                {
                    changed = true;
                }

                if (changed)
                {
                    NotifySubDeviceChanged();
                }
            }
        }

        public override void OnSubDeviceInfo(SubDeviceInfo subDeviceInfo)
        {
            // The info must be a VideoInputInfo; any other SubDeviceInfo throws
            // InvalidCastException here.
            VideoInputInfo = (VideoInputInfo)subDeviceInfo;
        }

        #region ToString, Equals, Hashcode

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(base.ToString());
            sb.AppendFormat(":");
            // States equal to the default or unknown value are left out, keeping the text short
            // for the common case.
            if (SignalPresence != Ixdalin.VideoSDKs.DVR.DVRProxy.Live.VideoInputSignalPresence.VideoInputSignalPresence_Present)
            {
                sb.AppendFormat(" {0}", SignalPresence);
            }
            if (SignalQuality != Ixdalin.VideoSDKs.DVR.DVRProxy.Live.VideoInputSignalQuality.VideoInputSignalQuality_OK)
            {
                sb.AppendFormat(" {0}", SignalQuality);
            }
            if (MotionDetection != Ixdalin.VideoSDKs.DVR.DVRProxy.Live.MotionDetection.MotionDetection_NotSupported)
            {
                sb.AppendFormat(" {0}", MotionDetection);
            }
            if (RecordingMode != Ixdalin.VideoSDKs.DVR.DVRProxy.Live.RecordingMode.RecordingMode_None)
            {
                sb.AppendFormat(" {0}", RecordingMode);
            }
            // The millisecond part is appended because the default DateTime format omits it.
            sb.AppendFormat(" {0}.{1}", timestamp, timestamp.Millisecond);
            return sb.ToString();
        }

        #endregion

        #region Internal method
        protected override bool IsLiveStreamingAllowed()
        {
            // Any set Read bit allows live streaming.
            return ((VideoInputInfo.UserPermissions & UserPermissions.LiveStreams) > 0);
        }

        protected override bool IsKeyItemsOnlySupported()
        {
            return true;
        }

        public override IItem[] Convert(MediaItem[] items)
        {
            // Null or empty input yields null, not an empty array; every item must be a service
            // ImageItem or the cast throws.
            if (items != null && items.Length > 0)
            {
                DVRProxyImageItem[] imageItems = new DVRProxyImageItem[items.Length];
                int i = 0;
                foreach (Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.ImageItem image in items)
                {
                    imageItems[i++] = new ImageItem(image);
                }
                return imageItems;
            }
            return null;
        }

        #endregion
        public IAudioInput AudioInput
        {
            get
            {
                // The matching audio device is found once by id and cached; a miss is not cached,
                // so the search repeats on each call.
                if (audioInput == null)
                {
                    AudioInputInfo audioInputInfo = VideoInputInfo.AudioInputInfo;
                    if (audioInputInfo != null)
                    {
                        foreach (ISubDevice subDevice in DVRProxy.SubDevices)
                        {
                            IAudioInput newAudioInput = subDevice as IAudioInput;
                            if (newAudioInput != null && audioInputInfo.Id == newAudioInput.Id)
                            {
                                audioInput = newAudioInput;
                                break;
                            }
                        }
                    }
                }

                return audioInput;
            }
        }

        public Ixdalin.VideoSDKs.DVR.DVRProxy.Live.MotionDetection MotionDetection
        {
            get { return Converter.Convert(VideoInputInfo.MotionDetection); }
        }

        public Ixdalin.VideoSDKs.DVR.DVRProxy.Live.IPTZControl PTZControl
        {
            get
            {
                // A new PTZControl is built on every read and only when the input has PTZ info and
                // the user holds Control permission.
                if (VideoInputInfo.PTZControlInfo != null && (VideoInputInfo.UserPermissions & UserPermissions.PTZControl) > 0)
                {
                    return new PTZControl(DVRProxy, VideoInputInfo);
                }
                return null;
            }
        }

        public Ixdalin.VideoSDKs.DVR.DVRProxy.Live.RecordingMode RecordingMode
        {
            get { return Converter.Convert(VideoInputInfo.RecordingMode); }
        }

        public Ixdalin.VideoSDKs.DVR.DVRProxy.Live.VideoInputSignalPresence SignalPresence
        {
            get { return Converter.Convert(VideoInputInfo.SignalPresence); }
        }

        public Ixdalin.VideoSDKs.DVR.DVRProxy.Live.VideoInputSignalQuality SignalQuality
        {
            get { return Converter.Convert(VideoInputInfo.SignalQuality); }
        }
        public Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.VideoComprType EncodingType
        {
            get { return Converter.Convert(VideoInputInfo.EncodingType); }
        }
    }
}
