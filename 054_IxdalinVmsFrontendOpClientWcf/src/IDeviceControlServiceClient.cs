using System;
using System.Threading.Tasks;
using Ixdalin.Vms.Frontend.OpClient.Wcf.DeviceControl;
using Ixdalin.Vms.Shared.WebServices.Contracts.DeviceControl;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    /// <summary>
    /// Interface of the WCF proxy for the <see cref="IDeviceControlServiceClient" />
    /// </summary>
    public interface IDeviceControlServiceClient : IVersion
    {
        //------------------------------------------------------------------------
        // Camera Export Service Section
        //------------------------------------------------------------------------

        /// <summary>
        /// Exports the recorded audio and video data of the given cameras and their relevant data for selected time period to the mov format.
        /// </summary>
        /// <param name="cameras">
        /// The ids of the cameras.
        /// </param>
        /// <param name="startTimeUtc">
        /// The start time for recording in utc.
        /// </param>
        /// <param name="endTimeUtc">
        /// The end time for recording in utc.
        /// </param>
        /// <param name="exportPath">
        /// The export path to be used.
        /// </param>
        /// <param name="exportName">
        /// The export name to be used.
        /// </param>
        /// <param name="comment">
        /// The comment to be used.
        /// </param>
        /// <param name="overWriteExisting">
        /// Indicates whether existing files should be overwritten.
        /// </param>
        /// <param name="userExclusive">
        /// Indicates whether the export is exclusive to the user.
        /// </param>
        /// <param name="driveHandling">
        /// The drive handling.
        /// </param>
        /// <param name="authContext">
        /// The authorization context of the calling user.
        /// </param>
        /// <param name="zipArchive">
        /// Indicates whether to zip the export or not.
        /// </param>
        /// <returns>
        /// The id of the export which can be used to monitor its progress.
        /// </returns>
        Guid CameraExportMov(Guid[] cameras, DateTime startTimeUtc, DateTime endTimeUtc, string exportPath, string exportName, string comment, bool overWriteExisting, bool userExclusive, DriveHandling driveHandling, AuthorizationContext authContext, bool zipArchive);

        /// <summary>
        /// Exports the recorded audio and video data of the given cameras and their relevant data for selected time period to the MP4 format.
        /// </summary>
        /// <param name="cameras">
        /// The ids of the cameras.
        /// </param>
        /// <param name="startTimeUtc">
        /// The start time for recording in utc.
        /// </param>
        /// <param name="endTimeUtc">
        /// The end time for recording in utc.
        /// </param>
        /// <param name="exportPath">
        /// The export path to be used.
        /// </param>
        /// <param name="exportName">
        /// The export name to be used.
        /// </param>
        /// <param name="comment">
        /// The comment to be used.
        /// </param>
        /// <param name="overWriteExisting">
        /// Indicates whether existing files should be overwritten.
        /// </param>
        /// <param name="userExclusive">
        /// Indicates whether the export is exclusive to the user.
        /// </param>
        /// <param name="driveHandling">
        /// The drive handling.
        /// </param>
        /// <param name="authContext">
        /// The authorization context of the calling user.
        /// </param>
        /// <param name="zipArchive">
        /// Indicates whether to zip the export or not.
        /// </param>
        /// <returns>
        /// The id of the export which can be used to monitor its progress.
        /// </returns>
        Guid CameraExportMp4(Guid[] cameras, DateTime startTimeUtc, DateTime endTimeUtc, string exportPath, string exportName, string comment, bool overWriteExisting, bool userExclusive, DriveHandling driveHandling, AuthorizationContext authContext, bool zipArchive);

        /// <summary>
        /// Exports the recorded audio, video and metadata of the given cameras for selected time period to native format.
        /// </summary>
        /// <param name="cameras">The ids of the cameras.</param>
        /// <param name="startTimeUtc">The start time for recording in utc.</param>
        /// <param name="endTimeUtc">The end time for recording in utc.</param>
        /// <param name="targetPath">The export path to be used.</param>
        /// <param name="exportName">The export name to be used.</param>
        /// <param name="comment">The comment to be used.</param>
        /// <param name="includePlayer">Indicates whether the player should be included. This parameter is obsolete and ignored</param>
        /// <param name="protectionPassword">The password for protecting the player with. If an empty password is used or an IP camera is used the player will not be password protected.</param>
        /// <param name="overWriteExisting">Indicates whether existing files should be overwritten.</param>
        /// <param name="userExclusive">Indicates whether the export is exclusive to the user.</param>
        /// <param name="driveHandling">The drive handling.</param>
        /// <param name="authContext">The authorization context of the calling user.</param>
        /// <param name="zipArchive">Indicates whether to zip the export or not.</param>
        /// <returns>The id of the export which can be used to monitor its progress.</returns>
        Guid CameraExportNative(Guid[] cameras, DateTime startTimeUtc, DateTime endTimeUtc, string targetPath,
            string exportName, string comment, bool includePlayer, string protectionPassword, bool overWriteExisting,
            bool userExclusive, DriveHandling driveHandling, AuthorizationContext authContext, bool zipArchive);

        /// <summary>
        /// Exports all the requested recordings.
        /// </summary>
        /// <param name="exportSetting">ExportSetting of the export.</param>
        /// <returns>The ids of the exports if started. Otherwise <see cref="Guid.Empty"/>.</returns>
        Guid ExportRecordings(ExportSetting exportSetting);

        /// <summary>
        /// Gets the current failure details and/or the full export path of a subset of the exports.
        /// </summary>
        /// <param name="exportIds">
        /// The ids of the exports.
        /// </param>
        /// <param name="startUtc">The start time of the desired range. Set to <see langword="null" /> for no restriction.</param>
        /// <param name="endUtc">The end time of the desired range. Set to <see langword="null" /> for no restriction.</param>
        /// <param name="onlyStartedByUser">Filter for exports that were started by this user.</param>
        /// <returns>
        /// The current states of the exports or null if the method fails.
        /// </returns>
        SafeExportResult[] GetExportResults(Guid[] exportIds, DateTime? startUtc, DateTime? endUtc, bool onlyStartedByUser);

        /// <summary>
        /// Estimates the disk space which will be required by a given native export operation.
        /// </summary>
        /// <param name="cameraIds">
        /// The ids of the cameras.
        /// </param>
        /// <param name="startUtc">
        /// The start time for the export in utc.
        /// </param>
        /// <param name="endUtc">
        /// The end time for the export in utc.
        /// </param>
        /// <param name="includePlayer">
        /// Indicates whether to include the player or not. This parameter is obsolete and ignored
        /// </param>
        /// <returns>
        /// The estimated size.
        /// </returns>
        long EstimateExportSizeNative(Guid[] cameraIds, DateTime startUtc, DateTime endUtc, bool includePlayer);

        /// <summary>
        /// Estimates the disk space which will be required by a given export operation.
        /// </summary>
        /// <param name="exportSetting">
        /// Information on export.
        /// </param>
        long EstimateExportSize(ExportSetting exportSetting);

        /// <summary>
        /// Gets the current state of an export.
        /// </summary>
        /// <param name="exportIds">
        /// The ids of the exports.
        /// </param>
        /// <returns>
        /// The current state of the export or null if the method fails.
        /// </returns>
        ExportStateInfo[] GetExportStates(Guid[] exportIds);

        /// <summary>
        /// Cancels the export with the given id.
        /// </summary>
        /// <param name="exportId">
        /// The id of the export to be cancelled.
        /// </param>
        /// <returns>
        /// Returns true if the export is either cancelled successfully or already cancelled and false otherwise.
        /// </returns>
        bool CancelExport(Guid exportId);

        // //------------------------------------------------------------------------
        // // Drive Control Service Section
        // //------------------------------------------------------------------------

        /// <summary>
        /// Gets a list of paths to all the available network and local drives in the server system.
        /// </summary>
        /// <returns>
        /// The paths of the available drives.
        /// </returns>
        DriveDescription[] GetAvailableDrives();

        /// <summary>
        /// Changes the recording state of cameras associated with the active profile to recording mode with <see cref="RecordingEndBehavior.None"/> behavior and <see cref="RecordingType"/> Manual.
        /// </summary>
        /// <param name="startRecordingSetting">The start recording setting.</param>
        /// <msdn-id>hh006182.aspx</msdn-id>
        void StartRecording(StartRecordingSetting startRecordingSetting);

        /// <summary>
        /// Switches the cameras to record and returns the recording id.
        /// </summary>
        /// <param name="cameraIds">
        /// The cameras to start recording.
        /// </param>
        /// <param name="name">
        /// The name of the recording.
        /// </param>
        /// <param name="recordingType">
        /// The type of the recording.
        /// </param>
        /// <returns>Returns the recording id.</returns>
        Guid StartRecording(Guid[] cameraIds, string name, RecordingType recordingType);

        /// <summary>
        /// Gets the recording data for the recordid from the cameras currently recording.
        /// </summary>
        /// <param name="recordingId">
        /// The id of the recording.
        /// </param>
        /// <returns>
        /// An array of <see cref="RecordingData"/> objects, highly likely only containing a single result depending upon the servers behaviour.
        /// </returns>
        RecordingData[] GetRecordingData(Guid recordingId);

        /// <summary>
        /// Stops a recording and gives the faulty cameras as out parameter.
        /// </summary>
        /// <param name="recordingId">
        /// The recording id to stop the recording.
        /// </param>
        /// <param name="failedCameras">
        /// The substract of the cameras belonging to the recording id which couldn't stop recording.
        /// </param>
        /// <param name="authContext">The authentication context to use for dual authorization as <see cref="AuthorizationContext"/>.</param>
        void StopRecording(Guid recordingId, out Guid[] failedCameras, AuthorizationContext authContext);

        /// <summary>
        /// Stops the recording for the given recording id.
        /// </summary>
        /// <param name="recordingId">
        /// The recording id to stop the recording process.
        /// </param>
        void StopRecording(Guid recordingId);

        /// <summary>
        /// Gets a value indicating whether the given schedule is active.
        /// </summary>
        /// <param name="scheduleId">
        /// The schedule id for which to validate.
        /// </param>
        /// <returns>
        /// A value indicating whether the given schedule is active. For invalid ids false is returned by default.
        /// </returns>
        bool IsScheduleActive(Guid scheduleId);

        /// <summary>
        /// Gets the changes of schedule states for a schedule. It returns state change times for the latest day change in schedule state per week. 
        /// </summary>
        /// <param name="scheduleId">
        /// The schedule id.
        /// </param>
        /// <returns>The times a schedule becomes activte or inactive.</returns>
        /// <msdn-id>hh137705</msdn-id>
        ScheduleChangeTimes GetStateChangesOfSchedule(Guid scheduleId);

        // This is an extra service for intrusion detection systems (IDS)

        /// <summary>Arm an intrusion panel area (e.g. detection group).</summary>
        /// <param name="areaId">Id of the area to be armed.</param>
        /// <param name="armingType">Type of arming.</param>
        /// <param name="authContext">Authorize context of the intrusion area.</param>
        /// <returns>Task waiting for <see cref="DeviceControlService.ArmIntrusionPanelAreaAsync(Guid, TypeOfArming, AuthorizationContext)" />.</returns>
        Task ArmIntrusionPanelAreaAsync(Guid areaId, TypeOfArming armingType, AuthorizationContext authContext);

        /// <summary>Revokes all currently active bells on the intrusion panel system in the given area (e.g. detection group).</summary>
        /// <param name="areaId">Id of the area in which to silence the bells.</param>
        /// <param name="authContext">Authorize context of the intrusion area.</param>
        void SilenceBellsForIntrusionPanelArea(Guid areaId, AuthorizationContext authContext);

        /// <summary>Revokes all currently active bells on the intrusion panel system in the given area (e.g. detection group).</summary>
        /// <param name="areaId">Id of the area in which to silence the bells.</param>
        /// <param name="authContext">Authorize context of the intrusion area.</param>
        /// <returns>Task waiting for <see cref="DeviceControlService.SilenceBellsForIntrusionPanelAreaAsync(Guid, AuthorizationContext)" />.</returns>
        Task SilenceBellsForIntrusionPanelAreaAsync(Guid areaId, AuthorizationContext authContext);

        /// <summary>Sends the intrusion command to a door.</summary>
        /// <param name="doorId">The door's identifier.</param>
        /// <param name="doorCommand">Command for the status of an intrusion door.</param>
        /// <param name="authContext">The authentication context of the calling user.</param>
        void SendCommandToIntrusionPanelDoor(Guid doorId, DoorCommand doorCommand, AuthorizationContext authContext);

        /// <summary>Sends the intrusion command to a door.</summary>
        /// <param name="doorId">The door's identifier.</param>
        /// <param name="doorCommand">Command for the status of an intrusion door.</param>
        /// <param name="authContext">The authentication context of the calling user.</param>
        /// <returns>Task waiting for <see cref="DeviceControlService.SendCommandToIntrusionPanelDoorAsync(Guid, DoorCommand, AuthorizationContext)" />.</returns>
        Task SendCommandToIntrusionPanelDoorAsync(Guid doorId, DoorCommand doorCommand, AuthorizationContext authContext);

        /// <summary>Changes the bypass mode of a point on the intrusion panel system.</summary>
        /// <param name="pointId">The id of the point previously called monitoring line (MLI in MGW) to change the bypass mode.</param>
        /// <param name="bypassMode">The desired bypass mode of the point.</param>
        /// <param name="authContext">The authentication context of the calling user.</param>
        void SwitchIntrusionPanelPointsBypassMode(Guid pointId, BypassMode bypassMode, AuthorizationContext authContext);

        /// <summary>Changes the bypass mode of a point on the intrusion panel system.</summary>
        /// <param name="pointId">The id of the point previously called monitoring line (MLI in MGW) to change the bypass mode.</param>
        /// <param name="bypassMode">The desired bypass mode of the point.</param>
        /// <param name="authContext">The authentication context of the calling user.</param>
        /// <returns>Task waiting for <see cref="DeviceControlService.SwitchIntrusionPanelPointsBypassModeAsync(Guid, BypassMode, AuthorizationContext)" />.</returns>
        Task SwitchIntrusionPanelPointsBypassModeAsync(Guid pointId, BypassMode bypassMode, AuthorizationContext authContext);

        // //------------------------------------------------------------------------
        // // Task registry Service Section
        // //------------------------------------------------------------------------

        /// <summary>
        /// Registers a task at the task registry.
        /// </summary>
        /// <param name="taskId">
        /// The id of the task to be registered.
        /// </param>
        /// <param name="taskDescriptor">
        /// The descriptor of the task.
        /// </param>
        void RegisterTaskAtTaskRegistry(Guid taskId, TaskDescriptor taskDescriptor);

        /// <summary>
        /// Unregisters a task at the task registry.
        /// </summary>
        /// <param name="taskId">
        /// The id of the task to be unregistered.
        /// </param>
        void UnregisterTaskAtTaskRegistry(Guid taskId);

        // //------------------------------------------------------------------------
        // // Virtual Input Service Section
        // //------------------------------------------------------------------------

        /// <summary>
        /// Sends the data to virtual input with the given id.
        /// </summary>
        /// <param name="virtualInputId">
        /// The id of the virtual input to which the data should be send.
        /// </param>
        /// <param name="externalId">The external id.</param>
        /// <param name="data">
        /// The data to be send.
        /// </param>
        void SendVirtualInputData(Guid virtualInputId, long externalId, params string[] data);

        // //------------------------------------------------------------------------
        // // Logbook writer Service Section
        // //------------------------------------------------------------------------

        void WriteToLogbook(string message, AuthorizationContext context);

        // //------------------------------------------------------------------------
        // // PTZ Dome Control Service Section
        // //------------------------------------------------------------------------

        /// <summary>
        /// Performs Dome Camera pan tilt zoom operation
        /// </summary>
        /// <param name="cameraId">The id of the camera.</param>
        /// <param name="panSpeed">pan speed</param>
        /// <param name="tiltSpeed">The tilt speed.</param>
        /// <param name="zoomSpeed">The zoom speed.</param>
        /// <param name="authContext">The authentication context of the calling user.</param>
        void PanTiltZoomDomeCamera(Guid cameraId, int panSpeed, int tiltSpeed, int zoomSpeed, AuthorizationContext authContext);

        /// <summary>
        /// Performs Dome Camera focus control
        /// </summary>
        /// <param name="cameraId">The id of the camera.</param>
        /// <param name="focusSpeed">focus speed</param>        
        /// <param name="authContext">The authentication context of the calling user.</param>
        void ChangeDomeCameraFocus(Guid cameraId, int focusSpeed, AuthorizationContext authContext);

        /// <summary>
        /// Performs Dome Camera iris control
        /// </summary>
        /// <param name="cameraId">The id of the camera.</param>
        /// <param name="irisSpeed">iris speed</param>        
        /// <param name="authContext">The authentication context of the calling user.</param>
        void ChangeDomeCameraIris(Guid cameraId, int irisSpeed, AuthorizationContext authContext);

        /// <summary>
        /// Moves the PTZ Dome camera to the specified predefined position.
        /// </summary>
        /// <param name="cameraId">The id of the camera.</param>
        /// <param name="predefinedPosition">The predefined position ID with possible values 1-99.</param>
        /// <param name="authContext">The authentication context of the calling user.</param>
        void MoveDomeCameraToPredefinedPosition(Guid cameraId, int predefinedPosition, AuthorizationContext authContext);

        /// <summary>
        /// Sets the current pan, tilt, and zoom coordinates as the specified predefined position for the PTZ Dome camera.
        /// </summary>
        /// <param name="cameraId">The id of the camera.</param>
        /// <param name="predefinedPosition">he predefined position ID with possible values 1-99.</param>
        /// <param name="authContext">The authentication context of the calling user.</param>
        void SetDomeCameraPredefinedPosition(Guid cameraId, int predefinedPosition, AuthorizationContext authContext);

        /// <summary>
        /// Sends the specified proprietary auxiliary command to the PZT Dome camera.
        /// </summary>
        /// <param name="cameraId">The id of the camera.</param>
        /// <param name="domeCommandId">The proprietary auxiliary command ID with a range from 0 to 255 provided for both the onCommandChar and offCommandChar settings.</param>
        /// <param name="commandValue">The Aux value and it could be CmdOn or CmdOff</param>
        /// <param name="authContext">The authentication context of the calling user.</param>
        void SendAuxCommandToDomeCamera(Guid cameraId, int domeCommandId, AuxCommandValue commandValue, AuthorizationContext authContext);

        /// <summary>
        /// Sends the configured AUX command to the PZT Dome camera.
        /// </summary>
        /// <param name="cameraId">he ID of the camera.</param>
        /// <param name="numberIdOfConfiguredAuxCommand">The number ID of the configured AUX command 1-4.</param>
        /// <param name="authContext">The authentication context of the calling user.</param>
        void SendConfiguredAuxCmdToDomeCamera(Guid cameraId, int numberIdOfConfiguredAuxCommand, AuthorizationContext authContext);

        // //------------------------------------------------------------------------
        // // Camera Event Action Service Section
        // //------------------------------------------------------------------------

        /// <summary>
        /// Sends an email to a given set of receivers using a given email provider
        /// Recipients are separated by a ";" delimiter
        /// </summary>
        /// <param name="emailProviderId">The id of the email provider to use.</param>
        /// <param name="receivers">The addresses of all receivers.</param>
        /// <param name="subject">The subject of the email.</param>
        /// <param name="message">The body of the email.</param>
        /// <param name="context">The context of a user on behalf the server's logon task operates.</param>
        void SendEmail(Guid emailProviderId, string receivers, string subject, string message, AuthorizationContext context);

        /// <summary>
        /// Sends data to be stored on the camera's SD card.
        /// </summary>
        /// <param name="cameraId">The id of the camera.</param>
        /// <param name="application">Name of the consumer application.</param>
        /// <param name="dateTimeUtc">The operation time in UTC.</param>
        /// <param name="data">The information to be sent to the camera.</param>
        /// <param name="context">The context of a user on behalf the server's logon task operates.</param>
        void SendCameraData(Guid cameraId, string application, DateTime dateTimeUtc, string[] data, AuthorizationContext context);

        /// <summary>
        /// Stops the recording of the given type on one camera, on behalf of the user described by
        /// the context.
        /// </summary>
        void CameraStopRecording(Guid cameraId, RecordingType recordingType, AuthorizationContext context);

        /// <summary>
        /// Returns a list of triggered recordings based on the specified query parameters.
        /// </summary>
        /// <param name="recordingIds">The identifiers list of recordings. Pass an <b>null</b> value to skip this filter.</param>
        /// <param name="name">The name of the recordings to be filtered. Pass an <b>null</b> value to skip this filter.</param>
        /// <param name="triggeredAfter">The recording that are triggered/started after this datetime.. Pass an <b>null</b> value to skip this filter.</param>
        /// <param name="triggeredBefore">The recording that are triggered/started before this datetime. Pass an <b>null</b> value to skip this filter.</param>
        /// <param name="authContext">The authentication context of the calling user as <see cref="AuthorizationContext"/>.</param>
        /// <returns>An a list of <see cref="TriggeredRecording"/> matching the query parameters.</returns>
        TriggeredRecording[] FindTriggeredRecordings(
            Guid[] recordingIds,
            string name,
            DateTime? triggeredAfter,
            DateTime? triggeredBefore,
            AuthorizationContext authContext);

        /// <summary>
        /// Protects the recording of one camera between the two UTC times. The bool result reports
        /// whether the call succeeded.
        /// </summary>
        bool CameraProtectRecording(Guid cameraId, DateTime fromUtc, DateTime toUtc);

        /// <summary>
        /// Removes the protection from the recording of one camera between the two UTC times. The
        /// bool result reports whether the call succeeded.
        /// </summary>
        bool CameraUnprotectRecording(Guid cameraId, DateTime fromUtc, DateTime toUtc);

        /// <summary>
        /// Asynchronous call that takes no arguments, so the reset always applies to the server
        /// this client is connected to.
        /// </summary>
        Task ResetThreatLevelAsync();
    }
}
