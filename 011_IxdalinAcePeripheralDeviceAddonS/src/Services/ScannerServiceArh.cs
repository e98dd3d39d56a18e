/*
 * Drives a document reader through the Pr22 library for one client at a time, identified by a
 * connection id. Connect records that id and its callbacks, opens the first listed device and
 * hooks the connection and scan-finished events. Start then launches an asynchronous white-light
 * scan. When the scan finishes, Analyze runs on a thread-pool task, reads MRZ, VIZ and barcode
 * fields from the first page, reports them as ScanData, and calls Finish to release the device and
 * clear the session. Library failures go through Error, which sends an error key and resets the
 * shared fields.
 */
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Enums;
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Models;
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Common;
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Enums;
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Interfaces;
using Microsoft.Extensions.Logging;
using Pr22;
using Pr22.Events;
using Pr22.Exceptions;
using Pr22.Imaging;
using Pr22.Processing;
using Pr22.Task;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Task = System.Threading.Tasks.Task;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Services;

public class ScannerServiceArh : IScannerService<ScannerServiceArh>
{
    /// <summary>
    /// The open reader. It is null until Connect creates it, and null again after Finish or Error
    /// tears it down.
    /// </summary>
    private DocumentReaderDevice Device;

    /// <summary>
    /// Handle of the running scan. It is stopped and waited on before the device is closed or
    /// disposed.
    /// </summary>
    private TaskControl ScanCtrl;

    /// <summary>
    /// Set only after UseDevice succeeds in Connect. Finish uses it to decide whether there is a
    /// device to release.
    /// </summary>
    private bool DeviceIsConnected;

    /// <summary>
    /// Id of the client that owns the scanner; null means it is free. CheckConnection compares
    /// callers against it.
    /// </summary>
    private string ConnectionId;

    /// <summary>
    /// The owning client's callbacks. Finish clears them, so events after the session ends reach no
    /// one.
    /// </summary>
    private Action<ScannerState> OnStateChanged;

    private Action<List<ScanData>> OnAnalyzeResult;
    private Action<string> OnErrorResult;
    private readonly ILogger<ScannerServiceArh> Logger;

    public ScannerServiceArh(ILogger<ScannerServiceArh> logger)
    {
        Logger = logger;
        Logger.LogInformation("Method called: ScannerServiceArh");
    }

    /// <summary>
    /// Common failure path. It logs the exception, reports the Error state and the mapped key, then
    /// stops the scan and releases the device. Any further exception is swallowed, because the
    /// device may already be unusable. Error does not clear the callbacks, but it does reset the
    /// connection fields.
    /// </summary>
    private void Error(Exception ex)
    {
        Logger.LogError(ex, ex.Message);
        OnStateChanged?.Invoke(ScannerState.Error);
        OnErrorResult?.Invoke(GetError(ex));

        try
        {
            // Stop and then Wait, so the scan task has ended before the device is closed and
            // disposed.
            ScanCtrl?.Stop();
            ScanCtrl?.Wait();
            ScanCtrl = null;
            try
            {
                Device?.Close();
            }
            catch
            { }

            Device?.Engine?.Dispose();
            Device?.Dispose();
        }
        catch
        { }
        Device = null;
        ScanCtrl = null;
        DeviceIsConnected = false;
        ConnectionId = null;
    }

    /// <summary>
    /// Matches on the runtime type's name. A FileRead exception, for example, yields
    /// "ScannerError_FileRead". Any name not listed, including that of a subclass, gives
    /// "ScannerError_Error".
    /// </summary>
    private string GetError(Exception ex)
    {
        return ex.GetType().Name switch
        {
            nameof(AssertionOccurred) => "ScannerError_AssertionOccurred",
            nameof(AuthenticityFailed) => "ScannerError_AuthenticityFailed",
            nameof(CertificateExpired) => "ScannerError_CertificateExpired",
            nameof(CertificateRevoked) => "ScannerError_CertificateRevoked",
            nameof(CommunicationError) => "ScannerError_CommunicationError",
            nameof(DataOutOfRange) => "ScannerError_DataOutOfRange",
            nameof(DeviceIsDisconnected) => "ScannerError_DeviceIsDisconnected",
            nameof(EntryNotFound) => "ScannerError_EntryNotFound",
            nameof(FileCreation) => "ScannerError_FileCreation",
            nameof(FileException) => "ScannerError_FileException",
            nameof(FileExists) => "ScannerError_FileExists",
            nameof(FileOpen) => "ScannerError_FileOpen",
            nameof(FileRead) => "ScannerError_FileRead",
            nameof(FileWrite) => "ScannerError_FileWrite",
            nameof(FunctionTimedOut) => "ScannerError_FunctionTimedOut",
            nameof(HardwareKey) => "ScannerError_HardwareKey",
            nameof(ImageProcessingFailed) => "ScannerError_ImageProcessingFailed",
            nameof(ImageScanFailed) => "ScannerError_ImageScanFailed",
            nameof(InsufficientHardware) => "ScannerError_InsufficientHardware",
            nameof(InvalidFileContent) => "ScannerError_InvalidFileContent",
            nameof(InvalidFunction) => "ScannerError_InvalidFunction",
            nameof(InvalidImage) => "ScannerError_InvalidImage",
            nameof(InvalidParameter) => "ScannerError_InvalidParameter",
            nameof(InvalidVersion) => "ScannerError_InvalidVersion",
            nameof(MemoryAllocation) => "ScannerError_MemoryAllocation",
            nameof(NoDataAvailable) => "ScannerError_NoDataAvailable",
            nameof(NoSuchDevice) => "ScannerError_NoSuchDevice",
            nameof(PermissionDenied) => "ScannerError_PermissionDenied",
            nameof(ProgramFault) => "ScannerError_ProgramFault",
            nameof(ResourceBusy) => "ScannerError_ResourceBusy",
            nameof(ValidationCheckingFailed) => "ScannerError_ValidationCheckingFailed",
            _ => "ScannerError_Error",
        };
    }

