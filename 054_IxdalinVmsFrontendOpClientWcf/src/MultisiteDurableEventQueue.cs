using System;
using System.Collections.Generic;

using Ixdalin.Infrastructure.ArgumentGuard;
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Shared.LogbookWriter;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf;

/// <summary>
/// Sends each operator audit entry to the logbook writer of the site that owns the item. Null items
/// and items whose server has no client are ignored without an error.
/// </summary>
public class MultisiteDurableEventQueue : MultisiteClientBase<ILogbookWriter, ILogbookWriter>, ILogbookWriter, IDisposable
{
    #region Disposable interface

    protected bool IsDisposed
    {
        get;
        private set;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Holds no resources; it only records that the object was disposed, and calls after disposal
    /// are not blocked.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!IsDisposed)
        {
            try
            {
            }
            finally
            {
                IsDisposed = true;
            }
        }
    }

    #endregion

    #region OA Logs

    /// <summary>
    ///     Send the call up alarms and reports
    /// </summary>
    /// <param name="camera">Cameraitem</param>
    public void CallupCamera(CameraItem camera)
    {
        // A null item writes no entry and raises no error; the same rule holds for every
        // single-item method below.
        if (camera == null)
        {
            return;
        }

        if (Clients.TryGetValue(camera.ServerId, out var client))
        {
            client.CallupCamera(camera);
        }
    }

    /// <summary>
    ///     Send the close camera alarms and reports
    /// </summary>
    /// <param name="camera">Cameraitem</param>
    public void CloseCamera(CameraItem camera)
    {
        if (camera == null)
        {
            return;
        }

        if (Clients.TryGetValue(camera.ServerId, out var client))
        {
            client.CloseCamera(camera);
        }
    }

    /// <summary>
    ///     Send a print image alarms and reports
    /// </summary>
    /// <param name="camera">Cameraitem</param>
    public void PrintImage(CameraItem camera)
    {
        if (camera == null)
        {
            return;
        }

        if (Clients.TryGetValue(camera.ServerId, out var client))
        {
            client.PrintImage(camera);
        }
    }

    /// <summary>
    ///     Send a save image alarms and reports
    /// </summary>
    /// <param name="camera">Cameraitem</param>
    public void SaveImage(CameraItem camera)
    {
        if (camera == null)
        {
            return;
        }

        if (Clients.TryGetValue(camera.ServerId, out var client))
        {
            client.SaveImage(camera);
        }
    }

    /// <summary>
    ///     Send a delete video alarms and reports
    /// </summary>
    /// <param name="cameras">List of Cameraitem</param>
    /// <param name="message">the message box content</param>
    public void DeleteVideo(IEnumerable<CameraItem> cameras, string message)
    {
        // Each site receives only its own cameras with the same message. The cameras argument is
        // not null-checked, so null throws here.
        foreach (var subgroup in GetServerSortedItems(cameras))
        {
            if (Clients.TryGetValue(subgroup.Key, out var client))
            {
                client.DeleteVideo(subgroup.Value, message);
            }
        }
    }

    /// <summary>
    /// Groups cameras by ServerId in the order they first appear; an empty input gives an empty
    /// result. For example cameras on A, B, A give A with two and B with one.
    /// </summary>
    private static Dictionary<Guid, List<CameraItem>> GetServerSortedItems(IEnumerable<CameraItem> cameras)
    {
        Dictionary<Guid, List<CameraItem>> serverSortedCameras = new Dictionary<Guid, List<CameraItem>>();
        foreach (var camera in cameras)
        {
            // A null element throws here, unlike the single-camera methods, which skip null.
            if (!serverSortedCameras.TryGetValue(camera.ServerId, out var cameraList))
            {
                cameraList = new List<CameraItem>();
                serverSortedCameras.Add(camera.ServerId, cameraList);
            }

            cameraList.Add(camera);
        }

        return serverSortedCameras;
    }

    /// <summary>
    ///     Send a protect video alarms and reports
    /// </summary>
    /// <param name="cameras">List of Cameraitem</param>
    /// <param name="message">the message box content</param>
    public void ProtectVideo(IEnumerable<CameraItem> cameras, string message)
    {
        foreach (var subgroup in GetServerSortedItems(cameras))
        {
            if (Clients.TryGetValue(subgroup.Key, out var client))
            {
                client.ProtectVideo(subgroup.Value, message);
            }
        }
    }

    /// <summary>
    ///     Send an unprotect video alarms and reports
    /// </summary>
    /// <param name="cameras">List of Cameraitem</param>
    /// <param name="message">the message box content</param>
    public void UnprotectVideo(IEnumerable<CameraItem> cameras, string message)
    {
        foreach (var subgroup in GetServerSortedItems(cameras))
        {
            if (Clients.TryGetValue(subgroup.Key, out var client))
            {
                client.UnprotectVideo(subgroup.Value, message);
            }
        }
    }

