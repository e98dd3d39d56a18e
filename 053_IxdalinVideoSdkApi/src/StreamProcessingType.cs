namespace Ixdalin.VideoSdkApi
{
   /// <summary>
   /// The stream operation type.
   /// </summary>
   /// <remarks>The numeric values must be equal to the constants in the eStreamProcessingType
   /// struct (GcaObject.h).</remarks>
   public enum StreamProcessingType
   {
      /// <summary>
      /// The numeric values are part of a native contract, so do not reorder or insert members.
      /// </summary>
      None = 0,
      Transmitter,
      Receiver,
      Transceiver,
      Transcoder
   };
}
