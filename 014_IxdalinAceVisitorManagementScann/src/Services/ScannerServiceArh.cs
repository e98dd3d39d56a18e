/*
 * Drives a document reader through the Pr22 library for one client at a time, identified by a
 * connection id. Connect creates the device, stores the client's callbacks and attaches to the
 * first listed reader. Start begins a white-light scan, and the device's ScanFinished event runs
 * Analyze on a background task. Analyze reads MRZ, visual-zone and barcode fields into ScanData
 * items, hands them to the client and then calls Finish to release the device. Device, ScanCtrl,
 * DeviceIsConnected, ConnectionId and the three callbacks are shared by all these paths, and
 * library failures go through Error, which reports to the client and ends the session.
 */
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Scanner.Common;
using Ixdalin.Ace.VisitorManagement.Scanner.Enums;
using Ixdalin.Ace.VisitorManagement.Scanner.Interfaces;
using Microsoft.Extensions.Logging;
using Pr22;
using Pr22.Events;
using Pr22.Exceptions;
using Pr22.Imaging;
using Pr22.Processing;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Threading.Tasks;

namespace Ixdalin.Ace.VisitorManagement.Scanner.Services
{
    public class ScannerServiceArh : IScannerService<ScannerServiceArh>
    {
        #region Variables
        /// <summary>
        /// Created by Connect and set to null by Error and Finish, so the next Connect after either
        /// of them builds a fresh instance.
        /// </summary>
        private DocumentReaderDevice Device;

        /// <summary>
        /// Handle of the running scan returned by StartScanning; Error and Finish stop it and wait
        /// for it before the device is released.
        /// </summary>
        private Pr22.Task.TaskControl ScanCtrl;

        /// <summary>
        /// Becomes true only after UseDevice succeeds. Finish uses it to choose between a full
        /// release and just clearing the owner, and Disconnect reports failure if it is still true
        /// afterwards.
        /// </summary>
        private bool DeviceIsConnected;

        /// <summary>
        /// Owner of the scanner; null means no client holds it. CheckConnection compares against it
        /// on every public call.
        /// </summary>
        private string ConnectionId;

        /// <summary>
        /// Client callbacks stored by Connect and cleared by Finish; Error invokes them but leaves
        /// them in place.
        /// </summary>
        private Action<ScannerState> OnStateChanged;

        private Action<List<ScanData>> OnAnalyzeResult;

        private Action<string> OnErrorResult;

        private readonly ILogger<ScannerServiceArh> Logger;
        #endregion

        #region Constructors
        public ScannerServiceArh(ILogger<ScannerServiceArh> logger)
        {
            Logger = logger;
            Logger.LogInformation("Method called: ScannerServiceArh");
        }
        #endregion

