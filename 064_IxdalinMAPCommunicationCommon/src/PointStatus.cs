using Ixdalin.MAP.Core;
using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
   /// Class respresenting the status of a point.
   /// </summary>
   [Serializable()]
   public class PointStatus:Status
   {
      private Core.ActivityStatusTypes m_ActivityStatus;
      /// <summary>
      /// A byte, so the value ranges from 0 to 255 and cannot represent more days than that.
      /// </summary>
      private byte m_DaysSinceActivity;
      private Core.WalkTestAdviseTypes m_WalkTestAdvise;
      /// <summary>
      /// Defaults to DateTime.MinValue until set, which may stand for "never tested".
      /// </summary>
      private System.DateTime m_LastWalkTestTime;

      /// <summary>
      /// Gets/Sets the activity status of the point status.
      /// </summary>
      public Core.ActivityStatusTypes ActivityStatus
      {
         get
         {
            return m_ActivityStatus;
         }

         set
         {
            m_ActivityStatus = value;
         }
      }

      /// <summary>
      /// Gets/Sets the amount of time in number of days that have passed since the last detection at this point.
      /// </summary>
      public byte DaysSinceActivity
      {
         get
         {
            return m_DaysSinceActivity;
         }

         set
         {
            m_DaysSinceActivity = value;
         }
      }

      /// <summary>
      /// Gets/Sets the Walk Test Advise of the Point Status.
      /// </summary>
      public Core.WalkTestAdviseTypes WalkTestAdvise
      {
         get
         {
            return m_WalkTestAdvise;
         }

         set
         {
            m_WalkTestAdvise = value;
         }
      }

      /// <summary>
      /// Gets/Sets the most recent last Walk Test time for this point.
      /// </summary>
      public System.DateTime LastWalkTestTime
      {
         get
         {
            return m_LastWalkTestTime;
         }

         set
         {
            m_LastWalkTestTime = value;
         }
      }
   }


   /// <summary>
   /// Response class for a point status received event
   /// </summary>
   [Serializable()]
   public class PointStatusReceivedEventArgs : EventArgs
   {
      private PointStatus m_Status;

      /// <summary>
      /// Constructor initializing all fields
      /// </summary>
      /// <param name="status">status of the point stored as a point status class</param>
      public PointStatusReceivedEventArgs(PointStatus status)
      {
         // The PointStatus instance is shared by reference, not copied.
         m_Status = status;
      }

      /// <summary>
      /// Gets Status
      /// </summary>
      public PointStatus Status
      {
         get { return m_Status; }
      }
   }
}
