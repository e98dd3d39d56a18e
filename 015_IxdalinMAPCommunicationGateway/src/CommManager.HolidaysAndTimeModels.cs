/*
 * Forwards access-profile, holiday, time-model and day-assignment requests from a session to the
 * user database socket tied to that session, and returns the socket's answer unchanged. Each
 * public method follows one path: an optional info log of its inputs, a lookup of the connection
 * through GetUserDBConnection with the session key, one call on that connection's UserDBSocket,
 * and a closing info log before returning. Methods that change data also pass the session key on
 * to the socket, while the read methods pass only their lookup values. No state is kept here
 * between calls and nothing is caught, so a failure in the lookup or the socket call reaches the
 * caller and no closing log line is written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Ixdalin.MAP.Communication.Common;
using log4net;
using Ixdalin.Utilities;



namespace Ixdalin.MAP.Communication.Gateway
{
	public partial class CommManager : MarshalByRefObject, IConnection
	{
		/// <summary>
		/// Links an area time model to an access profile by handing the relation object to the
		/// socket. The gateway takes the session key first but the socket method takes it last, so
		/// keep that order when adding a sibling call.
		/// </summary>
		public ResponseTypes AssignAreaTimeModelToAccessProfile(string sessionKey, AreaTimeModelAP areaTimeModelAccessProfile)
		{
			// With info logging off, the IsInfoEnabled check skips building the argument array and
			// boxing value arguments such as Guids and timestamps.
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start AssignAreaTimeModelToAccessProfile sessionKey={0}; areaTimeModelAccessProfile={1}",
					sessionKey, areaTimeModelAccessProfile);
			}

			// The connection is resolved again on every call instead of being held in a field, so
			// each request reaches whichever socket the session maps to at that moment.
			ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.AssignAreaTimeModelToAccessProfile(areaTimeModelAccessProfile, sessionKey);

			if (m_Logger.IsInfoEnabled)
			{
				// The end line repeats the inputs, so one log entry shows both the request and its
				// result without matching it to the start line.
				m_Logger.InfoFormat("End AssignAreaTimeModelToAccessProfile sessionKey={0}; areaTimeModelAccessProfile={1}; response={2}",
					sessionKey, areaTimeModelAccessProfile, response);
			}

			return response;
		}

		/// <summary>
		/// Lists the area time model relations stored for one access profile; the Guid is passed
		/// through unchecked, so an empty Guid reaches the socket as is.
		/// </summary>
		public List<AreaTimeModelAP> GetAreaTimeModelsAssignedToAccessProfile(string sessionKey, Guid accessProfileGuid)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start GetAreaTimeModelsAssignedToAccessProfile sessionKey={0}; accessProfileGuid={1}",
					sessionKey, accessProfileGuid);
			}

			List<AreaTimeModelAP> response = GetUserDBConnection(sessionKey).UserDBSocket.GetAreaTimeModelsAssignedToAccessProfile(accessProfileGuid);

			if (m_Logger.IsInfoEnabled)
			{
				// Only the number of rows is logged, not the rows, which keeps large results out
				// of the log. Reading Count here means that, with info logging on, this method
				// expects the socket to return a list rather than null.
				m_Logger.InfoFormat("End GetAreaTimeModelsAssignedToAccessProfile sessionKey={0}; accessProfileGuid={1}; responseCount={2}",
					sessionKey, accessProfileGuid, response.Count);
			}

			return response;
		}

		/// <summary>
		/// Reads the same relation from the other side: it returns AreaTimeModelAP rows, the same
		/// type as GetAreaTimeModelsAssignedToAccessProfile, filtered by area time model instead of
		/// by access profile.
		/// </summary>
		public List<AreaTimeModelAP> GetAccessProfilesAssignedToAreaTimeModel(string sessionKey, Guid areaTimeModelGuid)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start GetAccessProfilesAssignedToAreaTimeModel sessionKey={0}; areaTimeModelGuid={1}",
					sessionKey, areaTimeModelGuid);
			}

			List<AreaTimeModelAP> response = GetUserDBConnection(sessionKey).UserDBSocket.GetAccessProfilesAssignedToAreaTimeModel(areaTimeModelGuid);

			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End GetAccessProfilesAssignedToAreaTimeModel sessionKey={0}; areaTimeModelGuid={1}; responseCount={2}",
					sessionKey, areaTimeModelGuid, response.Count);
			}

			return response;
		}

		/// <summary>
		/// Returns every access profile to area time model relation with no filter; the session key
		/// only selects the connection.
		/// </summary>
		public List<AreaTimeModelAP> GetAllAccessProfileAreaTimeModelRelations(string sessionKey)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start GetAllAccessProfileAreaTimeModelRelations sessionKey={0}", sessionKey);
			}

			List<AreaTimeModelAP> response = GetUserDBConnection(sessionKey).UserDBSocket.GetAllAccessProfileAreaTimeModelRelations();

			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End GetAllAccessProfileAreaTimeModelRelations sessionKey={0}; responseCount={1}",
					sessionKey, response.Count);
			}

			return response;
		}

		/// <summary>
		/// Returns the relations the socket reports for the given timestamp; the value is forwarded
		/// as received, with no change to its kind or zone.
		/// </summary>
		public List<AreaTimeModelAP> GetModifiedAccessProfileAreaTimeModelRelations(string sessionKey, DateTime timestamp)
		{
			if (m_Logger.IsInfoEnabled)
			{
				// The MM/dd/yyyy HH:mm:ss format shows the timestamp to whole seconds, so
				// milliseconds and the DateTimeKind do not appear in the log even though the
				// socket receives them.
				m_Logger.InfoFormat("Start GetModifiedAccessProfileAreaTimeModelRelations sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}",
					sessionKey, timestamp);
			}

			List<AreaTimeModelAP> response = GetUserDBConnection(sessionKey).UserDBSocket.GetModifiedAccessProfileAreaTimeModelRelations(timestamp);

			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End GetModifiedAccessProfileAreaTimeModelRelations sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}; responseCount={2}",
					sessionKey, timestamp, response.Count);
			}

			return response;
		}

		/// <summary>
		/// Removes all access profile links of one area time model, addressed by Guid, in one
		/// socket call. DeleteAreaTimeModelToAccessProfileAssignment instead removes a single link
		/// given as a relation object.
		/// </summary>
		public ResponseTypes DeleteAccessProfileAssignmentsForAreaTimeModel(string sessionKey, System.Guid areaTimeModelGuid)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start DeleteAccessProfileAssignmentsForAreaTimeModel sessionKey={0}; areaTimeModelGuid={1}",
					sessionKey, areaTimeModelGuid);
			}

			ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.DeleteAccessProfileAssignmentsForAreaTimeModel(areaTimeModelGuid, sessionKey);

			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End DeleteAccessProfileAssignmentsForAreaTimeModel sessionKey={0}; areaTimeModelGuid={1}; response={2}",
					sessionKey, areaTimeModelGuid, response);
			}

			return response;
		}

		/// <summary>
		/// Mirror of DeleteAccessProfileAssignmentsForAreaTimeModel: removes all area time model
		/// links of one access profile, keyed by the profile's Guid.
		/// </summary>
		public ResponseTypes DeleteAreaTimeModelAssignmentsForAccessProfile(string sessionKey, System.Guid accessProfileGuid)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start DeleteAreaTimeModelAssignmentsForAccessProfile sessionKey={0}; accessProfileGuid={1}",
					sessionKey, accessProfileGuid);
			}

			// The call is wrapped over two lines but is still a single socket call.
			ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.
				DeleteAreaTimeModelAssignmentsForAccessProfile(accessProfileGuid, sessionKey);

			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End DeleteAreaTimeModelAssignmentsForAccessProfile sessionKey={0}; accessProfileGuid={1}; response={2}",
					sessionKey, accessProfileGuid, response);
			}

			return response;
		}

		/// <summary>
		/// Removes one specific link; the whole relation object is sent, so the socket decides
		/// which of its fields identify the row.
		/// </summary>
		public ResponseTypes	DeleteAreaTimeModelToAccessProfileAssignment(string sessionKey, AreaTimeModelAP areaTimeModelAccessProfile)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start DeleteAreaTimeModelToAccessProfileAssignment sessionKey={0}; areaTimeModelAccessProfile={1}",
					sessionKey, areaTimeModelAccessProfile);
			}

			ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.DeleteAreaTimeModelToAccessProfileAssignment(areaTimeModelAccessProfile, sessionKey);

			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End DeleteAreaTimeModelToAccessProfileAssignment sessionKey={0}; areaTimeModelAccessProfile={1}; response={2}",
					sessionKey, areaTimeModelAccessProfile, response);
			}

			return response;
		}

		/// <summary>
		/// Clears the whole access profile to area time model relation in one call; the session key
		/// is the socket method's only argument.
		/// </summary>
		public ResponseTypes DeleteAllAreaTimeModelToAccessProfileAssignments(string sessionKey)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start DeleteAllAreaTimeModelToAccessProfileAssignments sessionKey={0}", sessionKey);
			}

			ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.DeleteAllAreaTimeModelToAccessProfileAssignments(sessionKey);

			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End DeleteAllAreaTimeModelToAccessProfileAssignments sessionKey={0}; response={1}",
					sessionKey, response);
			}

			return response;
		}

		/// <summary>
		/// Reads the operation IDs through the same session connection; the result is typed with
		/// var, but it is returned as List&lt;OperationID&gt; and its Count is logged like the
		/// other lists.
		/// </summary>
		public List<OperationID> GetAllOperationIDs(string sessionKey)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start GetAllOperationIDs sessionKey={0}", sessionKey);
			}

			var response = GetUserDBConnection(sessionKey).UserDBSocket.GetAllOperationIDs();

			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End GetAllOperationIDs sessionKey={0}; responseCount={1}", sessionKey, response.Count);
			}

			return response;
		}

		#region ITimeProfile_Rel interface methods

		/// <summary>
		/// Stores a new holiday and returns the socket's ResponseTypes value. Success or failure is
		/// reported only through that value, which this method neither checks nor changes.
		/// </summary>
		public ResponseTypes AddHoliday(string sessionKey, Holiday holiday)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start AddHoliday sessionKey={0}; holiday={1}", sessionKey, holiday);
			}

			ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.AddHoliday(holiday, sessionKey);

			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End AddHoliday sessionKey={0}; holiday={1}; response={2}", sessionKey, holiday, response);
			}

			return response;
		}

		/// <summary>
		/// Same path as AddHoliday but through the socket's ModifyHoliday; no separate Guid is
		/// passed, so the target holiday is identified only by what the Holiday object carries.
		/// </summary>
		public ResponseTypes ModifyHoliday(string sessionKey, Holiday holiday)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start ModifyHoliday sessionKey={0}; holiday={1}", sessionKey, holiday);
			}

			ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.ModifyHoliday(holiday, sessionKey);

			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End ModifyHoliday sessionKey={0}; holiday={1}; response={2}", sessionKey, holiday, response);
			}

			return response;
		}

		/// <summary>
		/// Fetches one holiday by Guid; the result is logged through its string form and returned
		/// as is, whatever the socket returns for an unknown Guid.
		/// </summary>
		public Holiday GetHoliday(string sessionKey, Guid holidayGuid)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start GetHoliday sessionKey={0}; holidayGuid={1}", sessionKey, holidayGuid);
			}

			Holiday response = GetUserDBConnection(sessionKey).UserDBSocket.GetHoliday(holidayGuid);

			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End GetHoliday sessionKey={0}; holidayGuid={1}; response={2}", sessionKey, holidayGuid, response);
			}

			return response;
		}

		/// <summary>
		/// Returns all holidays; as in every read here, the session key only finds the connection
		/// and is not passed to the socket.
		/// </summary>
		public List<Holiday> GetAllHolidays(string sessionKey)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start GetAllHolidays sessionKey={0}", sessionKey);
			}

			List<Holiday> response = GetUserDBConnection(sessionKey).UserDBSocket.GetAllHolidays();
			
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End GetAllHolidays sessionKey={0}; responseCount={1}", sessionKey, response.Count);
			}

			return response;
		}

		/// <summary>
		/// Passes the timestamp to the socket's GetModifiedHolidays and returns its list; the
		/// selection of which holidays count as modified happens in the socket, not here.
		/// </summary>
		public List<Holiday> GetModifiedHolidays(string sessionKey, DateTime timestamp)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start GetModifiedHolidays sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}", sessionKey, timestamp);
			}

			List<Holiday> response = GetUserDBConnection(sessionKey).UserDBSocket.GetModifiedHolidays(timestamp);
			
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End GetModifiedHolidays sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}; responseCount={2}", sessionKey, timestamp, response.Count);
			}

			return response;
		}

		/// <summary>
		/// Deletes one holiday by Guid; this method makes no separate call for any holiday to time
		/// model links that refer to it.
		/// </summary>
		public ResponseTypes DeleteHoliday(string sessionKey, Guid holidayGuid)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start DeleteHoliday sessionKey={0}; holidayGuid={1}", sessionKey, holidayGuid);
			}

			ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.DeleteHoliday(holidayGuid, sessionKey);
			
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End DeleteHoliday sessionKey={0}; holidayGuid={1}; response={2}", sessionKey, holidayGuid, response);
			}

			return response;
		}

		/// <summary>
		/// Removes all holidays in one socket call, with the session key as that call's only
		/// argument.
		/// </summary>
		public ResponseTypes DeleteAllHolidays(string sessionKey)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start DeleteAllHolidays sessionKey={0}", sessionKey);
			}

			ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.DeleteAllHolidays(sessionKey);
			
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End DeleteAllHolidays sessionKey={0}; response={1}", sessionKey, response);
			}

			return response;
		}

		/// <summary>
		/// Adds a time model; the flow matches AddHoliday, and the TimeModel's ToString output
		/// appears in both log lines.
		/// </summary>
		public ResponseTypes AddTimeModel(string sessionKey, TimeModel timeModel)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start AddTimeModel sessionKey={0}; timeModel={1}", sessionKey, timeModel);
			}

			ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.AddTimeModel(timeModel, sessionKey);

			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End AddTimeModel sessionKey={0}; timeModel={1}; response={2}", sessionKey, timeModel, response);
			}

			return response;
		}

		/// <summary>
		/// Changes a time model identified by the object passed in; the result code comes straight
		/// from the socket.
		/// </summary>
		public ResponseTypes ModifyTimeModel(string sessionKey, TimeModel timeModel)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start ModifyTimeModel sessionKey={0}; timeModel={1}", sessionKey, timeModel);
			}

			ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.ModifyTimeModel(timeModel, sessionKey);

			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End ModifyTimeModel sessionKey={0}; timeModel={1}; response={2}", sessionKey, timeModel, response);
			}

			return response;
		}

		/// <summary>
		/// Reads one time model by Guid and returns whatever the socket produces, with no check
		/// before the value is logged and returned.
		/// </summary>
		public TimeModel GetTimeModel(string sessionKey, Guid timeModelGuid)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start GetTimeModel sessionKey={0}; timeModelGuid={1}", sessionKey, timeModelGuid);
			}

			TimeModel response = GetUserDBConnection(sessionKey).UserDBSocket.GetTimeModel(timeModelGuid);

			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End GetTimeModel sessionKey={0}; timeModelGuid={1}; response={2}", sessionKey, timeModelGuid, response);
			}

			return response;
		}

		/// <summary>
		/// Lists all time models; the count is the only part of the result written to the log.
		/// </summary>
		public List<TimeModel> GetAllTimeModels(string sessionKey)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start GetAllTimeModels sessionKey={0}", sessionKey);
			}

			List<TimeModel> response = GetUserDBConnection(sessionKey).UserDBSocket.GetAllTimeModels();
			
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End GetAllTimeModels sessionKey={0}; responseCount={1}", sessionKey, response.Count);
			}

			return response;
		}

		/// <summary>
		/// Passes the timestamp to the socket's GetModifiedTimeModels; logging uses the same
		/// whole-second timestamp format as the other timestamp reads.
		/// </summary>
		public List<TimeModel> GetModifiedTimeModels(string sessionKey, DateTime timestamp)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start GetModifiedTimeModels sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}", sessionKey, timestamp);
			}

			List<TimeModel> response = GetUserDBConnection(sessionKey).UserDBSocket.GetModifiedTimeModels(timestamp);
			
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End GetModifiedTimeModels sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}; responseCount={2}", sessionKey, timestamp, response.Count);
			}

			return response;
		}

		/// <summary>
		/// Deletes one time model by Guid; this method makes no separate call for its holiday or
		/// day assignments.
		/// </summary>
		public ResponseTypes DeleteTimeModel(string sessionKey, Guid timeModelGuid)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start DeleteTimeModel sessionKey={0}; timeModelGuid={1}", sessionKey, timeModelGuid);
			}

			ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.DeleteTimeModel(timeModelGuid, sessionKey);
			
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End DeleteTimeModel sessionKey={0}; timeModelGuid={1}; response={2}", sessionKey, timeModelGuid, response);
			}

			return response;
		}

		/// <summary>
		/// Removes all time models with a single socket call.
		/// </summary>
		public ResponseTypes DeleteAllTimeModels(string sessionKey)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start DeleteAllTimeModels sessionKey={0}", sessionKey);
			}

			ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.DeleteAllTimeModels(sessionKey);
			
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End DeleteAllTimeModels sessionKey={0}; response={1}", sessionKey, response);
			}

			return response;
		}

		/// <summary>
		/// Links a time model to a holiday through one HolidayTimeModel object that carries both
		/// sides of the link.
		/// </summary>
		public ResponseTypes AssignTimeModelToHoliday(string sessionKey, HolidayTimeModel holidayTimeModel)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start AssignTimeModelToHoliday sessionKey={0}; holidayTimeModel={1}",
					sessionKey, holidayTimeModel);
			}

			ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.AssignTimeModelToHoliday(holidayTimeModel, sessionKey);

			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End AssignTimeModelToHoliday sessionKey={0}; holidayTimeModel={1}; response={2}",
					sessionKey, holidayTimeModel, response);
			}

			return response;
		}

		/// <summary>
		/// Lists the HolidayTimeModel rows for one holiday; GetHolidaysAssignedToTimeModel returns
		/// the same row type filtered from the time model side.
		/// </summary>
		public List<HolidayTimeModel> GetTimeModelsAssignedToHoliday(string sessionKey, Guid holidayGuid)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start GetTimeModelsAssignedToHoliday sessionKey={0}; holidayGuid={1}",
					sessionKey, holidayGuid);
			}

			List<HolidayTimeModel> response = GetUserDBConnection(sessionKey).UserDBSocket.GetTimeModelsAssignedToHoliday(holidayGuid);

			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End GetTimeModelsAssignedToHoliday sessionKey={0}; holidayGuid={1}; responseCount={2}",
					sessionKey, holidayGuid, response.Count);
			}

			return response;
		}

		/// <summary>
		/// Reverse query of GetTimeModelsAssignedToHoliday, keyed by the time model's Guid.
		/// </summary>
		public List<HolidayTimeModel> GetHolidaysAssignedToTimeModel(string sessionKey, Guid timeModelGuid)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start GetHolidaysAssignedToTimeModel sessionKey={0}; timeModelGuid={1}", sessionKey, timeModelGuid);
			}

			List<HolidayTimeModel> response = GetUserDBConnection(sessionKey).UserDBSocket.GetHolidaysAssignedToTimeModel(timeModelGuid);

			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End GetHolidaysAssignedToTimeModel sessionKey={0}; timeModelGuid={1}; responseCount={2}",
					sessionKey, timeModelGuid, response.Count);
			}

			return response;
		}

		/// <summary>
		/// Returns every holiday to time model link without a filter.
		/// </summary>
		public List<HolidayTimeModel> GetAllTimeModelToHolidayAssignments(string sessionKey)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start GetAllTimeModelToHolidayAssignments sessionKey={0}", sessionKey);
			}

			List<HolidayTimeModel> response = GetUserDBConnection(sessionKey).UserDBSocket.GetAllTimeModelToHolidayAssignments();

			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End GetAllTimeModelToHolidayAssignments sessionKey={0}; responseCount={1}", sessionKey, response.Count);
			}

			return response;
		}

		/// <summary>
		/// Timestamp read of holiday to time model links; the timestamp is forwarded as received.
		/// </summary>
		public List<HolidayTimeModel> GetModifiedTimeModelToHolidayAssignments(string sessionKey, DateTime timestamp)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start GetModifiedTimeModelToHolidayAssignments sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}",
					sessionKey, timestamp);
			}

			List<HolidayTimeModel> response = GetUserDBConnection(sessionKey).UserDBSocket.GetModifiedTimeModelToHolidayAssignments(timestamp);

			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End GetModifiedTimeModelToHolidayAssignments sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}; responseCount={2}",
					sessionKey, timestamp, response.Count);
			}

			return response;
		}

		/// <summary>
		/// Removes a single holiday to time model link, described by the whole relation object
		/// rather than by a Guid.
		/// </summary>
		public ResponseTypes DeleteTimeModelToHolidayAssignment(string sessionKey, HolidayTimeModel holidayTimeModel)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start DeleteTimeModelToHolidayAssignment sessionKey={0}; holidayTimeModel={1}",
					sessionKey, holidayTimeModel);
			}

			ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.DeleteTimeModelToHolidayAssignment(holidayTimeModel, sessionKey);

			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End DeleteTimeModelToHolidayAssignment sessionKey={0}; holidayTimeModel={1}; response={2}",
					sessionKey, holidayTimeModel, response);
			}

			return response;
		}

		/// <summary>
		/// Clears all holiday to time model links in one call, regardless of holiday or time model.
		/// </summary>
		public ResponseTypes DeleteAllTimeModelToHolidayAssignments(string sessionKey)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start DeleteAllTimeModelToHolidayAssignments sessionKey={0}", sessionKey);
			}

			ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.DeleteAllTimeModelToHolidayAssignments(sessionKey);

			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End DeleteAllTimeModelToHolidayAssignments sessionKey={0}; response={1}", sessionKey, response);
			}

			return response;
		}

		/// <summary>
		/// Assigns days to a time model through a DayToTimeModel object; the parameter named model
		/// is that assignment, not a TimeModel.
		/// </summary>
		public ResponseTypes AssignDayToTimeModel(string sessionKey, DayToTimeModel model)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start AssignDayToTimeModel sessionKey={0}; model={1}",
					sessionKey, model);
			}

			ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.AssignDayToTimeModel(model, sessionKey);

			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End AssignDayToTimeModel sessionKey={0}; model={1}; response={2}",
					sessionKey, model, response);
			}

			return response;
		}

		/// <summary>
		/// Changes the days of a day assignment by sending the full DayToTimeModel object; the
		/// gateway does not read or compare the stored row first.
		/// </summary>
		public ResponseTypes ModifyDayToTimeModelDays(string sessionKey, DayToTimeModel model)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start ModifyDayToTimeModelDays sessionKey={0}; model={1}",
					sessionKey, model);
			}

			ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.ModifyDayToTimeModelDays(model, sessionKey);

			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End ModifyDayToTimeModelDays sessionKey={0}; model={1}; response={2}",
					sessionKey, model, response);
			}

			return response;
		}

		/// <summary>
		/// Lists the day assignments of one time model, filtered by that model's Guid.
		/// </summary>
		public List<DayToTimeModel> GetDayToTimeModelAssignments(string sessionKey, Guid timeModelGuid)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start GetDayToTimeModelAssignments sessionKey={0}; timeModelGuid={1}",
					sessionKey, timeModelGuid);
			}

			List<DayToTimeModel> response = GetUserDBConnection(sessionKey).UserDBSocket.GetDayToTimeModelAssignments(timeModelGuid);

			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End GetDayToTimeModelAssignments sessionKey={0}; timeModelGuid={1}; responseCount={2}",
					sessionKey, timeModelGuid, response.Count);
			}

			return response;
		}

		/// <summary>
		/// Returns all day assignments across all time models.
		/// </summary>
		public List<DayToTimeModel> GetAllDayToTimeModelAssignments(string sessionKey)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start GetAllDayToTimeModelAssignments sessionKey={0}", sessionKey);
			}

			List<DayToTimeModel> response = GetUserDBConnection(sessionKey).UserDBSocket.GetAllDayToTimeModelAssignments();

			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End GetAllDayToTimeModelAssignments sessionKey={0}; responseCount={1}", sessionKey, response.Count);
			}

			return response;
		}

		/// <summary>
		/// Timestamp read of day assignments; the socket selects the rows, and only their count is
		/// logged.
		/// </summary>
		public List<DayToTimeModel> GetModifiedDayToTimeModelAssignments(string sessionKey, DateTime timestamp)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start GetModifiedDayToTimeModelAssignments sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}",
					sessionKey, timestamp);
			}

			List<DayToTimeModel> response = GetUserDBConnection(sessionKey).UserDBSocket.GetModifiedDayToTimeModelAssignments(timestamp);

			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End GetModifiedDayToTimeModelAssignments sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}; responseCount={2}",
					sessionKey, timestamp, response.Count);
			}

			return response;
		}

		/// <summary>
		/// Deletes one day assignment described by the DayToTimeModel object passed in.
		/// </summary>
		public ResponseTypes DeleteDayToTimeModelAssignment(string sessionKey, DayToTimeModel model)
		{
			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("Start DeleteDayToTimeModelAssignment sessionKey={0}; model={1}",
					sessionKey, model);
			}

			// The returned ResponseTypes value is the socket's own result; this method adds no
			// status of its own.
			ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.DeleteDayToTimeModelAssignment(model, sessionKey);

			if (m_Logger.IsInfoEnabled)
			{
				m_Logger.InfoFormat("End DeleteDayToTimeModelAssignment sessionKey={0}; model={1}; response={2}",
					sessionKey, model, response);
			}

			return response;
		}

		#endregion
	}
}
