/*
 * Shows the WPF wait cursor while work runs, using a static count so overlapping requests share
 * one cursor. Instances raise the count when created and lower it once on Dispose, for use in
 * using blocks. ExecuteBusyCursor wraps an action the same way and resets even when the action
 * throws. Cursor changes are queued onto the UI thread and skipped in unit tests.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Ixdalin.OnvifCameraEventDriverTool.Common
{
    internal class WaitCursor : IDisposable
    {
        /// <summary>
        /// Open busy requests across all instances and ExecuteBusyCursor calls.
        /// </summary>
        static int waitRequest = 0;

        public WaitCursor()
        {
            SetBusy();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        bool disposed = false;
        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag keeps a repeated Dispose from lowering the count twice.
            if (disposing && !disposed)
            {
                SetIdle();
                disposed = true;
            }
        }

        public static WaitCursor ShowBusyCursor()
        {
            return new WaitCursor();
        }

        public static void ExecuteBusyCursor(Action action)
        {
            SetBusy();

            try
            {
                action.Invoke();
            }
            catch
            {
                throw;
            }
            finally
            {
                SetIdle();
            }
        }

        private static void SetBusy()
        {
            // Only the step from zero to one sets the cursor. For example, two nested requests set
            // it once.
            if (waitRequest == 0)
            {
                if (!App.IsUnitTesting)
                {
                    HelperMethods.RunOnUIThreadAsync(() =>
                    {
                        Mouse.OverrideCursor = Cursors.Wait;
                    }, DispatcherPriority.Normal);
                }
            }

            waitRequest++;
        }

        private static void SetIdle()
        {
            waitRequest--;
            // The cursor is cleared only when the last open request ends.
            if (waitRequest == 0)
            {
                if (!App.IsUnitTesting)
                {
                    HelperMethods.RunOnUIThreadAsync(() =>
                    {
                        Mouse.OverrideCursor = null;
                    }, DispatcherPriority.Normal);
                }
            }
        }
    }
}
