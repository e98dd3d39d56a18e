// Logbook of operator actions: the writer interface and the items (cameras, relays, subjects, exports) it records.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.Vms.Shared.LogbookWriter
{
    public class CameraItem
    {
        public CameraItem(Guid cameraId, Guid serverId, string name)
        {
            CameraId = cameraId;
            ServerId = serverId;
            Name = name;
        }

        public Guid CameraId { get; }
        public Guid ServerId { get; }
        public string Name { get; }
    }

    public class RelayItem
    {
        public RelayItem(Guid relayId, Guid serverId, string name)
        {
            RelayId = relayId;
            ServerId = serverId;
            Name = name;
        }

        public Guid RelayId { get; }
        public Guid ServerId { get; }
        public string Name { get; }
    }

    public class SubjectItem
    {
        public SubjectItem(Guid subjectId, Guid serverId, string name)
        {
            SubjectId = subjectId;
            ServerId = serverId;
            Name = name;
        }

        public Guid SubjectId { get; }
        public Guid ServerId { get; }
        public string Name { get; }
    }

    public class ExportInfo
    {
        private readonly List<CameraItem> exportedCameras = new List<CameraItem>();

        public ExportInfo(DateTime beginOfTimeRangeUtc, DateTime endOfTimeRangeUtc, string finalState, int finalPercentage, string targetDirectory, string discRecorder, string comment)
        {
            BeginOfTimeRangeUtc = beginOfTimeRangeUtc;
            EndOfTimeRangeUtc = endOfTimeRangeUtc;
            FinalState = finalState;
            FinalPercentage = finalPercentage;
            TargetDirectory = targetDirectory;
            DiscRecorder = discRecorder;
            Comment = comment;
        }

        public DateTime BeginOfTimeRangeUtc { get; }
        public DateTime EndOfTimeRangeUtc { get; }
        public string FinalState { get; }
        public int FinalPercentage { get; }
        public string TargetDirectory { get; }
        public string DiscRecorder { get; }
        public string Comment { get; }
        public IEnumerable<CameraItem> ExportedCameras => exportedCameras;

        public void AddExportedCameras(IEnumerable<CameraItem> cameras)
        {
            exportedCameras.AddRange(cameras);
        }
    }

    public class AuthenticityInfo
    {
        private readonly List<CameraItem> cameras = new List<CameraItem>();

        public AuthenticityInfo(DateTime beginUtc, DateTime endUtc, bool isAuthentic)
        {
            BeginUtc = beginUtc;
            EndUtc = endUtc;
            IsAuthentic = isAuthentic;
        }

        public DateTime BeginUtc { get; }
        public DateTime EndUtc { get; }
        public bool IsAuthentic { get; }
        public IEnumerable<CameraItem> Cameras => cameras;

        public void AddCameras(IEnumerable<CameraItem> items)
        {
            cameras.AddRange(items);
        }

        /// <summary>One info per server with the cameras of that server.</summary>
        public static IEnumerable<KeyValuePair<Guid, AuthenticityInfo>> GroupByServer(AuthenticityInfo info)
        {
            return info.cameras.GroupBy(c => c.ServerId).Select(g =>
            {
                var part = new AuthenticityInfo(info.BeginUtc, info.EndUtc, info.IsAuthentic);
                part.AddCameras(g);
                return new KeyValuePair<Guid, AuthenticityInfo>(g.Key, part);
            }).ToList();
        }
    }

    public interface ILogbookWriter
    {
        void CallupCamera(CameraItem camera);
        void CloseCamera(CameraItem camera);
        void PrintImage(CameraItem camera);
        void SaveImage(CameraItem camera);
        void DeleteVideo(IEnumerable<CameraItem> cameras, string message);
        void ProtectVideo(IEnumerable<CameraItem> cameras, string message);
        void UnprotectVideo(IEnumerable<CameraItem> cameras, string message);
        void RestrictVideo(IEnumerable<CameraItem> cameras, string message);
        void UnrestrictVideo(IEnumerable<CameraItem> cameras, string message);
        void PtzAction(CameraItem camera, string threadSecurityContext);
        void PtzSavePosition(CameraItem camera);
        void ExecuteScript(Guid serverId, Guid scriptId, string scriptName);
        void StartManualRecording(CameraItem camera);
        void StopManualRecording(CameraItem camera);
        void ExportVideoData(ExportInfo exportInfo);
        void CheckVideoAuthenticity(AuthenticityInfo authenticityInfo);
        void SetReferenceImage(CameraItem camera, string message);
        void RelayOpen(RelayItem relay);
        void RelayClose(RelayItem relay);
        void Logon(Guid serverId, string message);
        void Logoff(Guid serverId, string message);
        void AddSubject(SubjectItem subject);
        void UpdateSubject(SubjectItem subject);
        void RemoveSubject(SubjectItem subject);
        void RenameSubject(SubjectItem subject);
        void EraseDataFromLogbook(Guid serverId, string message);
    }
}