        #region Private methods
        //Set devices state to error and release resources
        private void Error(Exception ex)
        {
            // Reports first and releases afterwards, so the client still gets the Error state and
            // message while the callbacks are set. The release steps sit inside a catch-all so the
            // fields below are reset whatever the library throws.
            Logger.LogError(ex, ex.Message);

            //Set state to error
            OnStateChanged?.Invoke(ScannerState.Error);

            //Send exception message
            OnErrorResult?.Invoke(GetError(ex));

            //Release resources
            try
            {
                // The scan is stopped and awaited before the device is closed and disposed.
                ScanCtrl?.Stop();
                ScanCtrl?.Wait();
                ScanCtrl = null;

                // Close has its own catch so a failure there still lets the engine and device be
                // disposed.
                try
                {
                    Device?.Close();
                }
                catch { }

                Device?.Engine?.Dispose();
                Device?.Dispose();
            }
            catch { }
            Device = null;
            ScanCtrl = null;
            DeviceIsConnected = false;
            ConnectionId = null;
        }
        //Get scanner error message for client
        private string GetError(Exception ex)
        {
            // Maps the exception's simple type name to a message key for the client. For example
            // an exception class named FileOpen gives ScannerError_FileOpen, while a type outside
            // the list, such as NullReferenceException, gives ScannerError_Error. Only the name is
            // compared, not the namespace.
            string error = ex.GetType().Name;
            switch (error)
            {
                case "AssertionOccurred": error = "ScannerError_AssertionOccurred"; break;
                case "AuthenticityFailed": error = "ScannerError_AuthenticityFailed"; break;
                case "CertificateExpired": error = "ScannerError_CertificateExpired"; break;
                case "CertificateRevoked": error = "ScannerError_CertificateRevoked"; break;
                case "CommunicationError": error = "ScannerError_CommunicationError"; break;
                case "DataOutOfRange": error = "ScannerError_DataOutOfRange"; break;
                case "DeviceIsDisconnected": error = "ScannerError_DeviceIsDisconnected"; break;
                case "EntryNotFound": error = "ScannerError_EntryNotFound"; break;
                case "FileCreation": error = "ScannerError_FileCreation"; break;
                case "FileException": error = "ScannerError_FileException"; break;
                case "FileExists": error = "ScannerError_FileExists"; break;
                case "FileOpen": error = "ScannerError_FileOpen"; break;
                case "FileRead": error = "ScannerError_FileRead"; break;
                case "FileWrite": error = "ScannerError_FileWrite"; break;
                case "FunctionTimedOut": error = "ScannerError_FunctionTimedOut"; break;
                case "HardwareKey": error = "ScannerError_HardwareKey"; break;
                case "ImageProcessingFailed": error = "ScannerError_ImageProcessingFailed"; break;
                case "ImageScanFailed": error = "ScannerError_ImageScanFailed"; break;
                case "InsufficientHardware": error = "ScannerError_InsufficientHardware"; break;
                case "InvalidFileContent": error = "ScannerError_InvalidFileContent"; break;
                case "InvalidFunction": error = "ScannerError_InvalidFunction"; break;
                case "InvalidImage": error = "ScannerError_InvalidImage"; break;
                case "InvalidParameter": error = "ScannerError_InvalidParameter"; break;
                case "InvalidVersion": error = "ScannerError_InvalidVersion"; break;
                case "MemoryAllocation": error = "ScannerError_MemoryAllocation"; break;
                case "NoDataAvailable": error = "ScannerError_NoDataAvailable"; break;
                case "NoSuchDevice": error = "ScannerError_NoSuchDevice"; break;
                case "PermissionDenied": error = "ScannerError_PermissionDenied"; break;
                case "ProgramFault": error = "ScannerError_ProgramFault"; break;
                case "ResourceBusy": error = "ScannerError_ResourceBusy"; break;
                case "ValidationCheckingFailed": error = "ScannerError_ValidationCheckingFailed"; break;
                default: error = "ScannerError_Error"; break;
            }

            return error;
        }

        //Check connection id
        private ResultModel CheckConnection(string connectionId)
        {
            // Passes when nobody holds the scanner or the same id holds it. Example: with the
            // scanner held by A, a call with A passes and a call with B fails with a message
            // naming A.
            if (ConnectionId != null && ConnectionId != connectionId)
            {
                string error = $"The scanner is used by another client with connection id: {ConnectionId}.";
                return ResultModel.FailureResult(error);
            }

            return ResultModel.SuccessResult();
        }
        #endregion

