using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
   /// Custom event args holding database connection
   /// </summary>
   [Serializable()]
   public class DatabaseConnectionReceivedEventArgs : EventArgs
   {
      /// <summary>
      /// Records which command this connection reply belongs to.
      /// </summary>
      private CommandTypes m_RequestType;
      private DatabaseConnectionTypes m_ConnectionType;
      private string m_RandomKey;
      /// <summary>
      /// Constructor initializing all fields
      /// </summary>
      /// <param name="requestType">Request type related to connection</param>
      /// <param name="connectionType">Connection type </param>
      /// <param name="randomKey">Random key</param>
      public DatabaseConnectionReceivedEventArgs(CommandTypes requestType, DatabaseConnectionTypes connectionType, string randomKey)
      {
         m_RequestType = requestType;
         m_ConnectionType = connectionType;
         // The random key is kept as text without a null or length check.
         m_RandomKey = randomKey;
         
      }

      /// <summary>
      /// Gets Database connection Type
      /// </summary>
      public CommandTypes RequestType
      {
         get { return m_RequestType; }
      }

      /// <summary>
      /// Gets Connection Type
      /// </summary>
      public DatabaseConnectionTypes ConnectionType
      {
         get { return m_ConnectionType; }
      }

      /// <summary>
      /// Gets Random Key
      /// </summary>
      public string  RandomKey
      {
         get { return m_RandomKey; }
      }
   }
}
