using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixdalin.Vms.Shared.WebServices.Contracts.DecoderManagement;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.DecoderManagement
{
    /// <summary>
    /// Class for the DecoderManagement WCF client.
    /// </summary>
    public interface IDecoderManagementClient
    {
        /// <summary>
        /// Starts periodic polling of <see cref="MonitorGroupStatus" /> for given monitor group id.
        /// </summary>
        /// <param name="monitorGroupId">The monitor group id which status should be periodically checked.</param>
        /// <param name="onAlarm">Callback function.</param>
        void Subscribe(Guid monitorGroupId, Action<MonitorGroupStatus> onAlarm);

        /// <summary>
        /// Stops periodic polling of <see cref="MonitorGroupStatus" /> for given monitor group id.
        /// </summary>
        /// <param name="monitorGroupId">The monitor group id which status should not be periodically checked.</param>
        /// <param name="onAlarm">Callback function.</param>
        void Unsubscribe(Guid monitorGroupId, Action<MonitorGroupStatus> onAlarm);

        /// <summary>
        /// Displays a camera on a monitor channel.
        /// </summary>
        /// <param name="cameraId">The camera id.</param>
        /// <param name="monitorChannelId">The monitor channel id.</param>
        void DisplayCameraOnMonitorChannel(Guid cameraId, Guid monitorChannelId);

        /// <summary>
        /// Display a camera on a monitor channel
        /// </summary>
        /// <param name="cameraId">The camera id</param>
        /// <param name="monitorChannelId">The monitor channel id</param>
        /// <returns>True if executed command successfully otherwise false.</returns>
        bool TryDisplayCameraOnMonitorChannel(Guid cameraId, Guid monitorChannelId);

        /// <summary>
        /// Displays a camera on a monitor channel with options.
        /// </summary>
        /// <param name="cameraId">The camera id for which live or playback is requested.</param>
        /// <param name="monitorChannelId">The monitor channel id on which to display the camera.</param>
        /// <param name="options">The display options.</param>
        void DisplayCameraOnMonitorChannelWithOptions(Guid cameraId, Guid monitorChannelId, DisplayCameraOptions options);

        /// <summary>
        /// Display a Monitor group camera on a monitor channel
        /// </summary>
        /// <param name="camera">The camera to display.</param>
        /// <param name="monitorChannelId">The monitor channel id</param>
        /// <returns>True if executed command successfully otherwise false.</returns>
        Task DisplayMonitorGroupCameraOnMonitorChannelAsync(MonitorGroupCamera camera, Guid monitorChannelId);

        /// <summary>
        /// Disconnects all currently displayed cameras on a given monitor.
        /// </summary>
        /// <param name="monitorId">The monitor id.</param>
        Task DisconnectAllCamerasAsync(Guid monitorId);

        /// <summary>
        /// Performs command on the specified <see cref="MonitorGroupSequence" />.
        /// </summary>
        /// <param name="loadedSequenceId">The monitor group sequence identifier.</param>
        /// <param name="command">The command to execute.</param>
        void ExecuteCommandOnLoadedSequence(Guid loadedSequenceId, SequenceCommand command);

        /// <summary>
        /// Tries to perform command on the specified <see cref="MonitorGroupSequence" />.
        /// </summary>
        /// <param name="loadedSequenceId">The monitor group sequence identifier.</param>
        /// <param name="command">The command to execute.</param>
        /// <returns>True if executed command successfully otherwise false.</returns>
        Task TryExecuteCommandOnLoadedSequenceAsync(Guid loadedSequenceId, SequenceCommand command);

        /// <summary>
        /// Gets the current <see cref="MonitorGroupCamera" /> which is displayed on the
        /// given monitor channel.
        /// </summary>
        /// <param name="monitorChannelId">The monitor channel id.</param>
        /// <returns>The <see cref="MonitorGroupCamera" /> that is shown on the monitor channel. Returns an empty <see cref="Guid" /> when no camera was found.</returns>
        Guid GetCameraDisplayedOnMonitorChannel(Guid monitorChannelId);

        /// <summary>
        /// Gets the sequences currently loaded on any of the known monitors.
        /// </summary>
        /// <param name="loadedSequenceIds">The identifiers of the loaded sequences that should be filtered.</param>
        /// <param name="monitorIds">The monitors that should be filtered. </param>
        /// <returns>The loaded sequences on any of the monitors. Can be an empty list.</returns>
        LoadedSequenceInfo[] GetLoadedSequences(Guid[] loadedSequenceIds, Guid[] monitorIds);

        /// <summary>
        /// Gets the sequences currently loaded on any of the known monitors.
        /// </summary>
        /// <param name="loadedSequenceIds">The identifiers of the loaded sequences that should be filtered.</param>
        /// <param name="monitorIds">The monitors that should be filtered. </param>
        /// <returns>The loaded sequences on any of the monitors. Can be an empty list.</returns>
        Task<LoadedSequenceInfo[]> GetLoadedSequencesAsync(Guid[] loadedSequenceIds, Guid[] monitorIds);

        /// <summary>
        /// Gets the monitor state.
        /// </summary>
        /// <param name="monitorId">The monitor id.</param>
        /// <returns>Current state of a decoder monitor</returns>
        MonitorState GetMonitorState(Guid monitorId);

        /// <summary>
        /// Gets a value indicating whether the camera is displayable on the given monitor channel.
        /// </summary>
        /// <param name="cameraId">The camera id.</param>
        /// <param name="monitorChannelId">The monitor channel id.</param>
        /// <returns>True if camera is displayable otherwise false</returns>
        bool TryIsCameraDisplayableOnMonitorChannel(Guid cameraId, Guid monitorChannelId);

        /// <summary>
        /// Checks whether the given camera is displayable on the given monitor.
        /// </summary>
        /// <param name="cameraId">The camera to check.</param>
        /// <param name="monitorChannelId">The monitor channel id.</param>
        /// <returns>True if the given camera is displayable on the given monitor, otherwise false.</returns>
        /// <remarks>A camera might be deemed not displayable if, for instance, the given camera does not support the encoding of the monitor.</remarks>
        bool IsCameraDisplayableOnMonitorChannel(Guid cameraId, Guid monitorChannelId);

        /// <summary>
        /// Load a sequence on a monitor
        /// </summary>
        /// <param name="sequenceId">The sequence to load</param>
        /// <param name="monitorId">The monitor id</param>
        /// <returns>A loaded sequence id which represents a sequence on a monitor.</returns>
        Guid LoadSequenceOnMonitor(Guid sequenceId, Guid monitorId);

        /// <summary>
        /// Loads a sequence on the given monitor channels.
        /// </summary>
        /// <param name="sequenceId">The sequence to load.</param>
        /// <param name="monitorChannelIds">The monitor channels to use for the sequence.</param>
        /// <returns>A loaded sequence id which represents a sequence on a monitor.</returns>
        Guid LoadSequenceOnMonitorChannels(Guid sequenceId, Guid[] monitorChannelIds);

        /// <summary>
        /// Loads a sequence on the given monitor channels.
        /// </summary>
        /// <param name="sequenceId">The sequence to load.</param>
        /// <param name="monitorChannelIds">The monitor channels to use for the sequence.</param>
        /// <returns>A loaded sequence id which represents a sequence on a monitor.</returns>
        Task<Guid> LoadSequenceOnMonitorChannelsAsync(Guid sequenceId, Guid[] monitorChannelIds);

        /// <summary>
        /// Loads an automated sequence on the given monitor channel. The given cameras, monitorgroup channels, and dwell time make up the automated sequence.
        /// </summary>
        /// <param name="displayName">The display name of the automated sequence.</param>
        /// <param name="cameraIds">mThe cameras to use for the sequence.</param>
        /// <param name="monitorChannelsId">The monitor channels to use for the sequence.</param>
        /// <param name="userDwellTime">The user dwell time.</param>
        /// <returns>A loaded sequence ids which represent a an automated sequence on a monitor.</returns>
        Task<Guid> LoadAutomatedSequenceOnMonitorChannelAsync(string displayName, Guid[] cameraIds, Guid[] monitorChannelsId, int userDwellTime);

        /// <summary>
        /// Get the supported layouts of a specified monitor (they may vary upon actual connected hardware)
        /// </summary>
        /// <param name="monitorId">The monitor id</param>
        /// <returns>List of layouts of a specified monitor</returns>
        IEnumerable<DecoderDisplayLayout> GetSupportedDisplayLayouts(Guid monitorId);

        /// <summary>
        /// Gets the selected display layout of a specified monitor
        /// </summary>
        /// <param name="monitorId">The monitor id</param>
        /// <returns>Selected layout of a specified monitor</returns>
        /// <since>5.5</since>
        DecoderDisplayLayout GetSelectedDisplayLayout(Guid monitorId);

        /// <summary>
        /// Sets the monitor layout with a given layout ID.
        /// </summary>
        /// <param name="monitorId">ID of monitor that the layout is going to be selected.</param>
        /// <param name="layoutId">The layout ID</param>
        void SetMonitorLayout(Guid monitorId, int layoutId);

        /// <summary>
        /// Sets the monitor layout with a given layout ID.
        /// </summary>
        /// <param name="monitorId">ID of monitor that the layout is going to be selected.</param>
        /// <param name="layoutId">The layout ID</param>
        Task TrySetMonitorLayoutAsync(Guid monitorId, int layoutId);

        /// <summary>
        /// Sets the monitor OSD text.
        /// </summary>
        /// <param name="monitorId">The monitor id.</param>
        /// <param name="text">The text.</param>
        void SetMonitorOsdText(Guid monitorId, string text);

        /// <summary>
        /// Sets the monitor volume.
        /// </summary>
        /// <param name="monitorId">The monitor id.</param>
        /// <param name="volume">The volume.</param>
        void SetMonitorVolume(Guid monitorId, int volume);

        /// <summary>
        /// Sets the monitor volume.
        /// </summary>
        /// <param name="monitorId">The monitor id.</param>
        /// <param name="volume">The volume.</param>
        Task TrySetMonitorVolumeAsync(Guid monitorId, int volume);

        /// <summary>
        /// Unloads the specified <see cref="MonitorGroupSequence" />.
        /// </summary>
        /// <param name="loadedSequenceId">The monitor group sequence to unload.</param>
        void UnloadSequence(Guid loadedSequenceId);

        /// <summary>
        /// Tries to unload the specified <see cref="MonitorGroupSequence" />.
        /// </summary>
        /// <param name="loadedSequenceId">The monitor group sequence to unload.</param>
        /// <returns>True if opeartion succeeded</returns>
        Task TryUnloadSequenceAsync(Guid loadedSequenceId);

        /// <summary>
        /// Executes an <see cref="AlarmListCommand" /> on the given monitor group id.
        /// </summary>
        /// <param name="monitorGroupId">The monitor group id on which to perform the command.</param>
        /// <param name="command">The command to perform.</param>
        Task ProcessAlarmCommandAsync(Guid monitorGroupId, AlarmListCommand command);

        /// <summary>
        /// Resets all monitors in the given monitor group to default settings (including dispaly layout).
        /// </summary>
        /// <param name="monitorGroupId">The monitor group id.</param>
        Task ResetToDefaultSettingsAsync(Guid monitorGroupId);

        /// <summary>
        /// Gets a value indicating whether the DecoderManagement service is available.
        /// Can be:
        /// 1) True - if the service responds
        /// 2) False - if the service throws a FaultException caught in methods full-filling the conditions in the <see cref="DecoderManagementExceptionHandler"/>
        /// 3) Reraise any other exception or failure besides the FaultException.
        /// </summary>
        bool IsAvailable { get; }
    }
}