    /// <summary>
    /// Succeeds when the scanner is free or already held by the same id. It fails only when a
    /// different id holds it.
    /// </summary>
    private ResultModel CheckConnection(string connectionId)
    {
        if (ConnectionId != null && ConnectionId != connectionId)
        {
            var error = $"The scanner is used by another client with connection id: {ConnectionId}.";
            return ResultModel.FailureResult(error);
        }

        return ResultModel.SuccessResult();
    }

    public ResultModel Connect(string connectionId, Action<ScannerState> onStateChanged, Action<List<ScanData>> onAnalyzeResult,
        Action<string> onErrorResult)
    {
        Logger.LogInformation("Method called: Connect");

        // When another client holds the scanner, Connect first ends that session using the stored
        // id. The caller sees the "used by another client" failure only if that disconnect fails.
        var checkConnection = CheckConnection(connectionId);
        if (checkConnection.ResultCode == ResultCode.Failure)
        {
            var disconnect = Disconnect(ConnectionId);
            if (disconnect.ResultCode == ResultCode.Failure)
            {
                return checkConnection;
            }
        }

        // A device left from an earlier session is reused. If creation throws, Error runs and
        // Device stays null.
        if (Device == null)
        {
            try
            {
                Device = new DocumentReaderDevice();
            }
            catch (Exception ex)
            {
                Error(ex);
            }
        }

        // Clearing the callbacks here keeps an earlier client's handlers from receiving later
        // events.
        if (Device == null)
        {
            OnStateChanged = null;
            OnAnalyzeResult = null;
            OnErrorResult = null;
            return ResultModel.FailureResult();
        }

        // The id and callbacks are stored before UseDevice, so a failure there is reported through
        // Error to this new client.
        ConnectionId = connectionId;
        OnStateChanged = onStateChanged;
        OnAnalyzeResult = onAnalyzeResult;
        OnErrorResult = onErrorResult;
        try
        {
            // The handlers are detached first, so a device kept from an earlier connect sees them
            // once.
            Device.Connection -= DeviceConnected;
            Device.ScanFinished -= ScanFinished;
            Device.Connection += DeviceConnected;
            Device.ScanFinished += ScanFinished;
            // Opens the first name in the device list. An empty list makes the index throw, which
            // is handled by the catch below.
            Device.UseDevice(GetDevices().Model[0]);
            DeviceIsConnected = true;
            OnStateChanged?.Invoke(ScannerState.Connected);
            return ResultModel.SuccessResult();
        }
        catch (Exception ex)
        {
            Error(ex);
            return ResultModel.FailureResult(ex.Message);
        }
    }

    /// <summary>
    /// Succeeds only when the device list can be read and has at least one entry. A listing
    /// exception goes through Error, which resets any open session, so probing from the factory can
    /// end an active connection.
    /// </summary>
    public ResultModel Availability()
    {
        var devices = GetDevices();
        if (devices.ResultCode == ResultCode.Success && devices.Model.Count > 0)
        {
            return ResultModel.SuccessResult();
        }

        return ResultModel.FailureResult();
    }

    private ResultModel<List<string>> GetDevices()
    {
        Logger.LogInformation("Method called: GetDevices");

        List<string> data;
        try
        {
            data = DocumentReaderDevice.GetDeviceList();
        }
        catch (Exception ex)
        {
            Error(ex);
            return ResultModel<List<string>>.FailureModelResult(ex.Message);
        }

        return ResultModel<List<string>>.SuccessModelResult(data);
    }

