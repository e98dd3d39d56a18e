/*
 * Base class for the delete, protect and authentify range operations. StartThread closes any
 * previous run, stores the archive, transaction id and range, and starts a WorkerThreadEx. Its
 * ThreadProc calls the subclass's ModifyRange to get an ITask, marks the status Pending and
 * registers OnTimer as the worker's timeout callback. OnTimer polls the task, carries out cancel
 * requests, and reports status and progress changes through OnCheckState and NotifyState. Once the
 * task is gone or the status leaves Pending, Close shuts the worker down and hands the task to
 * DisposableMgr.
 */
namespace Ixdalin.DVR.DVRProxy
{
    using System;
    using Ixdalin.VideoSDKs.DVR.DVRProxy.Core;
    using Ixdalin.VideoSDKs.DVR.DVRProxy.Playback;

    public abstract class ModifyRangeAsync : IModifyRangeAsync
    {
        /// <summary>
        /// Serializes StartThread and Close.
        /// </summary>
        private object syncObject = new object();
        private IArchive archive;
        private SyncList<IModifyRangeTaskStatus> taskStateEvent = new SyncList<IModifyRangeTaskStatus>();

        /// <summary>
        /// Written by StartThread under the lock, then read by subclasses in ModifyRange on the
        /// worker thread.
        /// </summary>
        protected DateTime from;
        protected DateTime to;
        protected int trasactionId;
        /// <summary>
        /// The last progress reported to sinks. It is forced to 100 when the task reports
        /// Completed.
        /// </summary>
        protected int progress;

        private WorkerThreadEx thread;
        private ITask task;
        /// <summary>
        /// The last status sent to sinks, which OnTimer compares with the task's own status. It
        /// keeps its default value until ThreadProc sets it to Pending.
        /// </summary>
        private TaskStatus taskStatus;
        private bool cancel;

        internal SyncList<IModifyRangeTaskStatus> TaskStateEvent
        {
            get
            {
                return taskStateEvent;
            }
        }

        public void AddEventSink(IModifyRangeTaskStatus eventSink)
        {
            taskStateEvent.Add(eventSink);
        }

        public void RemoveEventSink(IModifyRangeTaskStatus eventSink)
        {
            taskStateEvent.Remove(eventSink);
        }

        /// <summary>
        /// Only sets a flag: the next OnTimer tick cancels the task and reports Cancelled. A
        /// request made when the status is not Pending is ignored.
        /// </summary>
        public void Cancel()
        {
            // flag cancel
            if (taskStatus == TaskStatus.TaskStatus_Pending)
            {
                cancel = true;
            }
        }

        /// <summary>
        /// Called by StartThread, NotifyState, OnTimer and outside callers. The lock is re-entrant,
        /// so calling it from StartThread, which already holds the lock, does not block.
        /// </summary>
        public void Close()
        {
            lock (syncObject)
            {
                archive = null;

                // shutdown thread
                if (thread != null)
                {
                    thread.Shutdown();
                    thread = null;
                }

                // add task to disposable manager
                DisposableMgr.Instance.Add(task);                
                task = null;
            }
        }
       
        /// <summary>
        /// Returns the last reported values, read without locking.
        /// </summary>
        public void GetStatus(out TaskStatus status, out int progress)
        {
            status = this.taskStatus;
            progress = this.progress;
        }

        protected ITask Task
        {
            get
            {
                return task;
            }
            set
            {
                task = value;
            }
        }

        protected IArchive Archive
        {
            get
            {
                return archive;
            }
            set
            {
                archive = value;
            }
        }

        /// <summary>
        /// Records the status, sends it with the transaction id and the current progress to each
        /// sink, then closes the run when there is no task or the status is not Pending. A final
        /// Completed, Cancelled or Error notification is therefore followed by Close.
        /// </summary>
        private void NotifyState(TaskStatus taskStatus)
        {
            this.taskStatus = taskStatus;
            foreach (IModifyRangeTaskStatus sink in taskStateEvent)
            {
                sink.OnStatus(trasactionId, taskStatus, progress);
            }

            // clean up task
            if (this.Task == null || taskStatus != TaskStatus.TaskStatus_Pending)
            {
                Close(); 
            } 
        }

        /// <summary>
        /// Runs as the worker's timeout callback, after ThreadProc has registered it.
        /// </summary>
        private void OnTimer(object state)
        {
            try
            {
                // get current task
                ITask task = this.Task;

                // check state
                if (task != null)
                {
                    // The cancel flag is cleared before the task is cancelled, so each Cancel call
                    // is carried out once.
                    if (cancel)
                    {
                        cancel = false;
                        task.Cancel();
                        OnCheckState(TaskStatus.TaskStatus_Cancelled);
                    }
                    else
                    {
                        TaskStatus status;
                        int progress;
                        task.GetStatus(out status, out progress);
                        // Example: a task reporting Completed at 80 becomes progress 100, and a
                        // task reporting Pending at 100 becomes Completed. In both cases sinks see
                        // Completed with 100.
                        if (status == TaskStatus.TaskStatus_Completed)
                        {
                            progress = 100;
                        }
                        // trigger completed event
                        if (progress == 100 && status == TaskStatus.TaskStatus_Pending)
                        {
                            status = TaskStatus.TaskStatus_Completed;
                        }

                        // notify if task status changed
                        if (this.taskStatus != status || this.progress != progress)
                        {
                            // Only changes are passed on, so a tick with the same status and
                            // progress notifies no one.
                            this.progress = progress;
                            OnCheckState(status);
                        }
                    }
                }
                // clean up archive
                if (task == null || this.taskStatus != TaskStatus.TaskStatus_Pending)
                {
                    // Close may already have run in this tick through NotifyState.
                    Close(); 
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e);
                // Any failure while polling is reported as Error, which also closes the run.
                NotifyState(TaskStatus.TaskStatus_Error);
            }
        }

        /// <summary>
        /// Subclasses override this to add notifications. They must call the base method so the
        /// status is recorded and the run closes.
        /// </summary>
        protected virtual void OnCheckState(TaskStatus taskStatus)
        {
            NotifyState(taskStatus);
        }

        /// <summary>
        /// A new start ends any running operation: Close shuts its worker down and passes its task
        /// to DisposableMgr before the new values are stored.
        /// </summary>
        protected void StartThread(IArchive archive, int trasactionId, DateTime from, DateTime to, string threadName)
        {
            lock (syncObject)
            {
                // shutdown running task
                Close();

                this.trasactionId = trasactionId;
                this.archive = archive;
                this.from = from;
                this.to = to;

                thread = new WorkerThreadEx(threadName, ThreadProc, 0);
                thread.Start();
            }
        }

        /// <summary>
        /// Runs on the new worker. If ModifyRange throws, for example on a null archive, the status
        /// becomes Error and no timer is registered. Otherwise Pending is set so Cancel accepts
        /// requests and OnTimer keeps polling.
        /// </summary>
        private void ThreadProc(Object state)
        {
            try
            {
                // perform operation
                ModifyRange();

                // set that task is running
                taskStatus = TaskStatus.TaskStatus_Pending;

                // periodically check state
                thread.SetTimeoutCallback(OnTimer, 1000);
            }
            catch ( Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e);
                NotifyState(TaskStatus.TaskStatus_Error);
            }
        }

        protected abstract void ModifyRange();
       
    }
}
