// Client-side result types of the device-control client (drives, exports, recordings, schedules, tasks).
using System;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.DeviceControl
{
    public enum DriveHandling { Keep, Eject, Finalize }

    public enum SafeExportResult { Success, Failed, Cancelled, NotEnoughSpace }

    public class DriveDescription
    {
        public string Name { get; set; }
        public long FreeBytes { get; set; }
        public bool IsRemovable { get; set; }
    }

    public class ExportStateInfo
    {
        public Guid ExportId { get; set; }
        public int Percentage { get; set; }
        public SafeExportResult Result { get; set; }
    }

    public class RecordingData
    {
        public Guid CameraId { get; set; }
        public DateTime StartTimeUtc { get; set; }
        public DateTime EndTimeUtc { get; set; }
    }

    public class TriggeredRecording
    {
        public Guid CameraId { get; set; }
        public DateTime TriggerTimeUtc { get; set; }
    }

    public class ScheduleChangeTimes
    {
        public DateTime[] ChangeTimesUtc { get; set; }
    }

    public class TaskDescriptor
    {
        public Guid TaskId { get; set; }
        public string Name { get; set; }
    }
}
