namespace Ixdalin.Vms.Frontend.OpClient.Wcf.Alarms
{
    /// <summary>
    /// Type of alarm cameo content.
    /// </summary>
    public enum AlarmCameoContentType
    {
        /// <summary>
        /// Type is not defined.
        /// </summary>
        Undefined,
        
        /// <summary>
        /// Alarm has a camera as related device.
        /// </summary>
        Camera,
        
        /// <summary>
        /// Alarm has a document as the related device.
        /// </summary>
        Document
    }
}
