using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Scanner.Common;
using Ixdalin.Ace.VisitorManagement.Scanner.Enums;
using Ixdalin.Ace.VisitorManagement.Scanner.Interfaces;
using Microsoft.Extensions.Logging;
using Pr22.Processing;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace Ixdalin.Ace.VisitorManagement.Scanner.Services
{
    /// <summary>
    /// Simulated passport scanner (DevicesMock:Scanner), no hardware involved: one client holds it at a time, and each
    /// scan reads the ICAO 9303 specimen passport with a random document number, in the value forms ScannerServiceArh
    /// sends (dates as DateTime, the face as a base64 JPEG). As with the reader, the result ends the session.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ScannerServiceMock : IScannerService<ScannerServiceMock>
    {
        private const string FaceJpeg =
            "/9j/4AAQSkZJRgABAQAAAQABAAD/2wBDABALDA4MChAODQ4SERATGCgaGBYWGDEjJR0oOjM9PDkzODdASFxOQERXRTc4UG1RV19iZ2hnPk1xeXBkeFxlZ2P/" +
            "2wBDARESEhgVGC8aGi9jQjhCY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2P/wAARCAAgABgDASIAAhEBAxEB/8QA" +
            "GQAAAgMBAAAAAAAAAAAAAAAAAAUCBAYD/8QAKRAAAQMCBAQHAQAAAAAAAAAAAQACEQMEBRIxYQYUIVETFSJBVHGj0f/EABUBAQEAAAAAAAAAAAAAAAAAAAID" +
            "/8QAGREBAAMBAQAAAAAAAAAAAAAAAQACETEh/9oADAMBAAIRAxEAPwDbEgAkmANSVTOI0g6A15HeF0viRaPiesCR9pQheyOEpWo9j5j2vaHNMtOhQqmGEm3c" +
            "DMB3RCY6bAmOSzWpirScw+4So2VwHRkncEQocR39zY8ty1XJnzZvSDMR3G6Sef4n8n82/wAQsC+xVU5NjbUfAohmp1J3QkXD2J3l7fPp3NbOwUy4DKB1kdhu" +
            "hM55C9n/2Q==";

        private static readonly TimeSpan ScanTime = TimeSpan.FromMilliseconds(200);

        private readonly ILogger<ScannerServiceMock> Logger;
        private readonly object Mutex = new object();
        private string ConnectionId;
        private Action<ScannerState> OnStateChanged;
        private Action<List<ScanData>> OnAnalyzeResult;

        public ScannerServiceMock(ILogger<ScannerServiceMock> logger)
        {
            Logger = logger;
        }

        public ResultModel Availability()
        {
            return ResultModel.SuccessResult();
        }

        /// <summary>
        /// A new client takes the scanner over from the one that held it.
        /// </summary>
        public ResultModel Connect(string connectionId, Action<ScannerState> onStateChanged, Action<List<ScanData>> onAnalyzeResult, Action<string> onErrorResult)
        {
            Logger.LogInformation("[ScannerMock] Connect {ConnectionId}", connectionId);

            lock (Mutex)
            {
                ConnectionId = connectionId;
                OnStateChanged = onStateChanged;
                OnAnalyzeResult = onAnalyzeResult;
            }

            onStateChanged?.Invoke(ScannerState.Connected);
            return ResultModel.SuccessResult();
        }

        public ResultModel Start(string connectionId)
        {
            Logger.LogInformation("[ScannerMock] Start {ConnectionId}", connectionId);

            Action<ScannerState> onStateChanged;
            Action<List<ScanData>> onAnalyzeResult;
            lock (Mutex)
            {
                if (ConnectionId == null || ConnectionId != connectionId)
                {
                    return ResultModel.FailureResult("The scanner is not connected.");
                }

                onStateChanged = OnStateChanged;
                onAnalyzeResult = OnAnalyzeResult;
            }

            onStateChanged?.Invoke(ScannerState.Scanning);
            Task.Run(async () =>
            {
                await Task.Delay(ScanTime);
                onStateChanged?.Invoke(ScannerState.ScanFinished);
                onStateChanged?.Invoke(ScannerState.Analyzing);
                onAnalyzeResult?.Invoke(ReadSpecimen());
                Disconnect(connectionId);
            });

            return ResultModel.SuccessResult();
        }

        public ResultModel Disconnect(string connectionId)
        {
            Logger.LogInformation("[ScannerMock] Disconnect {ConnectionId}", connectionId);

            Action<ScannerState> onStateChanged;
            lock (Mutex)
            {
                if (ConnectionId == null || ConnectionId != connectionId)
                {
                    return ResultModel.FailureResult("The scanner is not connected.");
                }

                onStateChanged = OnStateChanged;
                ConnectionId = null;
                OnStateChanged = null;
                OnAnalyzeResult = null;
            }

            onStateChanged?.Invoke(ScannerState.Disconnected);
            return ResultModel.SuccessResult();
        }

        private static List<ScanData> ReadSpecimen()
        {
            var documentNumber = $"L{Random.Shared.Next(10_000_000, 100_000_000)}";
            var values = new List<(FieldId, object)>
            {
                (FieldId.Composite1, "P<UTOERIKSSON<<ANNA<MARIA<<<<<<<<<<<<<<<<<<<"),
                (FieldId.Composite2, $"{documentNumber}<UTO7408122F1204159ZE184226B<<<<<10"),
                (FieldId.Surname, "ERIKSSON"),
                (FieldId.Givenname, "ANNA MARIA"),
                (FieldId.DocumentNumber, documentNumber),
                (FieldId.Nationality, "UTO"),
                (FieldId.Sex, "F"),
                (FieldId.BirthDate, new DateTime(1974, 8, 12)),
                (FieldId.ExpiryDate, new DateTime(2012, 4, 15)),
                (FieldId.Face, FaceJpeg),
            };

            var scanDatas = new List<ScanData>();
            foreach (var (fieldId, value) in values)
            {
                scanDatas.Add(new ScanData { Index = scanDatas.Count, FieldId = fieldId, Value = value, Status = Status.Ok });
            }

            return scanDatas;
        }
    }
}
