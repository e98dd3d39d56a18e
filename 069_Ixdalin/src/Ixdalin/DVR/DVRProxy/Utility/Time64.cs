/*
 * Holds a DateTime inside a subclass of the media database Time64 type and exposes it through a
 * read-write UTC property.
 */
using System;
using Ixdalin.VideoSDK.MediaDatabase;


namespace Ixdalin.DVR.DVRProxy.Utility
{
    public class Time64 : Ixdalin.VideoSDK.MediaDatabase.Time64
    {
          private DateTime dateTime;
        
        public Time64(DateTime dateTime)
        {
            this.dateTime = dateTime;
        }

           /// <summary>
           /// The value is stored and returned unchanged; nothing here converts it to UTC or checks
           /// its Kind.
           /// </summary>
           public DateTime UTC
        {
            get
            {
                return dateTime;
            }
            set
            {
                dateTime = value;
            }
        }
    }
}
