/*
 * Gives the library's failure codes readable names for matching against a returned error number.
 */
namespace Ixdalin.VideoSDK.CameoLib {
    
    
    public enum CameoHresultEnum
    {
        
        /// <summary>
        /// Consecutive negative values; a negative HRESULT marks failure in COM.
        /// </summary>
        hrFailedToCreateRenderer = -2147221503,
        
        hrFailedToConnectRenderer = -2147221502,
        
        hrNotADataStream = -2147221501,
        
        hrBadFilterFromDataStream = -2147221500,
        
        hrFailedToBuildGraph = -2147221499,
        
        hrFailedToStopGraph = -2147221498,
        
        hrFailedToRunGraph = -2147221497,
        
        hrDataStreamUnavailable = -2147221496,
    }
}