        #region Public methods
        //Initialize scanner
        public ResultModel Connect(string connectionId, Action<ScannerState> onStateChanged, Action<List<ScanData>> onAnalyzeResult, Action<string> onErrorResult)
        {
            Logger.LogInformation("Method called: Connect");

            //Check connection id
            ResultModel check = CheckConnection(connectionId);
            // A different id takes over the scanner: Disconnect is called with the current owner's
            // own id, so it passes the owner check and runs Finish. Only when that still reports a
            // connected device is the original failure returned.
            if (check.ResultCode == ResultCode.Failure)
            {
                //Try to release the scanner held by the other connection id
                if (Disconnect(ConnectionId).ResultCode == ResultCode.Failure)
                {
                    //The scanner is used by another client with connection id
                    return check;
                }
            }

            //Initialize document scanner
            if (Device == null)
            {
                // If construction throws, Error resets Device to null and the check below returns
                // a failure.
                try
                {
                    Device = new DocumentReaderDevice();
                }
                catch (Exception ex)
                {
                    Error(ex);
                }
            }

            //Check if scanner has been initialized
            if (Device == null)
            {
                // On this path the new client's callbacks are never stored, and any earlier ones
                // are dropped.
                OnStateChanged = null;
                OnAnalyzeResult = null;
                OnErrorResult = null;

                return ResultModel.FailureResult();
            }

            //Set values
            ConnectionId = connectionId;
            // Stored before UseDevice so that a failure in the try below reaches this client's
            // callbacks through Error.
            OnStateChanged = onStateChanged;
            OnAnalyzeResult = onAnalyzeResult;
            OnErrorResult = onErrorResult;

            //Connect to scanner
            try
            {
                // Handlers are attached to the current Device instance, detached first so that a
                // device kept from an earlier Connect sees them once.
                Device.Connection -= DeviceConnected;
                Device.ScanFinished -= ScanFinished;
                Device.Connection += DeviceConnected;
                Device.ScanFinished += ScanFinished;

                // Uses the first reader name in the list. An empty list makes the index throw, and
                // the catch reports it through Error.
                Device.UseDevice(GetDevices().Model[0]);
                DeviceIsConnected = true;

                //Send state connected
                OnStateChanged?.Invoke(ScannerState.Connected);
                return ResultModel.SuccessResult();
            }
            catch (Exception ex)
            {
                Error(ex);
                return ResultModel.FailureResult(ex.Message);
            }
        }

        //Check scanner availability
        public ResultModel Availability()
        {
            // Succeeds only when the device list can be read and names at least one reader. A
            // failed read goes through GetDevices, which calls Error and so also ends any session
            // in progress.
            ResultModel<List<string>> devices = GetDevices();
            if (devices.ResultCode == ResultCode.Success && devices.Model.Count > 0)
            {
                return ResultModel.SuccessResult();
            }
            return ResultModel.FailureResult();
        }

        //Get scanners
        private ResultModel<List<string>> GetDevices()
        {
            Logger.LogInformation("Method called: GetDevices");

            try
            {
                // Device names come from the library; their order decides which reader Connect
                // uses.
                return ResultModel<List<string>>.SuccessModelResult(DocumentReaderDevice.GetDeviceList());
            }
            catch (Exception ex)
            {
                Error(ex);
                return ResultModel<List<string>>.FailureModelResult(ex.Message);
            }
        }

        //Disconnect from scanner
        public ResultModel Disconnect(string connectionId)
        {
            Logger.LogInformation("Method called: Disconnect");

            // Fails when no client holds the scanner; otherwise only the owner may disconnect.
            if (ConnectionId == null)
            {
                return ResultModel.FailureResult("The scanner is not connected.");
            }

            //Check connection id
            ResultModel check = CheckConnection(connectionId);
            if (check.ResultCode == ResultCode.Failure)
            {
                return check;
            }

            // Finish releases the device and clears the owner and callbacks.
            Finish();

            //Check if scanner is disconnected
            return DeviceIsConnected ? ResultModel.FailureResult() : ResultModel.SuccessResult();
        }

        //Start scan
        public ResultModel Start(string connectionId)
        {
            Logger.LogInformation("Method called: Start");

            // A scan needs a prior successful Connect by the same id. Success here only means the
            // scan was started; results arrive later through the callbacks.
            if (ConnectionId == null)
            {
                return ResultModel.FailureResult("The scanner is not connected.");
            }

            //Check connection id
            ResultModel check = CheckConnection(connectionId);
            if (check.ResultCode == ResultCode.Failure)
            {
                return check;
            }

            StartScan();

            return ResultModel.SuccessResult();
        }
        #endregion

