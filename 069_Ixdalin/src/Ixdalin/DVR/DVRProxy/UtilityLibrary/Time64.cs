/*
 * Wraps a DateTime as the media database's Time64 type and ITime64; UTC returns and replaces the
 * stored value exactly as given, without converting its Kind.
 */
using Ixdalin.VideoSDK.GCALib;
using System;

namespace Ixdalin.DVR.DVRProxy.UtilityLibrary
{
    /// <summary>
    /// ITime64 Implementation.
    /// </summary>
    public class Time64 : Ixdalin.VideoSDK.MediaDatabase.Time64, ITime64
    {
        private DateTime dateTime;

        public Time64(DateTime dateTime)
        {
            this.dateTime = dateTime;
        }

        public DateTime UTC
        {
            get
            {
                return this.dateTime;
            }
            set
            {
                this.dateTime = value;
            }
        }
    }
}
