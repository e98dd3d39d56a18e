using System;
using System.Collections.Generic;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
   /// Block status
   /// </summary>
   [Serializable()]
   public class BlockStatus
   {
      /// <summary>
      /// Maps one area to the list of its blocked point SIIDs.
      /// </summary>
      private string m_AreaSiid;
      /// <summary>
      /// Not initialised, so BlockedSiid is null until it is set. Callers must check before
      /// enumerating.
      /// </summary>
      private List<string> m_BlockedSiid;

      /// <summary>
      /// Gets/Sets area siid
      /// </summary>
      public string AreaSiid
      {
         get { return m_AreaSiid; }
         set
         {
            m_AreaSiid = value;
         }
      }

      /// <summary>
      /// Gets/Sets blocked points
      /// </summary>
      public List<string> BlockedSiid
      {
         get { return m_BlockedSiid; }
         set
         {
            m_BlockedSiid = value;
         }
      }
   }

   /// <summary>
  /// Custom event args holding block status info
  /// </summary>
   [Serializable()]
   public class BlockStatusReceivedEventArgs : EventArgs
   {
      private byte m_BlockId;
      private string m_AreaSIID;
      /// <summary>
      /// The list passed in is stored by reference; changing it later also changes what PointSIIDs
      /// returns.
      /// </summary>
      private List<string> m_PointSIIDs;
            /// <summary>
      /// Initializes a new instance of the <see cref="BlockStatusReceivedEventArgs"/> class.
      /// </summary>
      /// <param name="blockId"></param>
      /// <param name="areaSIID"></param>
      /// <param name="pointSIIDs"></param>
      public BlockStatusReceivedEventArgs(byte blockId, string areaSIID, List<string> pointSIIDs)
      {
         m_BlockId = blockId;
         m_AreaSIID = areaSIID;
         // No null check is made, so PointSIIDs may be null.
         m_PointSIIDs = pointSIIDs;
      }

      /// <summary>
      /// Gets the block id.
      /// </summary>
      public byte BlockId
      {
         get { return m_BlockId; }
      }

      /// <summary>
      /// Gets the area SIID.
      /// </summary>
      public string AreaSIID
      {
         get { return m_AreaSIID; }
      }

      /// <summary>
      /// Gets the point SIIDs.
      /// </summary>
      public List<string> PointSIIDs
      {
         get { return m_PointSIIDs; }
      }

   }
}
