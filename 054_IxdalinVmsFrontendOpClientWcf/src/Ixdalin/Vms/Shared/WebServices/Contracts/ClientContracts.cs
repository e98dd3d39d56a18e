// Client-side forms of the additional-data search, Allegiant control and face-recognition contracts.
using System;
using System.ServiceModel;
using System.Threading.Tasks;
using Ixdalin.Vms.Shared.WebServices.Contracts.AdditionalDataSearch;
using Ixdalin.Vms.Shared.WebServices.Contracts.FaceRecognition;
using Ixdalin.Vms.Shared.WebServices.Contracts.SharedResourcesBroker;

namespace Ixdalin.Vms.Shared.WebServices.ClientContracts
{
    [ServiceContract(Name = "IAdditionalDataSearchService")]
    public interface IAdditionalDataSearchServiceAsync
    {
        [OperationContract] Task StartSearchAsync(SearchParameter searchParameter);
        [OperationContract] Task<SearchResult> GetSearchResultAsync();
        [OperationContract] Task CancelSearchAsync();
    }

    [ServiceContract(Name = "IAllegiantControlService")]
    public interface IAllegiantControlServiceAsync
    {
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRequestTrunklineReservation(Guid allegiantCameraId, AsyncCallback callback, object state);
        ReservationResult EndRequestTrunklineReservation(IAsyncResult result);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginContinueTrunklineReservation(ReservationToken reservationToken, AsyncCallback callback, object state);
        ReservationResult EndContinueTrunklineReservation(IAsyncResult result);

        [OperationContract(Name = "RequestTrunklineReservationTask")] Task RequestTrunklineReservationAsync(Guid allegiantCameraId);
        [OperationContract(Name = "ContinueTrunklineReservationTask")] Task ContinueTrunklineReservationAsync(ReservationToken reservationToken);
        [OperationContract] Task<bool> FinishTrunklineReservationAsync(ReservationToken reservationToken);
        [OperationContract] void SetCameraToMonitor(Guid cameraId, Guid monitorId);
        [OperationContract(Name = "SetCameraToMonitorTask")] Task SetCameraToMonitorAsync(Guid cameraId, Guid monitorId);
        [OperationContract] void SendCommand(string command);
        [OperationContract] void SetOsdMessage(Guid monitorId, string message);
        [OperationContract] void LoadSequence(Guid monitorId, int sequenceNumber);
        [OperationContract] void ControlSequence(Guid monitorId, AllegiantSequenceControlCommand command);
    }

    /// <summary>Lets callers run their own face-recognition operations through a client's session.</summary>
    public interface IFaceRecognitionInvokator
    {
        Task<TResult> CallOperationAsync<TResult>(Func<IFaceRecognitionService, Task<TResult>> operation);
    }
}