    /// <summary>
    ///     Send a restrict video alarms and reports
    /// </summary>
    /// <param name="cameras">List of Cameraitem</param>
    /// <param name="message">the message box content</param>
    public void RestrictVideo(IEnumerable<CameraItem> cameras, string message)
    {
        foreach (var subgroup in GetServerSortedItems(cameras))
        {
            if (Clients.TryGetValue(subgroup.Key, out var client))
            {
                client.RestrictVideo(subgroup.Value, message);
            }
        }
    }

    /// <summary>
    ///     Send an unrestrict video alarms and reports
    /// </summary>
    /// <param name="cameras">List of Cameraitem</param>
    /// <param name="message">the message box content</param>
    public void UnrestrictVideo(IEnumerable<CameraItem> cameras, string message)
    {
        foreach (var subgroup in GetServerSortedItems(cameras))
        {
            if (Clients.TryGetValue(subgroup.Key, out var client))
            {
                client.UnrestrictVideo(subgroup.Value, message);
            }
        }
    }

    /// <summary>
    ///     Send a PTZ action alarms and reports
    /// </summary>
    /// <param name="camera">Cameraitem</param>
    /// <param name="threadSecurityContext">
    ///     If the logging method is does in a task or callback use the threadSecurityContext to
    ///     catch the 'catch the right' IvmsIdentity.
    ///     IF you just simply use thread.currentprincipal at the end (in a task, callback) you are going to get the
    ///     wrong identity because another operator start working with his wrong security token
    /// </param>
    public void PtzAction(CameraItem camera, string threadSecurityContext)
    {
        if (camera == null)
        {
            return;
        }

        // The security context is passed through unchanged so the receiving site can resolve the
        // operator identity even when this is called from a task or callback.
        if (Clients.TryGetValue(camera.ServerId, out var client))
        {
            client.PtzAction(camera, threadSecurityContext);
        }
    }

    /// <summary>
    ///     Send a save position to PTZ camera alarms and reports
    /// </summary>
    /// <param name="camera">Cameraitem</param>
    public void PtzSavePosition(CameraItem camera)
    {
        if (camera == null)
        {
            return;
        }

        if (Clients.TryGetValue(camera.ServerId, out var client))
        {
            client.PtzSavePosition(camera);
        }
    }

    /// <summary>
    ///     Send an script execution alarms and reports
    /// </summary>
    /// <param name="serverId">the ID of the server</param>
    /// <param name="scriptId">the ID of the script</param>
    /// <param name="scriptName">the name of the script</param>
    public void ExecuteScript(Guid serverId, Guid scriptId, string scriptName)
    {
        // Unlike the item methods there is no null item to check; an unknown or empty server id
        // just writes nothing.
        if (Clients.TryGetValue(serverId, out var client))
        {
            client.ExecuteScript(serverId, scriptId, scriptName);
        }
    }

    /// <summary>
    ///     Send a start manual recording alarms and reports
    /// </summary>
    /// <param name="camera">Cameraitem</param>
    public void StartManualRecording(CameraItem camera)
    {
        if (camera == null)
        {
            return;
        }

        if (Clients.TryGetValue(camera.ServerId, out var client))
        {
            client.StartManualRecording(camera);
        }
    }

    /// <summary>
    ///     Send a stop manual recording alarms and reports
    /// </summary>
    /// <param name="camera">Cameraitem</param>
    public void StopManualRecording(CameraItem camera)
    {
        if (camera == null)
        {
            return;
        }

        if (Clients.TryGetValue(camera.ServerId, out var client))
        {
            client.StopManualRecording(camera);
        }
    }

    /// <summary>
    ///     Send an export of video data alarms and reports
    /// </summary>
    /// <param name="exportInfo">ExportInfo</param>
    public void ExportVideoData(ExportInfo exportInfo)
    {
        if (exportInfo == null)
        {
            return;
        }

        // A copy is built for each site so a site never logs cameras owned by another; time range,
        // state, percentage, target, recorder and comment are repeated in every copy.
        foreach (var subGroup in GetServerSortedItems(exportInfo.ExportedCameras))
        {
            if (Clients.TryGetValue(subGroup.Key, out var client))
            {
                ExportInfo exportInfoForSingleSite = new ExportInfo(exportInfo.BeginOfTimeRangeUtc,
                                                                    exportInfo.EndOfTimeRangeUtc,
                                                                    exportInfo.FinalState,
                                                                    exportInfo.FinalPercentage,
                                                                    exportInfo.TargetDirectory,
                                                                    exportInfo.DiscRecorder,
                                                                    exportInfo.Comment);
                exportInfoForSingleSite.AddExportedCameras(subGroup.Value);
                client.ExportVideoData(exportInfoForSingleSite);
            }
        }
    }