        #region Private methods
        //Start scan function
        private void StartScan()
        {
            // Sends Scanning, then starts a white-light scan of the first page. The returned
            // control is kept in ScanCtrl so Error and Finish can stop it, and completion is
            // signalled by the ScanFinished event.
            Logger.LogInformation("Method called: StartScan");

            //Send event
            OnStateChanged?.Invoke(ScannerState.Scanning);

            //The task
            var task = new Pr22.Task.DocScannerTask();

            //Scan only using normal light
            task.Add(Light.White);

            //Start scanning
            ScanCtrl = Device.Scanner.StartScanning(task, PagePosition.First);
        }
        #endregion
        #region Events
        //Scanner has been connected
        private void DeviceConnected(object sender, ConnectionEventArgs e)
        {
            // Raised by the library on connection events; reports Connected to the client again.
            Logger.LogInformation("Method called: DeviceConnected");
            //Send event of status 'waiting for scan'
            OnStateChanged?.Invoke(ScannerState.Connected);
        }
        //A scan operation has been finished
        private void ScanFinished(object sender, PageEventArgs e)
        {
            Logger.LogInformation("Method called: ScanFinished");
            //Send event to device scan finished
            OnStateChanged?.Invoke(ScannerState.ScanFinished);
            //Analyze scanned thing
            Task task = new Task(Analyze);
            // Analysis runs on a separate task so the library's event handler returns without
            // waiting for it.
            task.Start();
        }
        #endregion
        #region Analysis
        //The analysis method 
        private void Analyze()
        {
            // Start time for the elapsed milliseconds logged at the end.
            DateTime utc1 = DateTime.UtcNow;
            Logger.LogInformation("Method called: Analyze");
            OnStateChanged?.Invoke(ScannerState.Analyzing);

            List<ScanData> values = new List<ScanData>();


            //The engine task 
            var task = new Pr22.Task.EngineTask();

            //Set fields to analyze
            task.Add(FieldSource.Mrz, FieldId.All);
            // Every field id is requested from the machine-readable zone, the visual zone and
            // barcodes.
            task.Add(FieldSource.Viz, FieldId.All);
            task.Add(FieldSource.Barcode, FieldId.All);

            Page page;
            // Failure to fetch the scanned page or to analyse it goes through Error and returns
            // early, so OnAnalyzeResult is not called and Finish is not reached.
            try
            {
                //Retrieve page from scanner component 
                page = Device.Scanner.GetPage(0);
            }
            catch (Pr22.Exceptions.General ex)
            {
                //Set device
                Error(ex);
                return;
            }

            Document dest;
            try
            {
                //Analyze the document
                dest = Device.Engine.Analyze(page, task);
            }
            catch (Pr22.Exceptions.General ex)
            {
                //Set device
                Error(ex);
                return;
            }

            //Successfully analyzed -> retrieve fields
            List<FieldReference> list = dest.GetFields();
            // Index is the position in the full field list, counted before fields without a value
            // are dropped, so results can have gaps: if field 1 yields no value, the list holds
            // Index 0 and 2.
            for (var i = 0; i < list.Count; ++i)
            {
                // A library failure for one field that the inner handlers do not catch calls
                // Error, and the loop then moves on to the next field.
                try
                {
                    Field field = dest.GetField(list[i]);

                    //Get required data
                    ScanData data = new ScanData { Index = i, FieldId = list[i].Id };

                    //Get field status
                    try
                    {
                        // A status failure is only logged; the field is still kept if it has a
                        // value.
                        data.Status = field.GetStatus();
                    }
                    catch (Pr22.Exceptions.General ex)
                    {
                        Logger.LogError(ex.Message);
                    }

                    //Get date time value
                    bool isDateTime = false;
                    // Birth, issue and expiry dates must read exactly as yyyy-MM-dd. For example
                    // 1985-03-14 becomes a DateTime, while any other form gives null and the field
                    // is dropped.
                    if (list[i].Id == FieldId.BirthDate || list[i].Id == FieldId.IssueDate || list[i].Id == FieldId.ExpiryDate)
                    {
                        isDateTime = true;
                        try
                        {
                            string value = field.GetBestStringValue();
                            data.Value = DateTime.ParseExact(value, "yyyy-MM-dd", null);
                        }
                        catch (Pr22.Exceptions.General ex)
                        {
                            Logger.LogError(ex.Message);
                            data.Value = null;
                        }
                        catch (FormatException ex)
                        {
                            Logger.LogError(ex.Message);
                            data.Value = null;
                        }
                    }

                    //Get face image
                    if (list[i].Id == FieldId.Face)
                    {
                        // The flag is also set for the face so the generic string branch below is
                        // skipped; it marks a value already handled, not only dates.
                        isDateTime = true;
                        try
                        {
                            //Convert image to jpg
                            byte[] byteImage = null;
                            using (var ms = new MemoryStream())
                            {
                                // The face image is saved as JPEG into memory and sent as a Base64
                                // string.
                                field.GetImage().ToBitmap().Save(ms, ImageFormat.Jpeg);
                                byteImage = ms.ToArray();
                            }

                            //Convert to base64
                            string base64Image = Convert.ToBase64String(byteImage);

                            //Set base64 image
                            data.Value = base64Image;

                        }
                        catch (Pr22.Exceptions.General ex)
                        {
                            Logger.LogError(ex.Message);
                            data.Value = null;
                        }
                    }

                    // Other fields use the best string value. When the library rejects that with
                    // InvalidParameter, the raw bytes are shown instead as a hex and ASCII dump of
                    // the first 16 bytes.
                    if (!isDateTime)
                    {
                        // retrieve value according to the document type
                        try
                        {
                            //Get string
                            data.Value = field.GetBestStringValue();
                        }
                        catch (Pr22.Exceptions.InvalidParameter)
                        {
                            //Get binary
                            data.Value = PrintBinary(field.GetBinaryValue(), 0, 16);
                        }
                        catch (Pr22.Exceptions.General ex)
                        {
                            Logger.LogError(ex.Message);
                            data.Value = null;
                        }
                    }

                    //Append the retrieved value
                    if (data.Value != null)
                    {
                        // Only fields that produced a value reach the client.
                        values.Add(data);
                    }

                }
                catch (Pr22.Exceptions.General ex)
                {
                    //Set device
                    Error(ex);
                }
            }

            // The list is sent even when empty. Finish then releases the device and clears the
            // owner, so every completed scan ends the session and the client must Connect again.
            OnAnalyzeResult?.Invoke(values);

            // Logs how long the analysis took in milliseconds.
            Logger.LogInformation($"!!!! ~~~~ Method end: Analyze {(DateTime.UtcNow - utc1).TotalMilliseconds}");

            //Finish scan
            Finish();
        }
        //Finish the scan method
        private void Finish()
        {
            // When no device is connected only the owner is cleared, and the callbacks are left in
            // place on that path.
            Logger.LogInformation("Method called: Finish");

            //Check if the scanner is connected
            if (!DeviceIsConnected)
            {
                //Clean connection id
                ConnectionId = null;
                return;
            }

            //The scanner is connected
            try
            {
                // The running scan is stopped and awaited before the device is disposed; a library
                // failure here goes through Error.
                ScanCtrl?.Stop();
                ScanCtrl?.Wait();
                Device?.Dispose();
            }
            catch (Pr22.Exceptions.General ex)
            {
                //Set device
                Error(ex);
            }
            // Reset after the try so the device is dropped even when disposal failed.
            ScanCtrl = null;
            Device = null;

            // Disconnected is sent before the callbacks are cleared so the client still receives
            // it.
            OnStateChanged?.Invoke(ScannerState.Disconnected);

            ConnectionId = null;
            OnStateChanged = null;
            OnAnalyzeResult = null;
            OnErrorResult = null;
            DeviceIsConnected = false;
        }
        #endregion
        #region Utilities
        //Print binary function helper
        private string PrintBinary(byte[] arr, int pos, int sz)
        {
            // Formats bytes pos to pos+sz-1 as two-digit hex values, each followed by a space. It
            // then adds one character per byte: 0x21 to 0x7E as themselves, and anything else,
            // space included, as a dot. Example: bytes 41 00 with pos 0 and sz 16 give "41 00 "
            // padded to 48 characters, then "A." padded to 16.
            Logger.LogInformation("Method called: PrintBinary");

            string hex_display = "";
            string ascii_display = "";

            int i;
            for (i = pos; i < arr.Length && i < (pos + sz); ++i)
            {
                hex_display += arr[i].ToString("X2") + " ";
                ascii_display += ((arr[i] >= 0x21 && arr[i] <= 0x7E) ? Convert.ToChar(arr[i]) : '.').ToString();
            }

            // Pads to sz entries when the array is shorter, so the width stays fixed.
            for (; i < (pos + sz); ++i)
            {
                hex_display += "   ";
                ascii_display += " ";
            }

            return hex_display + ascii_display;
        }
        #endregion
    }
}
