using Ixdalin.MAP.Core;
using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
   /// Class respresenting the status of a space item.
   /// </summary>
   [Serializable()]
   public class OutputStatus:Status
   {
      /// <summary>
      /// Adds the output pattern to the inherited state.
      /// </summary>
      private OutputPatternTypes m_OutputPattern ;

      /// <summary>
      /// Gets/Sets the output pattern of the output status.
      /// </summary>
      public OutputPatternTypes OutputPattern
      {
         get
         {
            return m_OutputPattern;
         }

         set
         {
            m_OutputPattern = value;
         }
      }
   }


   /// <summary>
   /// Response class for an output status changed received event
   /// </summary>
   [Serializable()]
   public class OutputStatusReceivedEventArgs : EventArgs
   {
      private OutputStatus m_Status;

      /// <summary>
      /// Constructor initializing all fields
      /// </summary>
      /// <param name="status">status of the output stored as an output status class</param>
      public OutputStatusReceivedEventArgs(OutputStatus status)
      {
         // Stored by reference; null is accepted.
         m_Status = status;
      }

      /// <summary>
      /// Gets Status
      /// </summary>
      public OutputStatus Status
      {
         get { return m_Status; }
      }
   }
}
