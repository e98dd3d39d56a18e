/*
 * Declares two lookups: alarm configuration data by integer key, and a comment string by alarm
 * Guid.
 */
using System;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.Alarms
{
    internal interface IDescriptorAndAdditionalDataFetcher
    {
        AlarmConfigData FetchAlarmConfigData(int descriptorKey);

        string FetchComment(Guid alarmId);
    }
}
