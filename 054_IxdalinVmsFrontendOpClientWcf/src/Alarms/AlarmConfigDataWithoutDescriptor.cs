using System;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.Alarms
{
    public partial class AlarmConfigData
    {
        /// <summary>Alarm data without a descriptor from the server (no triggering device, cameras or scriptlet).</summary>
        public AlarmConfigData(string title, bool allowComment, bool forceWorkflow, Guid? idOfWorkflowDocument)
            : this(0, title, Guid.Empty, string.Empty, string.Empty, forceWorkflow, idOfWorkflowDocument ?? Guid.Empty,
                   Guid.Empty, Guid.Empty, null, null, allowComment, false, false, 0, 0)
        {
        }
    }
}
