/*
 * Runs an authentify operation on an archive over a time range on the background worker that
 * ModifyRangeAsync supplies, and extends its status reporting. When the task completes and
 * GetManipulated returns true, each sink that also implements IAuthentifyRangeTaskStatus gets the
 * transaction id and the time the task returned. The normal status notification then goes out
 * through the base class, which records the status and closes the run.
 */
namespace Ixdalin.DVR.DVRProxy
{
    using TaskStatus = Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.TaskStatus;
    using RecType = Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.RecType;
    using System;
    using Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;
    using Ixdalin.VideoSDKs.DVR.DVRProxy.Playback;

    public class AuthentifyRangeAsync : ModifyRangeAsync, IAuthentifyRangeAsync
    {
        /// <summary>
        /// Unlike delete and protect, the range is passed to StartThread unchanged, without
        /// widening it to whole days.
        /// </summary>
        public void AuthentifyRange(IArchive archive, int trasactionId, DateTime from, DateTime to)
        {
            // start thread
            StartThread(archive, trasactionId, from, to, "AuthentifyRangeThread");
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
                // Runs on the worker thread. The base class then polls the returned task through
                // OnTimer.
                Task = archive.AuthentifyRange(from, to);
            }
        }

        protected override void OnCheckState(TaskStatus taskStatus)
        {
            // notify manipulated information
            IAuthentifyTask authentifyTask = Task as IAuthentifyTask;
            RecType recType;
            DateTime from;
            // The manipulated callback fires only on a Completed status and only when
            // GetManipulated returns true. The record type it returns is not used.
            if (authentifyTask != null &&  taskStatus == TaskStatus.TaskStatus_Completed &&
                 authentifyTask.GetManipulated(out recType, out from))
            {
                // notify manipulated information
                foreach (IModifyRangeTaskStatus sink in TaskStateEvent)
                {
                    // Sinks that implement only IModifyRangeTaskStatus are skipped here, but they
                    // still receive the status from base.OnCheckState.
                    IAuthentifyRangeTaskStatus authentifyRangeTaskStatus = sink as IAuthentifyRangeTaskStatus;
                    if (authentifyRangeTaskStatus != null)
                    {
                        authentifyRangeTaskStatus.OnManipulated(trasactionId, from);
                    }
                }
            }

            // notify value
            base.OnCheckState(taskStatus);
        }
    }
}
