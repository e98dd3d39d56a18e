/*
 * Converts an AlarmDescriptor into the AlarmConfigData contract, copying scalar fields and
 * rebuilding its displayable and camera lists as arrays. The private helpers map numeric or enum
 * values onto the client's own enums. Any value without a matching case throws
 * ArgumentOutOfRangeException, so a single unknown show mode or content type fails the whole
 * conversion. ConvertPanoramicMode follows the same switch-and-throw pattern and is public.
 */
using Ixdalin.Cctv.DeviceApi;
using Ixdalin.Infrastructure.ArgumentGuard;
using Ixdalin.Vms.Shared.WebServices.Contracts.AlarmService;
using System;
using System.Linq;
using VideoDeviceAlarmAction = Ixdalin.Vms.Frontend.OpClient.Wcf.Alarms.VideoDeviceAlarmAction;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.Alarms
{
	public static class AlarmDescriptorConverter
	{
		public static AlarmConfigData ConvertTo(this AlarmDescriptor alarmDescriptor)
		{
			// A null descriptor is rejected here, before any of its members are read.
			ArgumentGuard.VerifyNullObject(alarmDescriptor, "alarmDescriptor");
			// The two recording flags for each camera come from AlarmRecordingMode. The first is
			// true for StartAlarmRecording or StopAlarmRecording, and the second only for
			// StopAlarmRecording. So Stop gives true,true, Start gives true,false, and any other
			// mode gives false,false.
			return new AlarmConfigData(
				alarmDescriptor.Key,
				alarmDescriptor.Title,
				alarmDescriptor.EventSourceDescriptor.DeviceId,
				alarmDescriptor.EventSourceDescriptor.DeviceName,
				alarmDescriptor.EventSourceDescriptor.StateEventValue,
				alarmDescriptor.ForceWorkflow,
				alarmDescriptor.WorkflowDocumentId,
				alarmDescriptor.MediaResourceId,
				alarmDescriptor.ScriptletId,
				alarmDescriptor.AlarmCameoDisplayables.Select(acc =>
				{
					// Null displayable entries stay null in the result, so the output array keeps
					// the source's length and element positions.
					if (acc != null)
					{
						return new CameraWithShowAction(acc.Index,
							acc.IdOfDisplayable,
							ConvertContentType(acc.ContentType),
							ConvertShowMode(acc.ShowMode),
							acc.PanoramicPosition);
					}
					return null;
				}).ToArray(),
				alarmDescriptor.AlarmCameras.Select(option => new CameraActionSetting(
					option.CameraId,
					option.PredefinedPositionIndex,
					option.AuxCommandId,
					option.AlarmRecordingMode == AlarmRecordingMode.StartAlarmRecording || option.AlarmRecordingMode == AlarmRecordingMode.StopAlarmRecording,
					option.AlarmRecordingMode == AlarmRecordingMode.StopAlarmRecording)).ToArray(),
				alarmDescriptor.AllowComment,
				alarmDescriptor.IsRecordOnly,
				alarmDescriptor.BlinkHotspots,
				alarmDescriptor.Priority,
				alarmDescriptor.ColorArgb);
		}

		public static PanoramicCameraViewMode ConvertPanoramicMode(int panoramicMode)
		{
			// The int is cast without a range check, so any value that lacks a case here falls
			// through to the exception.
			switch ((PanoramicViewMode)panoramicMode)
			{
				case PanoramicViewMode.CircleMode:
					return PanoramicCameraViewMode.CircleMode;
				case PanoramicViewMode.Quad1OnWallQuad11On31:
					return PanoramicCameraViewMode.Quad1OnWallQuad11On31;
				case PanoramicViewMode.Quad1On4Quad1On4Quad3On4:
					return PanoramicCameraViewMode.Quad1On4Quad1On4Quad3On4;
				case PanoramicViewMode.VirtualView:
					return PanoramicCameraViewMode.VirtualView;
				default:
					throw new ArgumentOutOfRangeException("panoramicMode", panoramicMode, null);
			}
		}

		/// <summary>
		/// The int is read as a CameraShowMode and mapped by name to the matching
		/// VideoDeviceAlarmAction; for example, ShowPlaybackWithLoop becomes ShowPlaybackWithLoop.
		/// </summary>
		private static VideoDeviceAlarmAction ConvertShowMode(int showMode)
		{
			switch ((CameraShowMode)showMode)
			{
				case CameraShowMode.ShowLive:
					return VideoDeviceAlarmAction.ShowLive;

				case CameraShowMode.ShowPlayback:
					return VideoDeviceAlarmAction.ShowPlayback;

				case CameraShowMode.ShowPlaybackInPause:
					return VideoDeviceAlarmAction.ShowPlaybackInPause;

				case CameraShowMode.ShowPlaybackWithLoop:
					return VideoDeviceAlarmAction.ShowPlaybackWithLoop;

				case CameraShowMode.ShowPlaybackInPauseWithLoop:
					return VideoDeviceAlarmAction.ShowPlaybackInPauseWithLoop;

				default:
					throw new ArgumentOutOfRangeException("showMode", showMode, null);
			}
		}

		private static AlarmCameoContentType ConvertContentType(AlarmDisplayableContentType contentType)
		{
			switch (contentType)
			{
				// Other has no same-named target and maps to Undefined.
				case AlarmDisplayableContentType.Other:
					return AlarmCameoContentType.Undefined;

				case AlarmDisplayableContentType.Document:
					return AlarmCameoContentType.Document;

				case AlarmDisplayableContentType.Camera:
					return AlarmCameoContentType.Camera;

				default:
					throw new ArgumentOutOfRangeException("contentType", contentType, null);
			}
		}
	}

}
