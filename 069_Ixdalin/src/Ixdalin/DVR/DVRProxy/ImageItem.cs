/*
 * Wraps one image item received from the DVR service as an IImageItem. The constructor copies the
 * frame number, key flag and time stamp, converts the compression type through Converter, and
 * wraps the motion info when one is present. The image byte array is shared with the service item,
 * not copied, so changes to either array are seen through both.
 */
namespace Ixdalin.DVR.DVRProxy
{
    using VideoComprType = Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.VideoComprType;
    using System;
    using Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;
    using Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts;

    public class ImageItem : IImageItem
    {        
        private MotionInfo motionInfo;
        private byte[] imageData;
        private int frameNumber;
        private bool isKeyItem;
        private DateTime timeStamp;
        private VideoComprType comprType;

        /// <summary>
        /// A null source leaves every field at its default: null data and motion info, frame 0,
        /// DateTime.MinValue and the default compression enum value.
        /// </summary>
        public ImageItem(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.ImageItem imageItem)
        {
            if (imageItem != null)
            {
                this.imageData = imageItem.Data;
                this.comprType = Converter.Convert(imageItem.ComprType);
                this.frameNumber = imageItem.FrameNumber;
                this.isKeyItem = imageItem.IsKeyItem;
                this.timeStamp = imageItem.TimeStamp;

                if (imageItem.MotionInfo != null)
                {
                    this.motionInfo = new MotionInfo(imageItem.MotionInfo);
                }
            }
        }

        #region IImageItem Members

        public VideoComprType ComprType
        {
            get
            {
                return comprType;
            }
        }

        public int FrameNumber
        {
            get
            {
                return this.frameNumber;
            }
        }

        public byte[] ImageData
        {
            get
            {
                return this.imageData;
            }
        }

        public bool IsKeyItem
        {
            get
            {
                return isKeyItem;
            }
        }

        #endregion

        #region IItem Members

        /// <summary>
        /// A constant value, so a consumer holding an IItem can tell image items from other item
        /// types.
        /// </summary>
        public ItemType ItemType
        {
            get
            {
                return ItemType.ItemType_Image;
            }
        }

        public IMotionInfo MotionInfo
        {
            get
            {
                return this.motionInfo;
            }
        }

        /// <summary>
        /// Returns the service time stamp captured at construction.
        /// </summary>
        public DateTime timestamp
        {
            get
            {
                return timeStamp;
            }
        }

        #endregion

        public override string ToString()
        {
            // Example: frame 12 with 4096 bytes, flagged as a key item, prints as ImageItem[12]
            // size=4096, then the time stamp, a dot and its milliseconds, then KeyFrame.
            // Milliseconds are added separately because default DateTime formatting drops them.
            // Null data prints size 0.
            return String.Format("ImageItem[{0}] size={1} {2}.{3} {4}",
              this.FrameNumber,
              this.ImageData != null ? this.ImageData.Length : 0,
              this.timestamp,
              this.timestamp.Millisecond,
              this.IsKeyItem ? "KeyFrame" : ""
              );
        }
    }
}
