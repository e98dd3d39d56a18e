/*
 * Gives read access to a timeline's raw data in two forms and single-cell writes.
 */
namespace Ixdalin.DVR.DVRProxy.UtilityLibrary
{
    public interface IInitializeTimelineInfo
    {
        byte[] GetRawData();

        byte[] GetRawData2();

        void SetCell(int row, int col, bool value);
    }
}
