namespace Ixdalin.Vms.Frontend.OpClient.Wcf.Alarms
{
    /// <summary>
    /// Result of a request to change the state of an alarm.
    /// </summary>
    public enum ChangeStateResult
    {
        /// <summary>
        /// The state was changed.
        /// </summary>
        Ok = 0,

        /// <summary>
        /// The alarm already has the requested state.
        /// </summary>
        StateAlreadySet = 1,

        /// <summary>
        /// The alarm does not exist.
        /// </summary>
        NonExistingAlarm = 2,

        /// <summary>
        /// The state change is not allowed.
        /// </summary>
        NotAllowed = 3,

        /// <summary>
        /// The alarm forces a workflow.
        /// </summary>
        AlarmForcesWorkflow = 4,

        /// <summary>
        /// The alarm requires a comment.
        /// </summary>
        AlarmRequiresComment = 5,

        /// <summary>
        /// The triggering state of the alarm still lasts.
        /// </summary>
        AlarmTriggeringStateLasts = 6
    }
}