    /// <summary>
    /// Only the owning id passes the checks. Finish then stops the scan, releases the device and
    /// frees ownership.
    /// </summary>
    public ResultModel Disconnect(string connectionId)
    {
        Logger.LogInformation("Method called: Disconnect");

        if (ConnectionId == null)
        {
            return ResultModel.FailureResult("The scanner is not connected.");
        }

        var checkConnection = CheckConnection(connectionId);
        if (checkConnection.ResultCode == ResultCode.Failure)
        {
            return checkConnection;
        }

        Finish();
        if (!DeviceIsConnected)
        {
            return ResultModel.SuccessResult();
        }

        return ResultModel.FailureResult();
    }

    /// <summary>
    /// Checks ownership only. Success means the scan was started; results arrive later through the
    /// callbacks.
    /// </summary>
    public ResultModel Start(string connectionId)
    {
        Logger.LogInformation("Method called: Start");

        if (ConnectionId == null)
        {
            return ResultModel.FailureResult("The scanner is not connected.");
        }

        var checkConnection = CheckConnection(connectionId);
        if (checkConnection.ResultCode == ResultCode.Failure)
        {
            return checkConnection;
        }

        StartScan();
        return ResultModel.SuccessResult();
    }

    private void StartScan()
    {
        Logger.LogInformation("Method called: StartScan");

        OnStateChanged?.Invoke(ScannerState.Scanning);

        DocScannerTask scanTask = new DocScannerTask();    // Define scan task
        scanTask.Add(Light.White);                  // Add white light source to the list of 
                                                    // used light sources

        ScanCtrl = Device.Scanner.StartScanning(scanTask, PagePosition.First);                // Start scanning asynchronously
    }

    /// <summary>
    /// Handler for the library's connection event. It only forwards a Connected state to the
    /// client.
    /// </summary>
    private void DeviceConnected(object sender, ConnectionEventArgs e)
    {
        Logger.LogInformation("Method called: DeviceConnected");
        OnStateChanged?.Invoke(ScannerState.Connected);
    }

    /// <summary>
    /// Task.Run hands the analysis to the thread pool, so this handler returns without waiting for
    /// field reading.
    /// </summary>
    private void ScanFinished(object sender, PageEventArgs e)
    {
        Logger.LogInformation("Method called: ScanFinished");
        OnStateChanged?.Invoke(ScannerState.ScanFinished);

        Task.Run(Analyze);
    }

