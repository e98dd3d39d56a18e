/*
 * Stores a timeline as a bit grid: rows are event/track pairs, described by TimelineRowInfo, and
 * columns are time slices between the start and end times. Rows and columns are 1-based. Each
 * column takes ceil(rowCount/8) bytes, and row r sits at bit (r-1)%8 of byte (r-1)/8 within its
 * column. SetCell and GetCell share GetByteIndex and GetBitMask. The raw array is handed out
 * either by copying it into a caller's unmanaged buffer or directly.
 */
using Ixdalin.VideoSDK.GCALib;
using System;
using Ixdalin.VideoSDK.MediaDatabase;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Ixdalin.DVR.DVRProxy.UtilityLibrary
{
    /// <summary>
    /// ITimeline Implementation.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Existing code is not refactored")]
    public class TimelineInfo : Timeline, ITimeline2, IInitializeTimelineInfo
    {

        private int rowCount;
        private int colCount;
        /// <summary>
        /// Keyed from 0 while rows are 1-based; get_TimelineInfo looks up row-1.
        /// </summary>
        private Dictionary<int, TimelineRowInfo> timelineRows;
        private byte[] rawData;
        private int bytesPerCol;
        private Time64 startTimestamp;
        private Time64 endTimestamp;

        private SearchTypeEnum searchType;
        private int granularity;

        public TimelineInfo(int colCount, Dictionary<int, TimelineRowInfo> timelineRows,
            DateTime startTimestamp, DateTime endTimestamp, SearchTypeEnum searchType, Int32 granularity)
        {
            // The row count comes from the dictionary size, so rows beyond the number of entries
            // cannot be addressed.
            this.rowCount = timelineRows.Count;
            this.colCount = colCount;
            this.timelineRows = timelineRows;
            this.startTimestamp = new Time64(startTimestamp);
            this.endTimestamp = new Time64(endTimestamp);
            this.searchType = searchType;
            this.granularity = granularity;

            // Integer ceiling of rowCount/8: 10 rows give 1 + 1 = 2 bytes and 16 rows give 2. Zero
            // rows give 0 bytes, so rawData is empty and every cell access throws.
            this.bytesPerCol = ((rowCount / 8) + ((rowCount % 8 > 0) ? 1 : 0));
            // A new array is zeroed, so every cell starts false.
            this.rawData = new byte[bytesPerCol * colCount];
        }

        #region ITimeline Members

        public SearchTypeEnum SearchType
        {
            get
            {
                return searchType;
            }
        }

        public int Granularity
        {
            get
            {
                return this.granularity;
            }
        }

        public int RowCount
        {
            get
            {
                return this.rowCount;
            }
        }

        public int ColCount
        {
            get
            {
                return this.colCount;
            }
        }

        public Ixdalin.VideoSDK.MediaDatabase.TimelineRowInfo get_TimelineInfo(int row)
        {
            // Converts the 1-based row to the 0-based key; a missing key throws
            // KeyNotFoundException.
            return this.timelineRows[row - 1];
        }

        public void GetRawData([MarshalAs(UnmanagedType.LPArray)] int rawDataPointer, int bufferSize)
        {
            // The buffer must hold at least the whole array; the full array is copied and nothing
            // past its length is written.
            if (bufferSize < this.rawData.Length) throw new ArgumentException("Wrong buffer size");
            Marshal.Copy(this.rawData, 0, (IntPtr)rawDataPointer, this.rawData.Length);
        }

        public Ixdalin.VideoSDK.MediaDatabase.Time64 EndTime
        {
            get
            {
                return this.endTimestamp;
            }
        }

        public Ixdalin.VideoSDK.MediaDatabase.Time64 StartTime
        {
            get
            {
                return this.startTimestamp;
            }
        }

        public Boolean GetCell(int row, int col)
        {
            return ((this.rawData[this.GetByteIndex(row, col)] & this.GetBitMask(row)) != 0);
        }

        private int GetByteIndex(int row, int col)
        {
            // Checks both indexes against the 1-based ranges before any array access.
            if (row > this.rowCount || row < 1
                || col > this.colCount || col < 1)
                throw new ArgumentOutOfRangeException();

            // With 10 rows (2 bytes per column), row 10 at column 3 gives index 2*2 + 9/8 = 5.
            return (col - 1) * bytesPerCol + (row - 1) / 8;
        }

        private byte GetBitMask(int row)
        {
            // Row 10 gives 1 << (9 % 8) = 2; rows 1, 9 and 17 all use bit 0 of their own byte.
            return (byte)(1 << ((row - 1) % 8));
        }

        /// <summary>
        /// Returns the live array rather than a copy, so caller writes change the cells;
        /// GetRawData2 returns the same array.
        /// </summary>
        public byte[] GetRawData()
        {
            return this.rawData;
        }

        public byte[] GetRawData2()
        {
            return this.rawData;
        }

        public void SetCell(int row, int col, bool value)
        {
            int index = GetByteIndex(row, col);
            byte mask = GetBitMask(row);
            if (value)
            {
                rawData[index] |= mask;
            }
            else
            {
                // ANDs with the inverted mask, clearing only this row's bit and leaving the seven
                // other rows sharing the byte intact.
                rawData[index] &= (byte)~mask;
            }
        }

        #endregion
        
    }
}
