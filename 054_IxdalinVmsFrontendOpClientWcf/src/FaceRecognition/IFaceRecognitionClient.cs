using System;
using System.Threading.Tasks;
using Ixdalin.Utilities;
using Ixdalin.Vms.Shared.WebServices.ClientContracts;
using Ixdalin.Vms.Shared.WebServices.Contracts.FaceRecognition;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.FaceRecognition
{
    /// <summary>
    /// WCF proxy for the <see cref="IFaceRecognitionService" />
    /// </summary>
    public interface IFaceRecognitionClient
    {
        /// <summary>
        /// Gets recognized subject data and the snapshot for a face recognition alarm. Returns null if there's no data.
        /// </summary>
        /// <param name="alarmId">The alarm id.</param>
        /// <returns>
        /// A Face Recognition alarm data if exists, otherwise null.
        /// </returns>
        FaceRecognitionAlarmData GetAlarmData(InstanceId alarmId);

        /// <summary>
        /// Gets the <see cref="SubjectData" /> for a given subject id.
        /// </summary>
        /// <param name="subjectId">The subject id.</param>
        /// <returns>
        /// The <see cref="SubjectData" /> when a <see cref="SubjectData" /> exists for the given subject id, null otherwise.
        /// </returns>
        Task<SubjectData> GetSubjectDataAsync(Guid subjectId);

        /// <summary>
        /// Gets the image data for a given subject id and image id.
        /// </summary>
        /// <param name="subjectId">The subject id.</param>
        /// <param name="imageId">The image id.</param>
        /// <returns>
        /// The image data when given subject id and image id are known, null otherwise.
        /// </returns>
        Task<byte[]> GetSubjectImageAsync(Guid subjectId, string imageId);

        /// <summary>
        /// Gets the image data of all assigned images for a given subject id.
        /// </summary>
        /// <param name="subjectId">The subject id.</param>
        /// <returns>
        /// A list of image data of all assigned images when the given subject id is known, null otherwise.
        /// </returns>
        Task<byte[][]> GetSubjectImagesAsync(Guid subjectId);

        /// <summary>
        /// Gets the image data of a snapshot associated to a given alarm id.
        /// </summary>
        /// <param name="alarmId">The alarm id.</param>
        /// <returns>
        /// A list of image data for the snapshots associated when the given alarm id is known, null otherwise. Note if a snapshot fails to be retrieved an array of empty bytes is inserted.
        /// </returns>
        Task<byte[][]> GetSnapshotImagesAsync(InstanceId alarmId);

        /// <summary>
        /// Gets a IFaceRecognitionInvokator
        /// </summary>
        /// <returns>
        /// A IFaceRecognitionInvokator class
        /// </returns>
        IFaceRecognitionInvokator GetInvokator();
    }
}
