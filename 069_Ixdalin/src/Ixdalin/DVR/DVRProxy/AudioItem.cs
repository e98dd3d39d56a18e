namespace Ixdalin.DVR.DVRProxy
{
    using System;
    using Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts;

    /// <summary>
    /// Client-side audio item: wraps a service AudioItem the way ImageItem wraps a service image.
    /// </summary>
    public class AudioItem : IAudioItem
    {
        private readonly byte[] audioData;
        private readonly bool isKeyItem;
        private readonly DateTime timeStamp;
        private readonly AudioComprType comprType;
        private readonly AudioSampleType sampleType;

        public AudioItem(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioItem audioItem)
        {
            if (audioItem != null)
            {
                this.audioData = audioItem.Data;
                this.comprType = Converter.Convert(audioItem.ComprType);
                this.sampleType = Converter.Convert(audioItem.SampleType);
                this.isKeyItem = audioItem.IsKeyItem;
                this.timeStamp = audioItem.TimeStamp;
            }
        }

        public DateTime timestamp
        {
            get { return timeStamp; }
        }

        public ItemType ItemType
        {
            get { return ItemType.ItemType_Audio; }
        }

        public bool IsKeyItem
        {
            get { return isKeyItem; }
        }

        public AudioComprType ComprType
        {
            get { return comprType; }
        }

        public AudioSampleType SampleType
        {
            get { return sampleType; }
        }

        public byte[] AudioData
        {
            get { return audioData; }
        }
    }
}
