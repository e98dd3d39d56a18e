using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
   /// Custom event args holding configution path
   /// </summary>
   [Serializable()]
   public class ConfigPathReceivedEventArgs : EventArgs
   {
      private string m_ConfigPath;
      /// <summary>
      /// Constructor initializing all fields
      /// </summary>
      /// <param name="configPath">Configuration Path</param>
      public ConfigPathReceivedEventArgs(string configPath)
      {
         // The path is kept as a string and is not checked for existence or format.
         m_ConfigPath = configPath;
      }

      /// <summary>
      /// Gets Config Path
      /// </summary>
      public string ConfigPath
      {
         get { return m_ConfigPath; }
      }
   }
}
