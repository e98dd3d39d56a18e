/*
 * Sets or clears protection on archive recordings over whole days. As with delete, the range is
 * widened to the local start of the first day through the last millisecond of the last day. The
 * protect flag is kept in a field so ModifyRange can read it on the worker thread.
 */
namespace Ixdalin.DVR.DVRProxy
{
    using System;
    using Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;
    using Ixdalin.VideoSDKs.DVR.DVRProxy.Playback;

    public class ProtectRangeAsync : ModifyRangeAsync, IProtectRangeAsync
    {
        private bool protect;

        public void ProtectRange(IArchive archive, int trasactionId, DateTime From, DateTime To, bool protect)
        {
            // Stored before StartThread, so the worker reads the value from this call.
            this.protect = protect;

            // align time range
            DateTime from = new DateTime(From.Year, From.Month, From.Day, 0, 0, 0, 0, DateTimeKind.Local);
            DateTime to = new DateTime(To.Year, To.Month, To.Day, 23, 59, 59, 999, DateTimeKind.Local);

            // start thread
            StartThread(archive, trasactionId, from, to, "ProtectRangeThread");
        }

        protected override void ModifyRange()
        {
            IArchive archive = this.Archive;
            if (archive == null)
            {
                throw new NullReferenceException("archive");
            }
            else
            {
                // Passes the widened range and the stored flag. The base class polls the returned
                // task.
                Task = archive.ProtectRange(from, to, this.protect);
            }
        }

    }
}