    /// <summary>
    ///     Send an check of video authenticity alarms and reports
    /// </summary>
    /// <param name="authenticityInfo">AuthenticityInfo</param>
    public void CheckVideoAuthenticity(AuthenticityInfo authenticityInfo)
    {
        if (authenticityInfo == null)
        {
            return;
        }

        // Grouping is done by AuthenticityInfo itself; each site gets its own part.
        foreach (var serverGroup in AuthenticityInfo.GroupByServer(authenticityInfo))
        {
            if (Clients.TryGetValue(serverGroup.Key, out var client))
            {
                client.CheckVideoAuthenticity(serverGroup.Value);
            }
        }
    }

    /// <summary>
    ///     Set a new reference image.
    /// </summary>
    /// <param name="camera">Cameraitem</param>
    /// <param name="message">the message box content</param>
    public void SetReferenceImage(CameraItem camera, string message)
    {
        if (camera == null)
        {
            return;
        }

        if (Clients.TryGetValue(camera.ServerId, out var client))
        {
            client.SetReferenceImage(camera, message);
        }
    }

    /// <summary>
    ///     Send a open relay alarms and reports
    /// </summary>
    /// <param name="relay">RelayItem</param>
    public void RelayOpen(RelayItem relay)
    {
        if (relay == null)
        {
            return;
        }

        if (Clients.TryGetValue(relay.ServerId, out var client))
        {
            client.RelayOpen(relay);
        }
    }

    /// <summary>
    ///     Send a close relay alarms and reports
    /// </summary>
    /// <param name="relay">RelayItem</param>
    public void RelayClose(RelayItem relay)
    {
        if (relay == null)
        {
            return;
        }

        if (Clients.TryGetValue(relay.ServerId, out var client))
        {
            client.RelayClose(relay);
        }
    }

    /// <summary>
    ///     Send a logon alarms and reports
    /// </summary>
    /// <param name="serverId">the ID of the connected server</param>
    /// <param name="message">the message box content</param>
    public void Logon(Guid serverId, string message)
    {
        // An empty server id is rejected before the lookup, so a logon is never logged for a site
        // that has no id yet.
        if (serverId != Guid.Empty && Clients.TryGetValue(serverId, out var client))
        {
            client.Logon(serverId, message);
        }
    }

    /// <summary>
    ///     Send a logoff alarms and reports
    /// </summary>
    /// <param name="serverId">the ID of the connected server</param>
    /// <param name="message">the message box content</param>
    public void Logoff(Guid serverId, string message)
    {
        if (serverId != Guid.Empty && Clients.TryGetValue(serverId, out var client))
        {
            client.Logoff(serverId, message);
        }
    }

    /// <summary>
    ///     Add a new subject
    /// </summary>
    /// <param name="subject">SubjectItem</param>
    public void AddSubject(SubjectItem subject)
    {
        if (subject == null)
        {
            return;
        }

        if (Clients.TryGetValue(subject.ServerId, out var client))
        {
            client.AddSubject(subject);
        }
    }

    /// <summary>
    ///     Update subject's contact information.
    /// </summary>
    /// <param name="subject">SubjectItem</param>
    public void UpdateSubject(SubjectItem subject)
    {
        if (subject == null)
        {
            return;
        }

        if (Clients.TryGetValue(subject.ServerId, out var client))
        {
            client.UpdateSubject(subject);
        }
    }

    /// <summary>
    ///     Remove access subjects
    /// </summary>
    /// <param name="subject">SubjectItem</param>
    public void RemoveSubject(SubjectItem subject)
    {
        if (subject == null)
        {
            return;
        }

        if (Clients.TryGetValue(subject.ServerId, out var client))
        {
            client.RemoveSubject(subject);
        }
    }

    /// <summary>
    ///     Rename access subjects
    /// </summary>
    /// <param name="subject">SubjectItem</param>
    public void RenameSubject(SubjectItem subject)
    {
        if (subject == null)
        {
            return;
        }

        if (Clients.TryGetValue(subject.ServerId, out var client))
        {
            client.RenameSubject(subject);
        }
    }

    /// <summary>
    ///     Remove logs older than retention time.
    /// </summary>
    /// <param name="serverId">the ID of the connected server</param>
    /// <param name="message">the message box content</param>
    public void EraseDataFromLogbook(Guid serverId, string message)
    {
        // No empty-id check here, unlike Logon and Logoff; the lookup alone decides whether
        // anything is sent.
        if (Clients.TryGetValue(serverId, out var client))
        {
            client.EraseDataFromLogbook(serverId, message);
        }
    }

    #endregion
}
