using System;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.Alarms
{
    /// <summary>
    /// Provide the appropriate functionality to fetch additional alarm information.
    /// </summary>
    internal interface IDescriptorAndCommentFetcher
    {
        /// <summary>
        /// Gets the properties of <see cref="AlarmConfigData"/>.
        /// </summary>
        /// <param name="descriptorKey">Descriptor key.</param>
        /// <returns>Descriptor.</returns>
        AlarmConfigData FetchAlarmConfigData(int descriptorKey);

        /// <summary>
        /// Gets the comment of the alarm.
        /// </summary>
        /// <param name="alarmId">Alarm Id.</param>
        /// <returns>Alarm comment.</returns>
        string FetchComment(Guid alarmId);
    }
}
