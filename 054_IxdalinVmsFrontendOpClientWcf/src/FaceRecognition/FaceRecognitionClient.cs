namespace Ixdalin.Vms.Frontend.OpClient.Wcf.FaceRecognition
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using log4net;

    using Ixdalin.Infrastructure.ArgumentGuard;
    using Ixdalin.Utilities;
    using Ixdalin.Vms.Frontend.OpClient.Communication;
    using Ixdalin.Vms.Shared.Communication.Client;
    using Ixdalin.Vms.Shared.WebServices.ClientContracts;
    using Ixdalin.Vms.Shared.WebServices.Contracts.FaceRecognition;

    /// <summary>
    /// Client implementation for Face Recognition server services.
    /// </summary>
    public class FaceRecognitionClient
        : SingleSiteClient<IFaceRecognitionService, IFaceRecognitionClient>, IFaceRecognitionClient, IFaceRecognitionInvokator
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(FaceRecognitionClient));

        private const int CacheSize = 10;

        private readonly IFaceRecognitionConfigurationProvider configProvider;

        // Cache the most recent alarm data instances, to prevent unnecessary service calls.
        private readonly List<FaceRecognitionAlarmData> cache = new List<FaceRecognitionAlarmData>(CacheSize + 1);

        /// <summary>
        /// Initializes a new instance of the <see cref="FaceRecognitionClient"/> class.
        /// </summary>
        /// <param name="parent">Reference to parent communication object.</param>
        /// <param name="configProvider">Face Recognition configuration provider.</param>
        /// <param name="client">Face Recognition service client.</param>
        public FaceRecognitionClient(
            ICentralServerProxyInfo parent,
            IClient<IFaceRecognitionService> client,
            IFaceRecognitionConfigurationProvider configProvider)
            : base(parent, client)
        {
            ArgumentGuard.VerifyNullObject(configProvider, nameof(configProvider));
            this.configProvider = configProvider;
        }

        /// <summary>
        /// Retrieves the alarm data for a given alarm ID from the server.
        /// </summary>
        /// <param name="alarmId"><see cref="InstanceId"/> of the face recognition alarm for which the data shall be retrieved.</param>
        /// <returns><see cref="FaceRecognitionAlarmData"/> on success, <c>null</c> otherwise.</returns>
        public FaceRecognitionAlarmData GetAlarmData(InstanceId alarmId)
        {
            // Alarms from another site are never fetched or cached here; this client only serves
            // the server it is bound to, and the caller gets null as for a failed lookup.
            if (this.Parent.ServerId != alarmId.ServerId)
            {
                return null;
            }

            // The lock covers the lookup, the server call and the reordering together, so two
            // threads asking for the same uncached alarm cannot both insert it. It also means the
            // server call blocks every other cache reader until it returns.
            lock (this.cache)
            {
                // First try to get from cache.
                var index = this.cache.FindIndex(item => alarmId.Equals(item.AlarmId));
                if (index >= 0)
                {
                    // have a hit; return cached value.
                    var item = this.cache[index];

                    // Move the item to the first position, thus LRU principle.
                    if (index > 0)
                    {
                        // Moving a hit to the front keeps the list ordered by recency, so trimming
                        // from the tail always drops the least recently used entry. With entries
                        // at indices 0 to 9 and a hit at 4, that entry becomes 0 and entries 0 to
                        // 3 shift to 1 to 4.
                        this.cache.RemoveAt(index);
                        this.cache.Insert(0, item);
                    }

                    Logger.DebugFormat("Return alarm data from cache (#{0}) for {1}", index, alarmId);
                    return item;
                }

                // If not found, get from server
                FaceRecognitionAlarmData serverItem = this.GetAlarmDataInternal(alarmId);
                // Failures are not cached, so the next request for the same alarm calls the server
                // again.
                if (serverItem == null)
                {
                    return null;
                }

                // Put it in the cache
                this.cache.Insert(0, serverItem);

                // Cap cache size
                if (this.cache.Count > CacheSize)
                {
                    // After the insert the count is at most CacheSize + 1, so this drops at most
                    // the single oldest entry. The list is created with capacity CacheSize + 1 so
                    // this transient overflow never grows it.
                    this.cache.RemoveRange(CacheSize, this.cache.Count - CacheSize);
                }

                Logger.DebugFormat("Retrieved alarm data from server for {0}", alarmId);
                return serverItem;
            }
        }

        /// <summary>
        /// Runs an operation on the face recognition service client asynchronously.
        /// </summary>
        /// <typeparam name="TResult">Result type of the operation.</typeparam>
        /// <param name="operation">Operation to run on the service.</param>
        /// <returns><see cref="Task{TResult}"/>.</returns>
        public Task<TResult> CallOperationAsync<TResult>(Func<IFaceRecognitionService, Task<TResult>> operation)
        {
            return this.Client.Session.CallOperationAsync(operation);
        }

        private FaceRecognitionAlarmData GetAlarmDataInternal(InstanceId alarmId)
        {
            // A failed call is logged and turned into null rather than thrown, which is what
            // GetAlarmData relies on to skip caching.
            if (!this.Client.Session.TryCallOperation(service => service.GetFaceRecognitionAlarmData(alarmId.ObjectId), out FaceRecognitionData data))
            {
                Logger.WarnFormat("Could not retrieve alarm data from server for {0}", alarmId);
                return null;
            }

            ClassificationData classificationData = data.Classification;

            // Data sanity check
            if (data.EndTimeUtc < data.StartTimeUtc)
            {
                Logger.WarnFormat("Received invalid data for FaceRecognition alarm {0}: EndTime is before StartTime.", alarmId);
                // The end time is clamped to the start time instead of rejecting the alarm, so
                // callers can rely on EndTimeUtc >= StartTimeUtc and a duration that is zero or
                // positive.
                data.EndTimeUtc = data.StartTimeUtc;
            }

            // The camera is null when the provider knows no camera for this video source; the
            // alarm is still returned without one.
            InstanceId cameraInstanceId = this.configProvider.GetVideoSourceCamera(data.VideoSourceObjectId)?.InstanceId;

            // An identification result only counts if some field differs from its default. A
            // classification with confidence 0, an empty subject ID and no name is treated as no
            // identification and yields a plain alarm.
            if (classificationData != null && (classificationData.Confidence != 0.0 || classificationData.SubjectId != Guid.Empty || !string.IsNullOrEmpty(classificationData.SubjectName)))
            {
                return new PersonIdentificationAlarmData()
                {
                    AlarmId = alarmId,
                    SubjectId = classificationData.SubjectId,
                    SubjectName = classificationData.SubjectName ?? string.Empty,
                    Confidence = classificationData.Confidence,
                    StartTimeUtc = data.StartTimeUtc,
                    EndTimeUtc = data.EndTimeUtc,
                    NumberOfSnapshotImages = data.NumberOfSnapshotImages,
                    CameraId = cameraInstanceId,
                    References = data.References
                };
            }

            return new FaceRecognitionAlarmData()
            {
                AlarmId = alarmId,
                StartTimeUtc = data.StartTimeUtc,
                EndTimeUtc = data.EndTimeUtc,
                NumberOfSnapshotImages = data.NumberOfSnapshotImages,
                CameraId = cameraInstanceId,
                References = data.References
            };
        }

        /// <summary>
        /// Retrieves the <see cref="SubjectData"/> from a given subject ID reference from the server.
        /// </summary>
        /// <param name="subjectId"><see cref="Guid"/> of the subject to get.</param>
        /// <returns><see cref="SubjectData"/> on success, <c>null</c> otherwise.</returns>
        public async Task<SubjectData> GetSubjectDataAsync(Guid subjectId)
        {
            // Item1 is taken without checking the success flag, so on failure the result depends
            // on what the session puts in Item1.
            return (await this.Client.Session.TryCallOperationAsync(service => service.GetSubjectAsync(subjectId))).Item1;
        }

        /// <summary>
        /// Retrieves the image for a given subject ID and image reference from the server.
        /// </summary>
        /// <param name="subjectId"><see cref="Guid"/> of the subject to get the image for.</param>
        /// <param name="imageId">ID of the image to get.</param>
        /// <returns>Image data on success (<see cref="byte"/>[] containing JPEG encoded image data), <c>null</c> otherwise.</returns>
        public async Task<byte[]> GetSubjectImageAsync(Guid subjectId, string imageId)
        {
            // The null-conditional returns null when no image record came back.
            return (await this.Client.Session.TryCallOperationAsync(service => service.GetSubjectImageAsync(subjectId, imageId))).Item1?.Image;
        }

        /// <summary>
        /// Retrieves the subject images for a given subject ID reference from the server.
        /// </summary>
        /// <param name="subjectId"><see cref="Guid"/> of the subject to get the images for.</param>
        /// <returns>Sequence of image data (<see cref="byte"/>[] containing JPEG encoded image data) on success, empty sequence otherwise.</returns>
        public async Task<byte[][]> GetSubjectImagesAsync(Guid subjectId)
        {
            var tuple = await this.Client.Session.TryCallOperationAsync(service => service.GetSubjectImagesAsync(subjectId));
            if (!tuple.Item2)
            {
                // Failure gives an empty array instead of null, as the summary promises.
                return new byte[0][];
            }

            return tuple.Item1.Select(x => x.Image).ToArray();
        }

        /// <summary>
        /// Retrieves the snapshot images for a given alarm ID from the server.
        /// </summary>
        /// <param name="alarmId"><see cref="InstanceId"/> of the alarm for which the snapshot images shall be retrieved.</param>
        /// <returns><see cref="byte"/>[][] containing JPEG encoded image data on success, empty array otherwise.</returns>
        public async Task<byte[][]> GetSnapshotImagesAsync(InstanceId alarmId)
        {
            FaceRecognitionAlarmData data = this.GetAlarmData(alarmId);
            var result = new List<byte[]>();
            if (data != null)
            {
                while (result.Count < data.NumberOfSnapshotImages)
                {
                    // Each request asks for the images still missing, starting at the count
                    // already received. If the server returns fewer than asked, the loop requests
                    // the rest: with 5 images and 3 returned, the next call asks for offset 3,
                    // count 2.
                    var tuple = await this.Client.Session.TryCallOperationAsync(service => service.GetSnapshotImagesAsync(alarmId.ObjectId, result.Count, data.NumberOfSnapshotImages - result.Count));
                    // Stop on failure or on an empty reply and return the partial list.
                    if (!tuple.Item2 || tuple.Item1 == null || !tuple.Item1.Any())
                    {
                        Logger.InfoFormat("Could not retrieve snapshot images from server for {0}", alarmId);
                        break;
                    }

                    result.AddRange(tuple.Item1);
                }
            }

            // Returns whatever was collected, which is empty when the alarm data could not be
            // obtained.
            return result.ToArray();
        }

        /// <summary>
        /// Gets a service invokator wrapper that can be used as an invokator in WPF data bindings, and that
        /// tries getting the call service from this client.
        /// </summary>
        /// <returns>
        /// An invokator that delegates calls to the <see cref="IFaceRecognitionService" />.
        /// </returns>
        public IFaceRecognitionInvokator GetInvokator()
        {
            return this;
        }
    }
}
