/*
 * Holds the settings of one alarm configuration as read-only values. The full constructor copies
 * every field and replaces a null title or null arrays with empty ones. The shorter constructors
 * pass a title, the comment flag and the workflow flag on to a four-argument constructor with a
 * null Guid.
 */
using Ixdalin.Vms.Shared.WebServices.Contracts.AlarmService;
using System;
using System.Collections.Generic;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.Alarms
{
    public partial class AlarmConfigData
    {
        public AlarmConfigData(
            int descriptorKey,
            string title, 
            Guid triggeringDeviceId,
            string triggeringDeviceName,
            string triggeringStateEventValue,
            bool forceWorkflow,
            Guid idOfWorkflowDocument,
            Guid mediaResourceId,
            Guid idOfScriptLetToBeExecuted,
            CameraWithShowAction[] camerasToBeShown,
            CameraActionSetting[] cameraOptions,
            bool allowComment,
            bool isRecordOnly,
            bool blinkHotspots,
            int priority,
            int colorArgb)
        {
            this.DescriptorKey = descriptorKey;
            // A null title becomes an empty string, so readers need not null-check Title; the
            // device name and state event value are stored as given and may be null.
            this.Title = title ?? string.Empty;
            this.TriggeringDeviceId = triggeringDeviceId;
            this.TriggeringDeviceName = triggeringDeviceName; 
            this.TriggeringStateEventValue = triggeringStateEventValue;
            this.ForceWorkflow = forceWorkflow;
            this.IdOfWorkflowDocument = idOfWorkflowDocument;
            this.MediaResourceId = mediaResourceId;
            this.IdOfScriptLetToBeExecuted = idOfScriptLetToBeExecuted;
            // Null arrays become empty ones. Because the properties expose fixed-size arrays as
            // ICollection, calling Add or Remove on them throws NotSupportedException.
            this.CamerasToBeShown = camerasToBeShown ?? new CameraWithShowAction[0];
            this.CameraOptions = cameraOptions ?? new CameraActionSetting[0];
            this.AllowComment = allowComment;
            this.IsRecordOnly = isRecordOnly;
            this.BlinkHotspots = blinkHotspots;
            // Priority and ColorArgb are copied unchanged, with no range check.
            this.Priority = priority;
            this.ColorArgb = colorArgb;
        }

        /// <summary>
        /// The parameterless form means an empty title, comments not allowed, no forced workflow
        /// and a null Guid.
        /// </summary>
        public AlarmConfigData()
            : this(string.Empty, false, false, default(Guid?))
        {
        }

        public AlarmConfigData(string title)
            : this(title, false, false, default(Guid?))
        {
        }

        public AlarmConfigData(string title, bool allowComment)
            : this(title, allowComment, false, default(Guid?))
        {
        }

        public AlarmConfigData(string title, bool allowComment, bool forceWorkflow)
            : this (title, allowComment, forceWorkflow, default(Guid?))
        {
        }

        /// <summary>
        /// Get-only, so only a constructor can set it; the other properties have private setters
        /// that the class itself may still use.
        /// </summary>
        public int DescriptorKey { get; }
        public string Title { get; private set; }
        public Guid TriggeringDeviceId { get; private set; }
        public string TriggeringDeviceName { get; private set; }
        public string TriggeringStateEventValue { get; private set; }
        public bool ForceWorkflow { get; private set; }
        public Guid IdOfWorkflowDocument { get; private set; }
        public Guid MediaResourceId { get; private set; }
        public Guid IdOfScriptLetToBeExecuted { get; private set; }
        public ICollection<CameraWithShowAction> CamerasToBeShown { get; private set; }
        public ICollection<CameraActionSetting> CameraOptions { get; private set; }
        public bool AllowComment { get; private set; }
        public bool IsRecordOnly { get; private set; }
        public bool BlinkHotspots { get; private set; }
        public int Priority { get; private set; }
        public int ColorArgb { get; private set; }
    }
}
