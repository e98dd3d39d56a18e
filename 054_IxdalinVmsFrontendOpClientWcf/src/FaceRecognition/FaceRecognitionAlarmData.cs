/*
 * Data for a face-recognition alarm: its id, UTC start and end, snapshot count, camera and
 * reference data. The setters are internal, so only this assembly fills them. The derived type
 * adds the matched subject's id, name and confidence.
 */
using System;
using System.Collections.Generic;
using Ixdalin.Utilities;
using Ixdalin.Vms.Shared.WebServices.Contracts.FaceRecognition;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.FaceRecognition
{
    public class FaceRecognitionAlarmData
    {
        public InstanceId AlarmId { get; internal set; }

        public DateTime StartTimeUtc { get; internal set; }

        public DateTime EndTimeUtc { get; internal set; }

        public int NumberOfSnapshotImages { get; internal set; }

        public InstanceId CameraId { get; internal set; }

        public IReadOnlyCollection<ReferenceData> References { get; internal set; }
    }

    public class PersonIdentificationAlarmData : FaceRecognitionAlarmData
    {
        public Guid SubjectId { get; internal set; }

        public string SubjectName { get; internal set; }

        public double Confidence { get; internal set; }
    }
}
