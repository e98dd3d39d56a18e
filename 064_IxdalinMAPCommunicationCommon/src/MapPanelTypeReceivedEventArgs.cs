using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
  /// Custom event args holding map panel type
  /// </summary>
   [Serializable()]
   public class MapPanelTypeReceivedEventArgs
   {
      /// <summary>
      /// This class does not derive from EventArgs, so it cannot be used as the argument type of a
      /// standard EventHandler&lt;T&gt; delegate.
      /// </summary>
      private string m_MapPanelType;
      /// <summary>
      /// Constructor initializing all fields
      /// </summary>
      /// <param name="mapPanelType">map panel type</param>
      public MapPanelTypeReceivedEventArgs(string mapPanelType)
      {
         m_MapPanelType = mapPanelType;
      }

      /// <summary>
      /// Gets map panel type
      /// </summary>
      public string MapPanelType
      {
      get { return m_MapPanelType; }
      }
   }
}
