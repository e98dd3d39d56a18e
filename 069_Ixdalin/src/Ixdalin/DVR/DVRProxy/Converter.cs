/*
 * Translates values between the DVR service's data-contract types and the proxy's Core, Live,
 * Playback, DataContracts and interop types, using one static class whose overloads are all named
 * Convert and are chosen by the argument's compile-time type. Most enum overloads are exact
 * switches: each listed source member maps to one target member, and any other value throws
 * ArgumentOutOfRangeException, so a new source member fails until a case is added for it. Most
 * overloads run from service to proxy, while EventType, Granularity and the single AppDataField
 * run from proxy to service. The signal-quality overload merges flags instead of switching. The
 * item and hit array overloads wrap each element in a per-item object and return null for null or
 * empty input.
 */
using System;
using Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;

namespace Ixdalin.DVR.DVRProxy
{
	/// <summary>
	/// The class has no fields, so each overload's result depends only on its argument, and callers
	/// never name the target type because overload resolution picks the mapping.
	/// </summary>
	static class Converter
	{
		/// <summary>
		/// Maps the service's six sub-device kinds to the Core enum by name, adding the
		/// SubDeviceType_ prefix; for example, Relay becomes SubDeviceType_Relay.
		/// </summary>
		public static Ixdalin.VideoSDKs.DVR.DVRProxy.Core.SubDeviceType Convert( Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceType type)
		{
			switch (type)
			{
                case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceType.AlarmInput:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Core.SubDeviceType.SubDeviceType_AlarmInput;
                case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceType.AudioInput:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Core.SubDeviceType.SubDeviceType_AudioInput;
                case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceType.AudioOutput:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Core.SubDeviceType.SubDeviceType_AudioOutput;
                case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceType.Relay:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Core.SubDeviceType.SubDeviceType_Relay;
                case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceType.VideoInput:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Core.SubDeviceType.SubDeviceType_VideoInput;
                case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceType.VideoOutput:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Core.SubDeviceType.SubDeviceType_VideoOutput;
				default:
					// Reached for any value outside the six listed cases, such as an integer cast
					// to the enum that matches no member, so the caller gets an exception and
					// never a guessed kind.
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// NotSupported stays a separate result and is not folded into NotDetected, so later code
		/// can tell "no detection available" apart from "no motion seen".
		/// </summary>
		public static Ixdalin.VideoSDKs.DVR.DVRProxy.Live.MotionDetection Convert(MotionDetection motionDetection)
		{
			switch (motionDetection)
			{
				case MotionDetection.Detected:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Live.MotionDetection.MotionDetection_Detected;
				case MotionDetection.NotDetected:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Live.MotionDetection.MotionDetection_NotDetected;
				case MotionDetection.NotSupported:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Live.MotionDetection.MotionDetection_NotSupported;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Maps all seven recording modes, None included. The switch compares whole values, so
		/// ContinuousAndPreEvent is accepted only as that exact member and any other value throws.
		/// </summary>
		public static Ixdalin.VideoSDKs.DVR.DVRProxy.Live.RecordingMode Convert(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.RecordingMode Mode)
		{
			switch (Mode)
			{
				case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.RecordingMode.Alarm:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Live.RecordingMode.RecordingMode_Alarm;
				case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.RecordingMode.Continuous:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Live.RecordingMode.RecordingMode_Continuous;
				case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.RecordingMode.ContinuousAndPreEvent:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Live.RecordingMode.RecordingMode_ContinuousAndPreEvent;
				case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.RecordingMode.Motion:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Live.RecordingMode.RecordingMode_Motion;
				case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.RecordingMode.PreEvent:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Live.RecordingMode.RecordingMode_PreEvent;
				case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.RecordingMode.Manual:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Live.RecordingMode.RecordingMode_Manual;
				case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.RecordingMode.None:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Live.RecordingMode.RecordingMode_None;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Three presence states map one to one; None is kept apart from NotPresent rather than
		/// merged with it.
		/// </summary>
		public static Ixdalin.VideoSDKs.DVR.DVRProxy.Live.VideoInputSignalPresence Convert(VideoInputSignalPresence signalPresence)
		{
			switch (signalPresence)
			{
				case VideoInputSignalPresence.Present:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Live.VideoInputSignalPresence.VideoInputSignalPresence_Present;
				case VideoInputSignalPresence.NotPresent:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Live.VideoInputSignalPresence.VideoInputSignalPresence_NotPresent;
				case VideoInputSignalPresence.None:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Live.VideoInputSignalPresence.VideoInputSignalPresence_None;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Builds a flag set rather than picking one member. It starts from
		/// VideoInputSignalQuality_OK and ORs in the proxy flag for each of the four source flags
		/// whose bits are set. For example, TooDark combined with TamperDetected yields OK |
		/// TooDark | TamperDetected. Unlike the switch overloads it never throws: source bits
		/// outside these four are dropped, and a value with none of them returns OK alone.
		/// </summary>
		public static Ixdalin.VideoSDKs.DVR.DVRProxy.Live.VideoInputSignalQuality Convert(VideoInputSignalQuality Quality)
		{
			var result = Ixdalin.VideoSDKs.DVR.DVRProxy.Live.VideoInputSignalQuality.VideoInputSignalQuality_OK;

			// (Quality & flag) > 0 is true when any bit of that flag is set. The four checks are
			// independent, so their order does not change the result.
			if ((Quality & VideoInputSignalQuality.TooBright) > 0)
			{
				result |= Ixdalin.VideoSDKs.DVR.DVRProxy.Live.VideoInputSignalQuality.VideoInputSignalQuality_TooBright;
			}
			if ((Quality & VideoInputSignalQuality.TooDark) > 0)
			{
				result |= Ixdalin.VideoSDKs.DVR.DVRProxy.Live.VideoInputSignalQuality.VideoInputSignalQuality_TooDark;
			}
			if ((Quality & VideoInputSignalQuality.TooNoisy) > 0)
			{
				result |= Ixdalin.VideoSDKs.DVR.DVRProxy.Live.VideoInputSignalQuality.VideoInputSignalQuality_TooNoisy;
			}
			if ((Quality & VideoInputSignalQuality.TamperDetected) > 0)
			{
				result |= Ixdalin.VideoSDKs.DVR.DVRProxy.Live.VideoInputSignalQuality.VideoInputSignalQuality_TamperDetected;
			}

			return result;
		}

		/// <summary>
		/// Maps On, Off and None one to one; any other status throws.
		/// </summary>
		public static Ixdalin.VideoSDKs.DVR.DVRProxy.Live.AlarmInputStatus Convert(AlarmInputStatus Status)
		{
			switch (Status)
			{
				case AlarmInputStatus.On:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Live.AlarmInputStatus.AlarmInputStatus_On;
				case AlarmInputStatus.Off:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Live.AlarmInputStatus.AlarmInputStatus_Off;
				case AlarmInputStatus.None:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Live.AlarmInputStatus.AlarmInputStatus_None;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Only two audio-input states are accepted, OK and None; any other value throws.
		/// </summary>
		public static Ixdalin.VideoSDKs.DVR.DVRProxy.Live.AudioInputStatus Convert(AudioInputStatus Status)
		{
			switch (Status)
			{
				case AudioInputStatus.OK:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Live.AudioInputStatus.AudioInputStatus_OK;
				case AudioInputStatus.None:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Live.AudioInputStatus.AudioInputStatus_None;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Maps the three relay states On, Off and None by name.
		/// </summary>
		public static Ixdalin.VideoSDKs.DVR.DVRProxy.Live.RelayStatus Convert(RelayStatus Status)
		{
			switch (Status)
			{
				case RelayStatus.On:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Live.RelayStatus.RelayStatus_On;
				case RelayStatus.Off:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Live.RelayStatus.RelayStatus_Off;
				case RelayStatus.None:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Live.RelayStatus.RelayStatus_None;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Covers seven compression types, including Raw, Bmp and TamperRef_v10, each mapped to the
		/// member of the same name with the VideoComprType_ prefix.
		/// </summary>
		public static Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.VideoComprType Convert(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.VideoComprType type)
		{
			switch (type)
			{
				case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.VideoComprType.Bmp:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.VideoComprType.VideoComprType_Bmp;
				case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.VideoComprType.H264:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.VideoComprType.VideoComprType_H264;
				case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.VideoComprType.Jpeg:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.VideoComprType.VideoComprType_Jpeg;
				case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.VideoComprType.Mpeg4:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.VideoComprType.VideoComprType_Mpeg4;
				case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.VideoComprType.Mpeg4VCS:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.VideoComprType.VideoComprType_Mpeg4VCS;
				case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.VideoComprType.Raw:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.VideoComprType.VideoComprType_Raw;
				case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.VideoComprType.TamperRef_v10:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.VideoComprType.VideoComprType_TamperRef_v10;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// This mapping does not go name for name: MotionPlus becomes MotionInfoType_ChangedCells
		/// and IVMD becomes MotionInfoType_IVND. Renaming members on either side must keep these
		/// pairs.
		/// </summary>
		public static Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.MotionInfoType Convert(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.MotionDetectionType type)
		{
			switch (type)
			{
				case MotionDetectionType.None:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.MotionInfoType.MotionInfoType_None;
				case MotionDetectionType.MotionPlus:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.MotionInfoType.MotionInfoType_ChangedCells;
				case MotionDetectionType.IVMD:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.MotionInfoType.MotionInfoType_IVND;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Uncompr maps to AudioComprType_AudUncompr, and the two G726 variants stay distinct
		/// rather than sharing one target.
		/// </summary>
		public static Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.AudioComprType Convert(AudioComprType type)
		{
			switch (type)
			{
				case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioComprType.G711a:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.AudioComprType.AudioComprType_G711a;
				case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioComprType.G711u:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.AudioComprType.AudioComprType_G711u;
				case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioComprType.G726_Grabber:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.AudioComprType.AudioComprType_G726_Grabber;
				case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioComprType.G726_PC:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.AudioComprType.AudioComprType_G726_PC;
				case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioComprType.Uncompr:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.AudioComprType.AudioComprType_AudUncompr;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Accepts exactly three sample formats and maps each by name; any other value throws.
		/// </summary>
		public static Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.AudioSampleType Convert(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioSampleType type)
		{
			switch (type)
			{
				case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioSampleType.K16b16m:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.AudioSampleType.AudioSampleType_K16b16m;
				case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioSampleType.K8b16m:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.AudioSampleType.AudioSampleType_K8b16m;
				case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioSampleType.K8b8m:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.AudioSampleType.AudioSampleType_K8b8m;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Maps the four recording content kinds (alarms, application data, audio and video) to the
		/// Playback enum.
		/// </summary>
		public static Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.RecType Convert(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.RecType type)
		{
			switch (type)
			{
				case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.RecType.Alarms:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.RecType.RecType_Alarms;
				case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.RecType.AppData:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.RecType.RecType_AppData;
				case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.RecType.Audio:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.RecType.RecType_Audio;
				case Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.RecType.Video:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.RecType.RecType_Video;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Maps five task states. DeleteTask.GetStatus runs the delete client's status through this
		/// overload, so a status the service adds later would make GetStatus throw.
		/// </summary>
		public static Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.TaskStatus Convert(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.TaskStatus status)
		{
			switch (status)
			{
				case TaskStatus.Cancelled:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.TaskStatus.TaskStatus_Cancelled;
				case TaskStatus.Completed:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.TaskStatus.TaskStatus_Completed;
				case TaskStatus.Error:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.TaskStatus.TaskStatus_Error;
				case TaskStatus.None:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.TaskStatus.TaskStatus_None;
				case TaskStatus.Pending:
					return Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.TaskStatus.TaskStatus_Pending;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}			

		/// <summary>
		/// Returns null, not an empty array, when items is null or has no elements, so callers must
		/// check the result for null. Otherwise each element is wrapped in a new ImageItem at the
		/// same index, keeping the length and order; the elements themselves are passed to the
		/// constructor without a check.
		/// </summary>
		public static Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.IImageItem[] Convert(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.ImageItem[] items)
		{
			if (items != null && items.Length > 0)
			{
				var result = new Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.IImageItem[items.Length];
				for (int i = 0; i < items.Length; i++)
				{
					result[i] = new ImageItem(items[i]);
				}
				return result;
			}
			return null;
		}

		/// <summary>
		/// Follows the same rule as the image overload: null for null or empty input, otherwise one
		/// AudioItem per element at the same index.
		/// </summary>
		public static Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.IAudioItem[] Convert(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AudioItem[] items)
		{
			if (items != null && items.Length > 0)
			{
				var result = new Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.IAudioItem[items.Length];
				for (int i = 0; i < items.Length; i++)
				{
					result[i] = new AudioItem(items[i]);
				}
				return result;
			}
			return null;
		}

		/// <summary>
		/// Each service AppDataRecord becomes an AppDataItem at the same position, and null or
		/// empty input returns null.
		/// </summary>
		public static Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.IAppDataItem[] Convert(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataRecord[] records)
		{
			if (records != null && records.Length > 0)
			{
				var result = new Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts.IAppDataItem[records.Length];
				for (int i = 0; i < records.Length; i++)
				{
					result[i] = new AppDataItem(records[i]);
				}
				return result;
			}
			return null;
		}

		/// <summary>
		/// Wraps application-data query hits one for one in AppDataQueryHit and returns null when
		/// there are no hits.
		/// </summary>
		public static Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.IAppDataQueryHit[] Convert(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataQueryHit[] hits)
		{
			if (hits != null && hits.Length > 0)
			{
				var result = new Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.IAppDataQueryHit[hits.Length];
				for (int i = 0; i < hits.Length; i++)
				{
					result[i] = new AppDataQueryHit(hits[i]);
				}
				return result;
			}
			return null;
		}

		/// <summary>
		/// Wraps motion query hits one for one in MotionQueryHit; a search with no hits gives null,
		/// not an empty array.
		/// </summary>
		public static Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.IMotionQueryHit[] Convert(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.MotionQueryHit[] hits)
		{
			if (hits != null && hits.Length > 0)
			{
				var result = new Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.IMotionQueryHit[hits.Length];
				for (int i = 0; i < hits.Length; i++)
				{
					result[i] = new MotionQueryHit(hits[i]);
				}
				return result;
			}
			return null;
		}

		/// <summary>
		/// Runs from proxy to service: it copies Name and Value into a new service AppDataField.
		/// The field argument must not be null, because its members are read directly.
		/// </summary>
		public static Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataField Convert(Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.IAppDataField field)
		{
			return new Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataField()
			{
				Name = field.Name,
				Value = field.Value
			};
		}

		/// <summary>
		/// Unlike the item and hit overloads, this one has no null or empty guard. An empty array
		/// yields an empty result, and fields and each of its elements must be non-null, because
		/// Length, Name and Value are read directly. Each element's Name and Value are passed to
		/// the constructor in that order.
		/// </summary>
		public static Interop.DVRProxyInterfaces.AppDataField[] Convert(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.AppDataField[] fields)
		{
			var result = new Interop.DVRProxyInterfaces.AppDataField[fields.Length];
			for (var i = 0; i < fields.Length; i++)
			{
				var f = fields[i];
				result[i] = new AppDataField(f.Name, f.Value);
			}
			return result;
		}

		/// <summary>
		/// Runs from proxy to service for event types: six members are mapped by dropping the
		/// EventType_ prefix, and any other value throws.
		/// </summary>
		public static Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.EventType Convert(Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.EventType value)
		{
			switch (value)
			{
				case Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.EventType.EventType_Alarm:
					return Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.EventType.Alarm;
				case Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.EventType.EventType_AudioLoss:
					return Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.EventType.AudioLoss;
				case Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.EventType.EventType_Continuous:
					return Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.EventType.Continuous;
				case Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.EventType.EventType_Motion:
					return Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.EventType.Motion;
				case Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.EventType.EventType_Protected:
					return Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.EventType.Protected;
				case Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.EventType.EventType_VideoLoss:
					return Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.EventType.VideoLoss;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Maps six time steps from proxy to service by dropping the Granularity_ prefix; for
		/// example, Granularity_TenMinutes becomes TenMinutes.
		/// </summary>
		public static Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.Granularity Convert(Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.Granularity value)
		{
			switch (value)
			{
				case Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.Granularity.Granularity_Day:
					return Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.Granularity.Day;
				case Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.Granularity.Granularity_Hour:
					return Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.Granularity.Hour;
				case Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.Granularity.Granularity_Minute:
					return Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.Granularity.Minute;
				case Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.Granularity.Granularity_Second:
					return Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.Granularity.Second;
				case Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.Granularity.Granularity_TenMinutes:
					return Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.Granularity.TenMinutes;
				case Ixdalin.VideoSDKs.DVR.DVRProxy.Playback.Granularity.Granularity_TenSeconds:
					return Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.Granularity.TenSeconds;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Copies a _SYSTEMTIME field by field. wSecond is in the initializer, so the copy
		/// keeps the source seconds.
		/// </summary>
		public static Interop.DVRProxyInterfaces._SYSTEMTIME Convert(Interop.DVRProxyInterfaces._SYSTEMTIME value)
		{
			return new Interop.DVRProxyInterfaces._SYSTEMTIME()
			{
				wDay = value.wDay,
				wDayOfWeek = value.wDayOfWeek,
				wHour = value.wHour,
				wMilliseconds = value.wMilliseconds,
				wMinute = value.wMinute,
				wMonth = value.wMonth,
				wSecond = value.wSecond,
				wYear = value.wYear
			};
		} 
	}
}
