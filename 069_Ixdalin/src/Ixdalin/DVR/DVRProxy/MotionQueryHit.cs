/*
 * Copies the From and To times of a service-side motion query hit into a read-only object exposed
 * through the playback IMotionQueryHit interface.
 */
using System;

namespace Ixdalin.DVR.DVRProxy
{
    public class MotionQueryHit : Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.IMotionQueryHit
    {
        private DateTime from;
        private DateTime to;

        /// <summary>
        /// Both DateTime values are copied here, so later changes to hit do not show through.
        /// </summary>
        public MotionQueryHit(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.MotionQueryHit hit) 
        {
            this.from = hit.From;
            this.to = hit.To;
        }

        #region IMotionQueryHit Members

        public DateTime From
        {
            get { return from; }
        }

        public DateTime To
        {
            get { return to; }
        }

        #endregion
    }
}
