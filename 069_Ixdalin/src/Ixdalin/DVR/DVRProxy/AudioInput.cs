namespace Ixdalin.DVR.DVRProxy
{
    using Ixdalin.VideoSDKs.DVR.DVRProxy.Core;
    using Ixdalin.VideoSDKs.DVR.DVRProxy.Live;
    using Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;
    using IItem = Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.IItem;

    /// <summary>
    /// Audio input of the DVR: status from the service's AudioInputInfo, live audio through the
    /// DVR's live-stream subscription (as VideoInput does for images).
    /// </summary>
    internal class AudioInput : LiveStreamSubDevice, IAudioInput
    {
        private SyncList<IAudioInputEventSink> stateEvent = new SyncList<IAudioInputEventSink>();

        internal AudioInput(DVRProxy dvrProxy, SubDeviceInfo subDeviceInfo) : base(dvrProxy, subDeviceInfo)
        {
        }

        public Ixdalin.VideoSDKs.DVR.DVRProxy.Live.AudioInputStatus status
        {
            get { return Converter.Convert(AudioInputInfo.Status); }
        }

        public AudioInputInfo AudioInputInfo
        {
            get { return (AudioInputInfo)this.SubDeviceInfo; }
            set
            {
                AudioInputInfo oldAudioInputInfo = this.AudioInputInfo;
                this.subDeviceInfo = value;
                if (oldAudioInputInfo.Status != this.AudioInputInfo.Status || oldAudioInputInfo.TimeStamp != this.timestamp)
                {
                    this.NotifySubDeviceChanged();
                    foreach (IAudioInputEventSink audioInputEventSink in this.stateEvent)
                    {
                        audioInputEventSink.StatusChanged(this, this.status);
                    }
                }
            }
        }

        public void AddEventSink(IAudioInputEventSink value)
        {
            this.stateEvent.Add(value);
        }

        public void RemoveEventSink(IAudioInputEventSink value)
        {
            this.stateEvent.Remove(value);
        }

        public override void OnSubDeviceInfo(SubDeviceInfo subDeviceInfo)
        {
            this.AudioInputInfo = (AudioInputInfo)subDeviceInfo;
        }

        public override IItem[] Convert(MediaItem[] items)
        {
            if (items != null && items.Length > 0)
            {
                IItem[] audioItems = new IItem[items.Length];
                int i = 0;
                foreach (Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioItem item in items)
                {
                    audioItems[i++] = new AudioItem(item);
                }
                return audioItems;
            }
            return null;
        }
    }
}