    /// <summary>
    /// If reading page 0 or analyzing it fails, Analyze calls Error and returns without reporting
    /// results or calling Finish. Otherwise each field is converted, the list is reported once, and
    /// the session ends.
    /// </summary>
    void Analyze()
    {
        var analyzeStart = DateTime.UtcNow;
        Logger.LogInformation("Method called: Analyze");
        OnStateChanged?.Invoke(ScannerState.Analyzing);

        var fieldsInfo = new List<ScanData>();

        EngineTask engineTask = new EngineTask();    // Define analysis
        // FieldId.All is requested from each of the three sources, so every field the engine finds
        // is returned.
        engineTask.Add(FieldSource.Mrz, FieldId.All);
        engineTask.Add(FieldSource.Viz, FieldId.All);
        engineTask.Add(FieldSource.Barcode, FieldId.All);
        Page scannedPage;
        try
        {
            scannedPage = Device.Scanner.GetPage(0);
        }
        catch (Pr22.Exceptions.General ex)
        {
            Error(ex);
            return;
        }

        Document doc;
        try
        {
            doc = Device.Engine.Analyze(scannedPage, engineTask);
        }
        catch (Pr22.Exceptions.General ex)
        {
            Error(ex);
            return;
        }

        var fields = doc.GetFields();

        for (int i = 0; i < fields.Count; i++)
        {
            try
            {
                var field = doc.GetField(fields[i]);
                // Index is the position in the engine's field list. Dropped fields leave gaps, for
                // example 0, 2, 3 when field 1 has no value.
                var att = new ScanData
                {
                    Index = i,
                    FieldId = fields[i].Id,
                };
                try
                {
                    // A status read failure is only logged; the field is still reported if it has
                    // a value.
                    att.Status = field.GetStatus();
                }
                catch (Pr22.Exceptions.General ex)
                {
                    Logger.LogError(ex.Message);
                }

                // Marks fields already handled by the date or face branches, so the generic string
                // read below is skipped for them.
                var dateField = false;

                // The three date fields get a DateTime value. On a library or parse failure the
                // value is null, so the field is dropped.
                if (new FieldId[]{
                    Pr22.Processing.FieldId.BirthDate,
                    Pr22.Processing.FieldId.ExpiryDate,
                    Pr22.Processing.FieldId.IssueDate,
                }.Contains(fields[i].Id))
                {
                    dateField = true;
                    try
                    {
                        var dateStr = field.GetBestStringValue();
                        // The engine returns dates as e.g. "2031-04-17"; any other layout throws a
                        // FormatException and the field is left out.
                        att.Value = DateTime.ParseExact(dateStr, "yyyy-MM-dd", null);
                    }
                    catch (Pr22.Exceptions.General ex)
                    {
                        Logger.LogError(ex.Message);
                        att.Value = null;
                    }
                    catch (FormatException ex)
                    {
                        Logger.LogError(ex.Message);
                        att.Value = null;
                    }
                }

                // The face image is encoded as JPEG in memory and reported as a base64 string.
                if (fields[i].Id == Pr22.Processing.FieldId.Face)
                {
                    dateField = true;
                    try
                    {
                        byte[] imageBytes = null;
                        using (MemoryStream ms = new MemoryStream())
                        {
                            field.GetImage().ToBitmap().Save(ms, ImageFormat.Jpeg);
                            imageBytes = ms.ToArray();
                        }

                        string base64String = Convert.ToBase64String(imageBytes);
                        att.Value = base64String;
                    }
                    catch (Pr22.Exceptions.General ex)
                    {
                        Logger.LogError(ex.Message);
                        att.Value = null;
                    }
                }

                // Other fields use the best string value. If the library raises InvalidParameter,
                // the first 16 bytes of the binary value are rendered instead.
                if (!dateField)
                {
                    try
                    {
                        att.Value = field.GetBestStringValue();
                    }
                    catch (Pr22.Exceptions.InvalidParameter)
                    {
                        att.Value = PrintBinary(field.GetBinaryValue(), 0, 16);
                    }
                    catch (Pr22.Exceptions.General ex)
                    {
                        Logger.LogError(ex.Message);
                        att.Value = null;
                    }
                }

                // Only fields with a value are reported.
                if (att.Value != null)
                {
                    fieldsInfo.Add(att);
                }
            }
            catch (Pr22.Exceptions.General ex)
            {
                // Error resets the session, but the loop goes on with the remaining fields of the
                // document already analyzed.
                Error(ex);
            }
        }

        // Reported even when the list is empty.
        OnAnalyzeResult?.Invoke(fieldsInfo);

        Logger.LogInformation($"!!!! ~~~~ Method end: Analyze {((DateTime.UtcNow - analyzeStart).TotalMilliseconds)}");

        // The session ends after each completed analysis, so the client must Connect again before
        // the next scan.
        Finish();
    }

    /// <summary>
    /// When no device is connected, Finish only frees ownership and leaves the callbacks set.
    /// Otherwise it stops the scan and disposes the device; a library failure here goes through
    /// Error. It then clears all session fields.
    /// </summary>
    void Finish()
    {
        Logger.LogInformation("Method called: Finish");
        if (!DeviceIsConnected)
        {
            ConnectionId = null;
            return;
        }

        try
        {
            ScanCtrl?.Stop();
            ScanCtrl?.Wait();
            Device?.Dispose();
        }
        catch (Pr22.Exceptions.General ex)
        {
            Error(ex);
        }

        ScanCtrl = null;
        Device = null;
        // Disconnected is sent before the callbacks are cleared, so the client still receives it.
        OnStateChanged?.Invoke(ScannerState.Disconnected);
        OnStateChanged = null;
        OnAnalyzeResult = null;
        OnErrorResult = null;
        DeviceIsConnected = false;
        ConnectionId = null;
    }

    /// <summary>
    /// Builds one hex-dump line of sz bytes starting at pos. Each byte becomes two hex digits and a
    /// space. Printable bytes 0x21–0x7E appear as their character, and others as '.'. For bytes 41
    /// 00 with sz 16, the result is "41 00 ", then 14 three-space gaps, then "A." and 14 spaces.
    /// </summary>
    private string PrintBinary(byte[] arr, int pos, int sz)
    {
        Logger.LogInformation("Method called: PrintBinary");

        string hex = "";
        string ascii = "";
        int i;
        for (i = pos; i < arr.Length && i < pos + sz; i++)
        {
            hex += arr[i].ToString("X2") + " ";
            ascii += (char)(arr[i] >= 0x21 && arr[i] <= 0x7E ? arr[i] : 0x2E);
        }
        // Padding keeps the ASCII column at the same position when fewer than sz bytes remain.
        for (; i < pos + sz; i++)
        {
            hex += "   ";
            ascii += " ";
        }
        return hex + ascii;
    }
}
