using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
   /// Custom event args holding file update response message
   /// </summary>
   [Serializable()]
   public class FileUpdateResponseReceivedEventArgs : EventArgs
   {
      /// <summary>
      /// Ties this response to the request that produced it.
      /// </summary>
      private CommandTypes m_RequestType;
      private FileUpdateResponseTypes m_ResponseType;
      private string m_FilePath;
      /// <summary>
      /// Constructor initializing all fields
      /// </summary>
      /// <param name="requestType">Request type</param>
      /// <param name="responseType">Respone type</param>
      /// <param name="filePath">File path</param>
      public FileUpdateResponseReceivedEventArgs(CommandTypes requestType, FileUpdateResponseTypes  responseType, string filePath)
      {
         m_RequestType = requestType;
         m_ResponseType = responseType;
         // The path is kept as received and may be null.
         m_FilePath = filePath;
      }

      /// <summary>
      /// Gets request type
      /// </summary>
      public CommandTypes RequestType
      {
         get { return m_RequestType; }
      }
      /// <summary>
      /// Gets response Type
      /// </summary>
      public FileUpdateResponseTypes ResponseType
      {
         get { return m_ResponseType; }
      }

      ///<summary>
      ///Get file path
      ///</summary>
      public string FilePath
      {
         get { return m_FilePath; }
      }
   }
}
