using Ixdalin.MAP.Communication.Common;
using System;
using System.Collections.Generic;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// IConnection Interface
    /// </summary>
    public interface IConnection
    {
        /// <summary>
        /// Start a new session
        /// </summary>
        /// <param name="eventListener">reference to callback functions</param>
        /// <param name="connectionInfo">class containing connection settings
        /// (connection type, ipaddress, ipport, serial port, serial baud rate, etc.).</param>
        /// <returns>session key, identifys the session</returns>
        string StartSession(IEventListener eventListener, ConnectionInfo connectionInfo);

        /// <summary>
        /// End a session.
        /// </summary>
        /// <param name="key">session key, returned by StartSession</param>
        void EndSession(string key);

        /// <summary>
        /// Resets the inactivity watchdog
        /// </summary>
        /// <param name="key">session key, returned by StartSession</param>
        void ResetInactivityWatchdog(string key);

        /// <summary>
        /// Blocks a point from changing state until it is unblocked.
        /// </summary>
        void BlockPoint(string sessionKey, ConditionTypes condition, string areaSIID, string pointSIID);

        /// <summary>
        /// Inhibits a point from generating alarms.
        /// </summary>
        void ConstructionMode(string sessionKey, ConditionTypes condition, string pointSIID);

        /// <summary>
        /// Sends machine to Normal Status
        /// </summary>
        void Reset(string sessionKey, string areaSIID, string pointSIID);

        /// <summary>
        /// Sets a flag which indicates if the specified point should generate alarms and if
        /// it should respond to state change within an area.
        /// </summary>
        void BypassPoint(string sessionKey, ConditionTypes condition, string areaSIID, string pointSIID);

        /// <summary>
        /// Changes the state of the specified output.
        /// </summary>
        void ChangeOutputState(string sessionKey, OutputPatternTypes condition, string outputSIID);

        /// <summary>
        /// Sets the specified area into a required arming state.
        /// </summary>
        /// <param name="sessionKey">the session key</param>
        /// <param name="condition">immediate, out, alternate in, alternate out, cancel arming</param>
        /// <param name="areaSIID">the SIID of the area to arm</param>
        [Obsolete("single area action arming deprecated")]
        void Arm(string sessionKey, ArmConditionTypes condition, string areaSIID);

        /// <summary>
        /// Activates an internal program.
        /// </summary>
        void InternalProgram(string sessionKey, OnOffConditionTypes condition, string areaSIID, byte internalProgramNumber);

        /// <summary>
        /// Enables or disables monitor user controllable function for this area.
        /// </summary>
        void MonitorUserControllable(string sessionKey, OnOffConditionTypes condition, string areaSIID);

        /// <summary>
        /// Enables or disables Area watch Mode.
        /// </summary>
        void AreaWatchMode(string sessionKey, OnOffConditionTypes condition, string areaSIID);

        /// <summary>
        /// Enables or disables walk test mode for a specified point.
        /// </summary>
        void WalkTest(string sessionKey, OnOffConditionTypes condition, string areaSIID, string pointSIID);

        /// <summary>
        /// Enables or disables maintenance mode for a specified point.
        /// </summary>
        void MaintenanceMode(string sessionKey, OnOffConditionTypes condition, string areaSIID);

        /// <summary>
        /// Simulates a battery test.
        /// </summary>
        void TestBattery(string sessionKey, string batterySIID);

        /// <summary>
        /// Turns the battery to load mode or turns it off to normal mode.
        /// </summary>
        void ControlBattery(string sessionKey, OnOffConditionTypes condition, string batterySIID);
        /// <summary>
        /// Requests a communicator test.
        /// </summary>
        void CommunicatorTest(string sessionKey, string communicatorSIID);

        /// <summary>
        /// Sets the system time.
        /// </summary>
        void SetSystemTime(string sessionKey, System.DateTime newTimestamp);

        /// <summary>
        /// Clears persistent data memory.
        /// </summary>
        void ResetPersistentData(string sessionKey);

        /// <summary>
        /// Reboots the panel.
        /// </summary>
        void Reboot(string sessionKey);

        /// <summary>
        /// Starts or stops a bus device.
        /// </summary>
        void SetPeripheralBusDeviceOperatingState(string sessionKey, RunStopActionTypes action, string deviceSIID);

        /// <summary>
        /// Starts or stops LSN gateway discovery.
        /// </summary>
        void LSNGatewayDiscovery(string sessionKey, InitiateAbortActionTypes action, string gatewaySIID);

        /// <summary>
        /// Requests status of a point.
        /// </summary>
        void RequestPointStatus(string sessionKey, string pointSIID);

        /// <summary>
        /// Requests status of a panel.
        /// </summary>
        void RequestPanelStatus(string sessionKey);

        /// <summary>
        /// Requests busy status.
        /// </summary>
        void RequestBusyStatus(string sessionKey);

        /// <summary>
        /// Requests status of an output.
        /// </summary>
        void RequestOutputStatus(string sessionKey, string outputSIID);

        /// <summary>
        /// Requests status of an area.
        /// </summary>
        void RequestAreaStatus(string sessionKey, string areaSIID);

        /// <summary>
        /// Requests status of a peripheral device.
        /// </summary>
        void RequestDeviceStatus(string sessionKey, string deviceSIID);

        /// <summary>
        /// Request status of the sim pin device.
        /// </summary>
        void RequestSimPinStatus(string seesionKey, string deviceSIID);

        /// <summary>
        /// Request Deactivate status of a slave device.
        /// </summary>
        void RequestDeactivateStatus(string sessionKey, string deviceSIID);

        /// <summary>
        /// Requests status of an arming device.
        /// </summary>
        void RequestArmingDeviceStatus(string sessionKey, string armingDeviceSIID);

        /// <summary>
        /// Requests blocking status.
        /// </summary>
        void RequestBlockStatus(string sessionKey, string areaSIID);

        /// <summary>
        /// Requests bypassing status.
        /// </summary>
        void RequestBypassStatus(string sessionKey, string areaSIID);

        /// <summary>
        /// Returns which areas have pending alarms.
        /// </summary>
        void RequestPendingAlarmStatus(string sessionKey, string areaSIID);

        /// <summary>
        /// Clears and resets the event memory.
        /// </summary>
        void RequestClearEventMemory(string sessionKey, string areaSIID);

        /// <summary>
        /// Requests the system time from the panel.
        /// </summary>
        void RequestSystemTime(string sessionKey);

        /// <summary>
        /// Requests Test Alarm of a inline Ip-Receiver.
        /// </summary>
        void TestAlarmRequest(string sessionKey, string ipReceiverSiid);

        /// <summary>
        /// Blocks a database from being accessed.
        /// </summary>
        ResponseTypes BlockDatabase(string sessionKey);

        /// <summary>
        /// Unblocks a database from being accessed.
        /// </summary>
        ResponseTypes UnblockDatabase(string sessionKey);

        /// <summary>
        /// Breaks a database lock.
        /// </summary>
        ResponseTypes BreakLock(string sessionKey);

        /// <summary>
        /// Commands the remote panel to perform CI garbage collection on the database (purges deleted records).
        /// </summary>
        ResponseTypes PurgeDeleted(string sessionKey);

        /// <summary>
        /// Informs the remote panel when the last modified timestamp for the passive user database is located.
        /// </summary>
        ResponseTypes UpdateLastModifiedTimestamp(string sessionKey);

        /// <summary>
        /// Requests from the remote panel what time it last performed a dump after the db has been modified.
        /// </summary>
        DateTime GetLastModifiedTimestamp(string sessionKey);

        /// <summary>
        /// Informs the remote panel when the master connected.
        /// </summary>
        ResponseTypes UpdateLastMasterConnectTimestamp(string sessionKey);

        /// <summary>
        /// Requests from the remote panel what time the master last connected.
        /// </summary>
        DateTime GetLastMasterConnectTimestamp(string sessionKey);

        /// <summary>
        /// Exports the configuration file as a *.rpc file.
        /// </summary>
        string ExportAsRPC(string sessionKey);

        /// <summary>
        /// Presents a configuration file to the remote panel for execution (*.rpc only).
        /// </summary>
        ResponseTypes ExecuteRPCFile(string sessionKey, string filePath);

        /// <summary>
        /// Gets info about the configuration parameter.
        /// </summary>
        ConfigurationParameter GetConfigurationParameter(string sessionKey, ConfigurationParameters param);

        /// <summary>
        /// Gets all ConfigurationParameters which where modifiesd after the given timestamp.
        /// </summary>
        List<ConfigurationParameter> GetModifiedConfigurationParameters(string sessionKey, DateTime timestamp);

        /// <summary>
        /// Gets info about all configuration parameters.
        /// </summary>
        List<ConfigurationParameter> GetAllConfigurationParameters(string sessionKey);

        /// <summary>
        /// Modifies the configuration parameter.
        /// </summary>
        ResponseTypes SetConfigurationParameter(string sessionKey, ConfigurationParameter param);

        /// <summary>
        /// add a user.
        /// </summary>
        ResponseTypes AddUser(string sessionKey, User user);

        /// <summary>
        /// modifies a user.
        /// </summary>
        ResponseTypes ModifyUser(string sessionKey, User user);

        /// <summary>
        /// OII Changes: Add a user for Oii.
        /// </summary>
        ResponseTypes AddUserforOII(string sessionKey, User user);

        /// <summary>
        /// OII Changes: modifies a user for Oii.
        /// </summary>
        ResponseTypes ModifyUserforOII(string sessionKey, User user);

        /// <summary>
        /// gets the info of the user with the given guid.
        /// </summary>
        User GetUser(string sessionKey, Guid userGuid);

        /// <summary>
        /// gets the infos of all users.
        /// </summary>
        List<User> GetAllUsers(string sessionKey);

        /// <summary>
        /// gets the infos of all users which where modified after the given timestamp.
        /// </summary>
        List<User> GetModifiedUsers(string sessionKey, DateTime timestamp);

        /// <summary>
        /// deactivates the user with the given guid.
        /// </summary>
        ResponseTypes DeactivateUser(string sessionKey, Guid userGuid);

        /// <summary>
        /// activates the user with the given guid.
        /// </summary>
        ResponseTypes ActivateUser(string sessionKey, Guid userGuid);

        /// <summary>
        /// deletes the user with the given guid. If the user is referenced by another CI the user is only marked as deleted.
        /// </summary>
        ResponseTypes DeleteUser(string sessionKey, Guid userGuid);

        /// <summary>
        /// deletes the user with the given guid (removes all external references to the user). If the user is not referenced by another CI the user is deleted completely.
        /// </summary>
        ResponseTypes DeleteUserData(string sessionKey, Guid userGuid);

        /// <summary>
        /// deletes multiple users based on a list of guids (removes all external references to the user). If the user is not referenced by another CI the user is deleted completely.
        /// </summary>
        ResponseTypes DeleteUserData(string sessionKey, List<Guid> userGuids);

        /// <summary>
        /// deletes all users with all their external references.
        /// </summary>
        ResponseTypes DeleteAllUsers(string sessionKey);

        /// <summary>
        /// add a passcode to a user.
        /// </summary>
        ResponseTypes AddPasscodeToUser(string sessionKey, Password passcode);

        /// <summary>
        /// deletes the passcode with the given guid. If the passcode is referenced by another CI the user is only marked as deleted.
        /// </summary>
        ResponseTypes DeletePasscode(string sessionKey, Guid passcodeGuid);

        /// <summary>
        /// deletes all passcodes of all users.
        /// </summary>
        ResponseTypes DeleteAllPasscodes(string sessionKey);

        /// <summary>
        /// modifies a passcode.
        /// </summary>
        ResponseTypes ModifyPasscode(string sessionKey, Password passcode);

        /// <summary>
        /// gets all passcodes of the user.
        /// </summary>
        List<Password> GetUserPasscodes(string sessionKey, Guid userGuid);

        /// <summary>
        /// gets all passcodes of  all users.
        /// </summary>
        List<Password> GetAllUserPasscodes(string sessionKey);

        /// <summary>
        /// gets all passcodes which where modified after the given timestamp.
        /// </summary>
        List<Password> GetModifiedPasscodes(string sessionKey, DateTime timestamp);

        /// <summary>
        /// add an access profile.
        /// </summary>
        ResponseTypes AddAccessProfile(string sessionKey, AccessProfile accessProfile);

        /// <summary>
        /// modifies an access profile.
        /// </summary>
        ResponseTypes ModifyAccessProfile(string sessionKey, AccessProfile accessProfile);

        /// <summary>
        /// deletes the access profile with the given guid. If the accessProfile is referenced by another CI the accessProfile is only marked as deleted.
        /// </summary>
        ResponseTypes DeleteAccessProfile(string sessionKey, Guid accessProfileGuid);

        /// <summary>
        /// deletes all access profiles.
        /// </summary>
        ResponseTypes DeleteAllAccessProfiles(string sessionKey);

        /// <summary>
        /// gets the infos of the access profile with the given guid.
        /// </summary>
        AccessProfile GetAccessProfile(string sessionKey, Guid accessProfileGuid);

        /// <summary>
        /// gets the infos of all access profiles.
        /// </summary>
        List<AccessProfile> GetAllAccessProfiles(string sessionKey);

        /// <summary>
        /// gets the infos of all access profiles which where modified after the given timestamp.
        /// </summary>
        List<AccessProfile> GetModifiedAccessProfiles(string sessionKey, DateTime timestamp);

        /// <summary>
        /// assigns access profile to user
        /// the relation contains two points in time for each assignment (assignment begin and end)
        /// </summary>
        ResponseTypes AssignAccessProfileToUser(string sessionKey, UserAccessProfile userProfile);

        /// <summary>
        /// gets all users assigned to the given access profile.
        /// </summary>
        List<UserAccessProfile> GetAllUsersAssignedToAccessProfile(string sessionKey, Guid accessProfileGuid);

        /// <summary>
        /// gets all access profiles assigned to the given user.
        /// </summary>
        List<UserAccessProfile> GetAllAccessProfilesAssignedToUser(string sessionKey, Guid userGuid);

        /// <summary>
        /// gets all user to access profile assignments
        /// </summary>
        List<UserAccessProfile> GetAllUserAccessProfileRelations(string sessionKey);

        /// <summary>
        /// gets modified user to access profile assignments
        /// </summary>
        List<UserAccessProfile> GetModifiedUserAccessProfileRelations(string sessionKey, DateTime timestamp);

        /// <summary>
        /// removes a user to access profile assignment
        /// </summary>
        ResponseTypes RemoveAccessProfileFromUser(string sessionKey, UserAccessProfile userProfile);

        /// <summary>
        /// deletes all user to access profile assignments
        /// </summary>
        ResponseTypes DeleteAllUserToAccessProfileAssignments(string sessionKey);

        /// <summary>
        /// adds a new allowed operation
        /// </summary>
        ResponseTypes AddAllowedOperations(string sessionKey, AllowedOperation allowedOperation);

        /// <summary>
        /// modifies an allowed operation
        /// </summary>
        ResponseTypes ModifyAllowedOperations(string sessionKey, AllowedOperation allowedOperation);

        /// <summary>
        /// gets an allowed operation
        /// </summary>
        AllowedOperation GetAllowedOperations(string sessionKey, Guid permissionsGuid);

        /// <summary>
        /// gets all allowed operations
        /// </summary>
        List<AllowedOperation> GetAllAllowedOperations(string sessionKey);

        /// <summary>
        /// gets all allowed operations which where modified after the given timestamp
        /// </summary>
        List<AllowedOperation> GetModifiedAllowedOperations(string sessionKey, DateTime timestamp);

        /// <summary>
        /// deletes the allowed operation.
        /// If the allowed operation is still referenced by access profile to area time model
        /// assignments the allowed operation is only flagged as deleted and cannot
        /// be reused until all access profile to area time model assignments are deleted.
        /// </summary>
        ResponseTypes DeleteAllowedOperations(string sessionKey, Guid permissionsGuid);

        /// <summary>
        /// deletes all allowed operations
        /// </summary>
        ResponseTypes DeleteAllAllowedOperations(string sessionKey);

        /// <summary>
        /// adds a new area time model
        /// </summary>
        ResponseTypes AddAreaTimeModel(string sessionKey, AreaTimeModel areaTimeModel);

        /// <summary>
        /// modifies an area time model
        /// </summary>
        ResponseTypes ModifyAreaTimeModel(string sessionKey, AreaTimeModel areaTimeModel);

        /// <summary>
        /// gets an area time model
        /// </summary>
        AreaTimeModel GetAreaTimeModel(string sessionKey, Guid areaTimeModelGuid);

        /// <summary>
        /// gets all area time models
        /// </summary>
        List<AreaTimeModel> GetAllAreaTimeModels(string sessionKey);

        /// <summary>
        /// gets all area time models which where modified after the given timestamp
        /// </summary>
        List<AreaTimeModel> GetModifiedAreaTimeModels(string sessionKey, DateTime timestamp);

        /// <summary>
        /// deletes the area time model.
        /// If the area time model is still referenced by area to area time model assignments
        /// the area time model is only flagged as deleted and cannot be reused until
        /// all area to area time model assignments are deleted.
        /// </summary>
        ResponseTypes DeleteAreaTimeModel(string sessionKey, Guid areaTimeModelGuid);

        /// <summary>
        /// deletes all area time models
        /// </summary>
        ResponseTypes DeleteAllAreaTimeModels(string sessionKey);

        /// <summary>
        /// assigns area time model to area
        /// </summary>
        ResponseTypes AssignAreaToAreaTimeModel(string sessionKey, AreaTimeModelArea areaTimeModelArea);

        /// <summary>
        /// gets all areas assigned to the given area time model.
        /// </summary>
        List<AreaTimeModelArea> GetAreasAssignedToAreaTimeModel(string sessionKey, Guid areaTimeModelGuid);

        /// <summary>
        /// gets all area time models assigned to the given area.
        /// </summary>
        List<AreaTimeModelArea> GetAreaTimeModelsAssignedToArea(string sessionKey, string areaSiid);

        /// <summary>
        /// gets all area to area time model assignments
        /// </summary>
        List<AreaTimeModelArea> GetAllAreaToAreaTimeModelAssignments(string sessionKey);

        /// <summary>
        /// gets modified area to area time model assignments
        /// </summary>
        List<AreaTimeModelArea> GetModifiedAreaToAreaTimeModelAssignments(string sessionKey, DateTime timestamp);

        /// <summary>
        /// deletes an area time model to area assignment
        /// </summary>
        ResponseTypes DeleteAreaToAreaTimeModelAssignment(string sessionKey, AreaTimeModelArea areaTimeModelArea);

        /// <summary>
        /// deletes all area to area time model assignments
        /// </summary>
        ResponseTypes DeleteAllAreaToAreaTimeModelAssignments(string sessionKey);

        /// <summary>
        /// assigns area time model to an access profile and adds a connection between area to area time model and the access profile.
        /// Effect: A user with this access profile is forced to use the specific time models assigned to the access profile in specific
        ///         areas instead of the time models assigned to the specific areas.
        /// </summary>
        ResponseTypes AssignAreaTimeModelToAccessProfile(string sessionKey, AreaTimeModelAP areaTimeModelAccessProfile);

        /// <summary>
        /// gets all area time models assigned to the given access profile.
        /// </summary>
        List<AreaTimeModelAP> GetAreaTimeModelsAssignedToAccessProfile(string sessionKey, Guid accessProfileGuid);

        /// <summary>
        /// gets all access profiles assigned to the given area time model.
        /// </summary>
        List<AreaTimeModelAP> GetAccessProfilesAssignedToAreaTimeModel(string sessionKey, Guid areaTimeModelGuid);

        /// <summary>
        /// gets all access profile to area time model assignments
        /// </summary>
        List<AreaTimeModelAP> GetAllAccessProfileAreaTimeModelRelations(string sessionKey);

        /// <summary>
        /// gets modified access profile to area time model assignments
        /// </summary>
        List<AreaTimeModelAP> GetModifiedAccessProfileAreaTimeModelRelations(string sessionKey, DateTime timestamp);

        /// <summary>
        /// deletes all access profile to area time model assignments for an access profile
        /// </summary>
        ResponseTypes DeleteAccessProfileAssignmentsForAreaTimeModel(string sessionKey, Guid areaTimeModelGuid);

        /// <summary>
        /// deletes all area time model to access profile assignments for an access profile
        /// </summary>
        ResponseTypes DeleteAreaTimeModelAssignmentsForAccessProfile(string sessionKey, Guid accessProfileGuid);

        /// <summary>
        /// deletes an area time model to access profile assignment
        /// </summary>
        ResponseTypes DeleteAreaTimeModelToAccessProfileAssignment(string sessionKey, AreaTimeModelAP areaTimeModelAccessProfile);

        /// <summary>
        /// deletes all area time model to access profile assignments
        /// </summary>
        ResponseTypes DeleteAllAreaTimeModelToAccessProfileAssignments(string sessionKey);

        /// <summary>
        /// gets all databae operation ids
        /// </summary>
        List<OperationID> GetAllOperationIDs(string sessionKey);

        /// <summary>
        /// adds a new holiday
        /// </summary>
        ResponseTypes AddHoliday(string sessionKey, Holiday holiday);

        /// <summary>
        /// modifies an holiday
        /// </summary>
        ResponseTypes ModifyHoliday(string sessionKey, Holiday holiday);

        /// <summary>
        /// gets an holiday
        /// </summary>
        Holiday GetHoliday(string sessionKey, Guid holidayGuid);

        /// <summary>
        /// gets all holidays
        /// </summary>
        List<Holiday> GetAllHolidays(string sessionKey);

        /// <summary>
        /// gets all holidays which where modified afetr the given timestamp
        /// </summary>
        List<Holiday> GetModifiedHolidays(string sessionKey, DateTime timestamp);

        /// <summary>
        /// deletes the holiday.
        /// If the holiday is already referenced by another CI then the flag deleted is set and the holiday cannot be reused until all references are removed.
        /// </summary>
        ResponseTypes DeleteHoliday(string sessionKey, Guid holidayGuid);

        /// <summary>
        /// deletes all holidays
        /// </summary>
        ResponseTypes DeleteAllHolidays(string sessionKey);

        /// <summary>
        /// adds a new time model
        /// </summary>
        ResponseTypes AddTimeModel(string sessionKey, TimeModel timeModel);

        /// <summary>
        /// modifies an time model
        /// </summary>
        ResponseTypes ModifyTimeModel(string sessionKey, TimeModel timeModel);

        /// <summary>
        /// gets an time model
        /// </summary>
        TimeModel GetTimeModel(string sessionKey, Guid timeModelGuid);

        /// <summary>
        /// gets all time models
        /// </summary>
        List<TimeModel> GetAllTimeModels(string sessionKey);

        /// <summary>
        /// gets all time models which where modified afetr the given timestamp
        /// </summary>
        List<TimeModel> GetModifiedTimeModels(string sessionKey, DateTime timestamp);

        /// <summary>
        /// deletes the time model.
        /// If the time model is already referenced by another CI then the flag deleted is set and the time model cannot be reused until all references are removed.
        /// </summary>
        ResponseTypes DeleteTimeModel(string sessionKey, Guid timeModelGuid);

        /// <summary>
        /// deletes all time models
        /// </summary>
        ResponseTypes DeleteAllTimeModels(string sessionKey);

        /// <summary>
        /// assigns a surrogate day to a time model.
        /// Only one surrogate day is allowed per time model.
        /// </summary>
        ResponseTypes AssignTimeModelToHoliday(string sessionKey, HolidayTimeModel holidayTimeModel);

        /// <summary>
        /// gets the time models assigned to the given holiday
        /// </summary>
        List<HolidayTimeModel> GetTimeModelsAssignedToHoliday(string sessionKey, Guid holidayGuid);

        /// <summary>
        /// gets the holidays assigned to the given time model
        /// </summary>
        List<HolidayTimeModel> GetHolidaysAssignedToTimeModel(string sessionKey, Guid timeModelGuid);

        /// <summary>
        /// gets all time model to holiday assignments
        /// </summary>
        List<HolidayTimeModel> GetAllTimeModelToHolidayAssignments(string sessionKey);

        /// <summary>
        /// gets modified time model to holiday assignments
        /// </summary>
        List<HolidayTimeModel> GetModifiedTimeModelToHolidayAssignments(string sessionKey, DateTime timestamp);

        /// <summary>
        /// deletes a time model to holiday assignment
        /// </summary>
        ResponseTypes DeleteTimeModelToHolidayAssignment(string sessionKey, HolidayTimeModel holidayTimeModel);

        /// <summary>
        /// deletes all time model to holiday assignments
        /// </summary>
        ResponseTypes DeleteAllTimeModelToHolidayAssignments(string sessionKey);

        /// <summary>
        /// assigns day model to time model
        /// </summary>
        ResponseTypes AssignDayToTimeModel(string sessionKey, DayToTimeModel model);

        /// <summary>
        /// modifies the time model to day model assignment
        /// </summary>
        ResponseTypes ModifyDayToTimeModelDays(string sessionKey, DayToTimeModel model);

        /// <summary>
        /// gets all day model to time model assignments
        /// </summary>
        List<DayToTimeModel> GetDayToTimeModelAssignments(string sessionKey, Guid timeModelGuid);

        /// <summary>
        /// gets all day models assigned to all time models
        /// </summary>
        List<DayToTimeModel> GetAllDayToTimeModelAssignments(string sessionKey);

        /// <summary>
        /// gets all day models assigned to all time models which where modified
        /// </summary>
        List<DayToTimeModel> GetModifiedDayToTimeModelAssignments(string sessionKey, DateTime timestamp);

        /// <summary>
        /// delete a day model to time model assignment
        /// </summary>
        ResponseTypes DeleteDayToTimeModelAssignment(string sessionKey, DayToTimeModel model);

        /// <summary>
        /// deletes all day model to time model assignments
        /// </summary>
        ResponseTypes DeleteAllDayToTimeModelAssignments(string sessionKey);

        /// <summary>
        /// adds a new day model
        /// </summary>
        ResponseTypes AddDayModel(string sessionKey, DayModel dayModel);

        /// <summary>
        /// modifies a day model
        /// </summary>
        ResponseTypes ModifyDayModel(string sessionKey, DayModel dayModel);

        /// <summary>
        /// gets a day model
        /// </summary>
        DayModel GetDayModel(string sessionKey, Guid dayModelGuid);

        /// <summary>
        /// gets all day models
        /// </summary>
        List<DayModel> GetAllDayModels(string sessionKey);

        /// <summary>
        /// gets all day models which where modified after the given timestamp
        /// </summary>
        List<DayModel> GetModifiedDayModels(string sessionKey, DateTime timestamp);

        /// <summary>
        /// deletes the day model.
        /// If the day model is already referenced by another CI then the flag deleted is set and the day model cannot be reused until all references are removed.
        /// </summary>
        ResponseTypes DeleteDayModel(string sessionKey, Guid dayModelGuid);

        /// <summary>
        /// deletes all day models
        /// </summary>
        ResponseTypes DeleteAllDayModels(string sessionKey);

        /// <summary>
        /// adds a smartkey tag to the given user.
        /// </summary>
        ResponseTypes AddSmartkeyTag(string sessionKey, UserSmartkeyTag smartkeyTag);

        /// <summary>
        /// modifies a smartkey tag to the given user.
        /// </summary>
        ResponseTypes ModifySmartkeyTag(string sessionKey, UserSmartkeyTag smartkeyTag);

        /// <summary>
        /// gets all smartkeys for the given user
        /// </summary>
        List<UserSmartkeyTag> GetSmartkeyTagsForUser(string sessionKey, Guid userGuid);

        /// <summary>
        /// gets the user(s) of the given smartkey
        /// </summary>
        UserSmartkeyTag GetUserForSmartkeyTag(string sessionKey, string smarkeyTagNumber);

        /// <summary>
        /// gets all smartkeys and their users
        /// </summary>
        List<UserSmartkeyTag> GetAllSmartkeyTagsAndUsers(string sessionKey);

        /// <summary>
        /// gets all smartkeys and their users which where modified afetr the given timestamp
        /// </summary>
        List<UserSmartkeyTag> GetModifiedSmartkeyTagsAndUsers(string sessionKey, DateTime timestamp);

        /// <summary>
        /// deletes the smartkey(s) with the given guid.
        /// If the smartkey is already referenced by another CI then the flag deleted is set and the smartkey cannot be reused until all references are removed.
        /// </summary>
        ResponseTypes DeleteSmartkeyTag(string sessionKey, Guid smartkeyTagGuid);

        /// <summary>
        /// deletes the smartkey(s) of the given user.
        /// If the smartkey is already referenced by another CI then the flag deleted is set and the smartkey cannot be reused until all references are removed.
        /// </summary>
        ResponseTypes DeleteSmartkeyTagFromUser(string sessionKey, UserSmartkeyTag smartkeyTag);

        /// <summary>
        /// deletes all smartkeys for user
        /// </summary>
        ResponseTypes DeleteAllSmartkeyTagsFromUser(string sessionKey, Guid userGuid);

        /// <summary>
        /// deletes all smartkeys for ALL users
        /// </summary>
        ResponseTypes DeleteAllSmartkeyTags(string sessionKey);

        /// <summary>
        /// adds a new smartkey device
        /// </summary>
        ResponseTypes AddSmartkeyDevice(string sessionKey, SmartkeyDevice smartkeyDevice);

        /// <summary>
        /// modifies an smartkey device
        /// </summary>
        ResponseTypes ModifySmartkeyDevice(string sessionKey, SmartkeyDevice smartkeyDevice);

        /// <summary>
        /// gets an smartkey device
        /// </summary>
        SmartkeyDevice GetSmartkeyDevice(string sessionKey, Guid smartkeyDeviceGuid);

        /// <summary>
        /// gets all smartkey devices
        /// </summary>
        List<SmartkeyDevice> GetAllSmartkeyDevices(string sessionKey);

        /// <summary>
        /// gets all smartkey devices which where modified after the given timestamp
        /// </summary>
        List<SmartkeyDevice> GetModifiedSmartkeyDevices(string sessionKey, DateTime timestamp);

        /// <summary>
        /// deletes the smartkey device.
        /// If the smartkey device is already referenced by another CI then the flag deleted is set and the smartkey device cannot be reused until all references are removed.
        /// </summary>
        ResponseTypes DeleteSmartkeyDevice(string sessionKey, Guid smartkeyDeviceGuid);

        /// <summary>
        /// deletes all smartkey devices
        /// </summary>
        ResponseTypes DeleteAllSmartkeyDevices(string sessionKey);

        /// <summary>
        /// adds a new smartkey device type
        /// </summary>
        ResponseTypes AddSmartkeyDeviceType(string sessionKey, SmartkeyDeviceType smartkeyDeviceType);

        /// <summary>
        /// modifies an smartkey device type
        /// </summary>
        ResponseTypes ModifySmartkeyDeviceType(string sessionKey, SmartkeyDeviceType smartkeyDeviceType);

        /// <summary>
        /// gets all smartkey device types
        /// </summary>
        List<SmartkeyDeviceType> GetAllSmartkeyDeviceTypes(string sessionKey);

        /// <summary>
        /// gets all smartkey device types which where modified after the given timestamp
        /// </summary>
        List<SmartkeyDeviceType> GetModifiedSmartkeyDeviceTypes(string sessionKey, DateTime timestamp);

        /// <summary>
        /// deletes the smartkey device type.
        /// If the smartkey device type is already referenced by another CI then the flag deleted is set and the smartkey device type cannot be reused until all references are removed.
        /// </summary>
        ResponseTypes DeleteSmartkeyDeviceType(string sessionKey, Guid deviceTypeGuid);

        /// <summary>
        /// deletes all smartkey device types
        /// </summary>
        ResponseTypes DeleteAllSmartkeyDeviceTypes(string sessionKey);

        /// <summary>
        /// adds a new smartkey user permission
        /// </summary>
        ResponseTypes AddSmartkeyUserPermission(string sessionKey, SmartkeyUserPermission smartkeyUserPermission);

        /// <summary>
        /// modifies an smartkey user permission
        /// </summary>
        ResponseTypes ModifySmartkeyUserPermission(string sessionKey, SmartkeyUserPermission smartkeyUserPermission);

        /// <summary>
        /// gets an smartkey user permission
        /// </summary>
        SmartkeyUserPermission GetSmartkeyUserPermission(string sessionKey, Guid smartkeyUserPermissionGuid);

        /// <summary>
        /// gets all smartkey user permissions
        /// </summary>
        List<SmartkeyUserPermission> GetAllSmartkeyUserPermissions(string sessionKey);

        /// <summary>
        /// gets all smartkey user permissions which where modified after the given timestamp
        /// </summary>
        List<SmartkeyUserPermission> GetModifiedSmartkeyUserPermissions(string sessionKey, DateTime timestamp);

        /// <summary>
        /// deletes the smartkey user permission.
        /// If the smartkey user permission is already referenced by another CI then the flag deleted is set and
        /// the smartkey user permission cannot be reused until all references are removed.
        /// </summary>
        ResponseTypes DeleteSmartkeyUserPermission(string sessionKey, Guid smartkeyUserPermissionGuid);

        /// <summary>
        /// deletes all smartkey user permissions
        /// </summary>
        ResponseTypes DeleteAllSmartkeyUserPermissions(string sessionKey);

        /// <summary>
        /// assigns smartkey user permission to a user
        /// </summary>
        ResponseTypes AssignSmartkeyPermissionToUser(string sessionKey, UserSmartkeyPermission userSmartkeyPermission);

        /// <summary>
        /// gets all smartkey permissions assigned to the given user
        /// </summary>
        List<UserSmartkeyPermission> GetSmartkeyPermissionsAssignedToUser(string sessionKey, Guid userGuid);

        /// <summary>
        /// gets all users assigned to the given smartkey permission.
        /// </summary>
        List<UserSmartkeyPermission> GetUsersAssignedToSmartkeyPermission(string sessionKey, Guid smartkeyUserPermissionGuid);

        /// <summary>
        /// gets all smartkey permission to user assignments
        /// </summary>
        List<UserSmartkeyPermission> GetAllSmartkeyPermissionsToUserAssignments(string sessionKey);

        /// <summary>
        /// gets all modified smartkey permission to user assignments
        /// </summary>
        List<UserSmartkeyPermission> GetModifiedSmartkeyPermissionsToUserAssignments(string sessionKey, DateTime timestamp);

        /// <summary>
        /// deletes a smartkey permission to user assignment
        /// </summary>
        ResponseTypes DeleteSmartkeyPermissionToUserAssignment(string sessionKey, UserSmartkeyPermission userSmartkeyPermission);

        /// <summary>
        /// deletes all smartkey permission to user assignments
        /// </summary>
        ResponseTypes DeleteAllSmartkeyPermissionToUserAssignments(string sessionKey);

        /// <summary>
        /// assigns smartkey permission to an area and adds a connection between area and smartkey permission.
        /// Effect: A user with this smartkey permission is only able to unlock/unblock/arm/disarm any of the specified areas.
        /// </summary>
        ResponseTypes AssignSmartkeyPermissionToArea(string sessionKey, SKUserPermissionArea smartkeyUserPermissionArea);

        /// <summary>
        /// gets all smartkey permissions assigned to the given area.
        /// </summary>
        List<SKUserPermissionArea> GetSmartkeyPermissionsAssignedToArea(string sessionKey, string areaSiid);

        /// <summary>
        /// gets all areas assigned to the given smartkey permission.
        /// </summary>
        List<SKUserPermissionArea> GetAreasAssignedToSmartkeyPermission(string sessionKey, Guid smartkeyUserPermissionGuid);

        /// <summary>
        /// gets all smartkey permission to area assignments
        /// </summary>
        List<SKUserPermissionArea> GetAllSmartkeyPermissionToAreaAssignments(string sessionKey);

        /// <summary>
        /// gets all modified smartkey permission to area assignments
        /// </summary>
        List<SKUserPermissionArea> GetModifiedSmartkeyPermissionToAreaAssignments(string sessionKey, DateTime timestamp);

        /// <summary>
        /// deletes a smartkey permission to area assignment
        /// </summary>
        ResponseTypes DeleteSmartkeyPermissionToAreaAssignment(string sessionKey, SKUserPermissionArea smartkeyUserPermissionArea);

        /// <summary>
        /// deletes all smartkey permission to area assignments
        /// </summary>
        ResponseTypes DeleteAllSmartkeyPermissionToAreaAssignments(string sessionKey);

        /// <summary>
        /// adds a new smartkey time group
        /// </summary>
        ResponseTypes AddSmartkeyTimeGroup(string sessionKey, SmartkeyTimeGroup smartkeyTimeGroup);

        /// <summary>
        /// modifies a smartkey time group
        /// </summary>
        ResponseTypes ModifySmartkeyTimeGroup(string sessionKey, SmartkeyTimeGroup smartkeyTimeGroup);

        /// <summary>
        /// gets a smartkey time group
        /// </summary>
        SmartkeyTimeGroup GetSmartkeyTimeGroup(string sessionKey, Guid smartkeyTimeGroupGuid);

        /// <summary>
        /// gets all smartkey time groups
        /// </summary>
        List<SmartkeyTimeGroup> GetAllSmartkeyTimeGroups(string sessionKey);

        /// <summary>
        /// gets all smartkey time groups which where modified after the given timestamp
        /// </summary>
        List<SmartkeyTimeGroup> GetModifiedSmartkeyTimeGroups(string sessionKey, DateTime timestamp);

        /// <summary>
        /// deletes the smartkey time group
        /// </summary>
        ResponseTypes DeleteSmartkeyTimeGroup(string sessionKey, Guid smartkeyTimeGroupGuid);

        /// <summary>
        /// deletes all smartkey time groups
        /// </summary>
        ResponseTypes DeleteAllSmartkeyTimeGroups(string sessionKey);

        /// <summary>
        /// adds a new area
        /// </summary>
        ResponseTypes AddArea(string sessionKey, Area area);

        /// <summary>
        /// gets all areas
        /// </summary>
        List<Area> GetAllAreas(string sessionKey);

        /// <summary>
        /// gets all areas which where modified after the given timestamp
        /// </summary>
        List<Area> GetModifiedAreas(string sessionKey, DateTime timestamp);

        /// <summary>
        /// deletes an area
        /// </summary>
        ResponseTypes DeleteArea(string sessionKey, Guid areaGuid);

        /// <summary>
        /// deletes all areas
        /// </summary>
        ResponseTypes DeleteAllAreas(string sessionKey);

        /// <summary>
        /// adds a new language
        /// </summary>
        ResponseTypes AddLanguage(string sessionKey, Language language);

        /// <summary>
        /// modifies the ISO-code of an existing language
        /// </summary>
        ResponseTypes ModifyLanguageISOCode(string sessionKey, Language language);

        /// <summary>
        /// modifies the name of an existing language
        /// </summary>
        ResponseTypes ModifyISOCodeLanguageName(string sessionKey, Language language);

        /// <summary>
        /// gets all languages
        /// </summary>
        List<Language> GetAllLanguages(string sessionKey);

        /// <summary>
        /// gets all languages which where modified after the given timestamp
        /// </summary>
        List<Language> GetModifiedLanguages(string sessionKey, DateTime timestamp);

        /// <summary>
        /// deletes a language
        /// </summary>
        ResponseTypes DeleteLanguageByName(string sessionKey, string name);

        /// <summary>
        /// deletes a language
        /// </summary>
        ResponseTypes DeleteLanguageByISOCode(string sessionKey, string isoCode);

        /// <summary>
        /// deletes all languages
        /// </summary>
        ResponseTypes DeleteAllLanguages(string sessionKey);

        /// <summary>
        /// returns all users who do use the language
        /// </summary>
        List<UserLanguage> GetUsersUsingLanguage(string sessionKey, string isoCode);

        /// <summary>
        /// adds an area action count to user
        /// </summary>
        ResponseTypes AddAreaActionCount(string sessionKey, AreaActionCount areaActionCount);

        /// <summary>
        /// modifies an area action count to user
        /// </summary>
        ResponseTypes ModifyAreaActionCount(string sessionKey, AreaActionCount areaActionCount);

        /// <summary>
        /// gets all area action counts for user
        /// </summary>
        List<AreaActionCount> GetAreaActionCountsForUser(string sessionKey, Guid userGuid);

        /// <summary>
        /// gets all area action counts for the given area
        /// </summary>
        List<AreaActionCount> GetAreaActionCountsForArea(string sessionKey, string areaSIID);

        /// <summary>
        /// gets all area action counts
        /// </summary>
        List<AreaActionCount> GetAllAreaActionCounts(string sessionKey);

        /// <summary>
        /// gets all area action counts which where modified after the given timestamp
        /// </summary>
        List<AreaActionCount> GetModifiedAreaActionCounts(string sessionKey, DateTime timestamp);

        /// <summary>
        /// deletes the area action count
        /// </summary>
        ResponseTypes DeleteAreaActionCounts(string sessionKey, Guid areaActionCountGuid);

        /// <summary>
        /// deletes all area action counts
        /// </summary>
        ResponseTypes DeleteAllAreaActionCounts(string sessionKey);

        /// <summary>
        /// adds blocklock user data to user
        /// </summary>
        ResponseTypes AddBlocklockUserData(string sessionKey, BlockLockUserData blocklockUserData);

        /// <summary>
        /// modifies the blocklock user data of user
        /// </summary>
        ResponseTypes ModifyBlocklockUserData(string sessionKey, BlockLockUserData blocklockUserData);

        /// <summary>
        /// gets all users with blocklock for the given area
        /// </summary>
        List<BlockLockUserData> GetBlocklockUsersForArea(string sessionKey, string areaSIID);

        /// <summary>
        /// gets total number of users with blocklock for the given area
        /// </summary>
        int GetNumberOfBlocklockUsersForArea(string sessionKey, string areaSIID);

        /// <summary>
        /// gets all areas for the given blocklock user
        /// </summary>
        List<BlockLockUserData> GetBlocklockAreaForUser(string sessionKey, Guid userGuid);

        /// <summary>
        /// gets all blocklock user assignments which where modified after the given timestamp
        /// </summary>
        List<BlockLockUserData> GetModifiedBlocklockUserData(string sessionKey, DateTime timestamp);

        /// <summary>
        /// gets all blocklock user assignments
        /// </summary>
        List<BlockLockUserData> GetAllBlocklockUserData(string sessionKey);

        /// <summary>
        /// deletes the blocklock user assignment
        /// </summary>
        ResponseTypes DeleteBlocklockUserData(string sessionKey, Guid blocklockUserGuid);

        /// <summary>
        /// deletes all blocklock user assignment
        /// </summary>
        ResponseTypes DeleteAllBlocklockUserData(string sessionKey);

        /// <summary>
        /// resets the user database
        /// </summary>
        ResponseTypes ResetUserDatabase(string sessionKey);

        /// <summary>
        /// wipes the time model group and resets it to system defaults.
        /// </summary>
        ResponseTypes WipeTimeModelGroup(string sessionKey);

        /// <summary>
        /// wipes the permissions group and resets it to system defaults.
        /// </summary>
        ResponseTypes WipePermissionsGroup(string sessionKey);

        /// <summary>
        /// wipes the smartkey group and resets it to system defaults.
        /// </summary>
        ResponseTypes WipeSmartkeyGroup(string sessionKey);

        /// <summary>
        /// wipes the users group and resets it to system defaults.
        /// </summary>
        ResponseTypes WipeUsersGroup(string sessionKey);

        /// <summary>
        /// wipes the languages group and resets it to system defaults.
        /// </summary>
        ResponseTypes WipeLanguagesGroup(string sessionKey);

        /// <summary>
        /// wipes the areas group and resets it to system defaults.
        /// </summary>
        ResponseTypes WipeAreasGroup(string sessionKey);

        /// <summary>
        /// wipes the entire user database and resets it to system defaults
        /// </summary>
        ResponseTypes WipeAll(string sessionKey);

        /// <summary>
        /// Adds keyswitch device user data
        /// </summary>
        ResponseTypes AddKeyswitchDevice(string sessionKey, KeyswitchDeviceUser ksdUser);

        /// <summary>
        /// Modifies keyswitch device user data
        /// </summary>
        ResponseTypes ModifyKeyswitchDevice(string sessionKey, KeyswitchDeviceUser ksdUser);

        /// <summary>
        /// gets a keyswitch device user data for given users guid
        /// </summary>
        KeyswitchDeviceUser GetKeyswitchDevice(string sessionKey, Guid ksdUserGuid);

        /// <summary>
        /// gets all keyswitch device datas
        /// </summary>
        List<KeyswitchDeviceUser> GetAllKeyswitchDevices(string sessionKey);

        /// <summary>
        /// gets all keyswitch device datas which where modified after the given timestamp
        /// </summary>
        List<KeyswitchDeviceUser> GetModifiedKeyswitchDevices(string sessionKey, DateTime timestamp);

        /// <summary>
        /// deletes the keyswitch device user data
        /// </summary>
        ResponseTypes DeleteKeyswitchDevice(string sessionKey, Guid ksdUserGuid);

        /// <summary>
        /// deletes all keyswitch device datas
        /// </summary>
        ResponseTypes DeleteAllKeyswitchDevices(string sessionKey);

        /// <summary>
        /// Assigns blocking time model to area.
        /// </summary>
        ResponseTypes AddBlockingTimeModelToArea(string sessionKey, AreaBlockingTimeModel abt);

        /// <summary>
        /// Modifies blocking time model settings for area.
        /// </summary>
        ResponseTypes ModifyBlockingTimeModelToArea(string sessionKey, AreaBlockingTimeModel abt);

        /// <summary>
        /// Gets blocking time model for given guid.
        /// </summary>
        AreaBlockingTimeModel GetBlockingTimeModelForArea(string sessionKey, Guid abtGuid);

        /// <summary>
        /// Lists all blocking time models for areas.
        /// </summary>
        List<AreaBlockingTimeModel> GetAllBlockingTimeModels(string sessionKey);

        /// <summary>
        /// Lists all modified blocking time models for areas.
        /// </summary>
        List<AreaBlockingTimeModel> GetModifiedBlockingTimeModels(string sessionKey, DateTime timestamp);

        /// <summary>
        /// Deletes blocking time model for given guid.
        /// </summary>
        ResponseTypes DeleteBlockingTimeModelFromArea(string sessionKey, Guid abtGuid);

        /// <summary>
        /// Deletes all blocking time models.
        /// </summary>
        ResponseTypes DeleteAllBlockingTimeModels(string sessionKey);



        /// <summary>
        /// Downloads the configuration files
        /// </summary>
        void DownloadConfigurationFiles(string sessionKey, string sConfigPath);


        /// <summary>
        /// set heartbeat interval / timeout for heartbeat transmission - MAP 6+ only
        /// </summary>
        void SetHeartbeatPeriod(string sessionKey, UInt32 seconds);

        /// <summary>
        /// Sets the RPS heartbeat interval.
        /// </summary>
        /// <param name="sessionKey">session key, returned by StartSession</param>
        /// <param name="seconds">seconds</param>
        void SetHeartbeatIntervalRPS(string sessionKey, UInt32 seconds);

        /// <summary>
        /// Sets the RPS heartbeat timeout.
        /// </summary>
        /// <param name="sessionKey">session key, returned by StartSession</param>
        /// <param name="seconds">seconds</param>
        void SetHeartbeatTimeoutRPS(string sessionKey, UInt32 seconds);
    }
}
