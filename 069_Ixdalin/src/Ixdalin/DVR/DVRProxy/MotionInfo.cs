/*
 * A read-only IMotionInfo view over a MotionDetectionInfo from the service. Each property reads
 * the wrapped object when accessed, and MotionType converts the detection type through Converter
 * each time. A null wrapped object makes every property throw NullReferenceException.
 */
namespace Ixdalin.DVR.DVRProxy
{
    using System;
    using Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;
    using Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts;

    public class MotionInfo : IMotionInfo
    {
        private MotionDetectionInfo motionInfo;

        public MotionInfo(MotionDetectionInfo motionInfo)
        {
            this.motionInfo = motionInfo;
        }

        public int DimX
        {
            get
            {
                return this.motionInfo.DimX;
            }
        }

        public int DimY
        {
            get
            {
                return this.motionInfo.DimY;
            }
        }

        public byte[] MotionData
        {
            get
            {
                // The byte array is returned as is, shared with the wrapped service object.
                return this.motionInfo.MotionData;
            }
        }

        public MotionInfoType MotionType
        {
            get
            {
                return Converter.Convert(this.motionInfo.DetectionType);
            }
        }
    }
}
