/*
 * Backs a device-scan dialog. Detection starts on a thread-pool task, and each detected device is
 * filtered and given a display name if it lacks one. It is then appended on the UI thread to an
 * observable list with a running count label. OK raises RaiseSelectedDeviceData with the chosen
 * item's device data and closes the window, while Cancel only closes it. Nothing is listed until
 * ShowScanView starts detection, and StopDetector, reached from window closing or Dispose,
 * detaches the handler and stops the detector.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Ixdalin.Frontend.Framework.Wpf;
using Ixdalin.OnvifCameraEventDriverTool.Common;
using Ixdalin.VideoSdkApi;

namespace Ixdalin.OnvifCameraEventDriverTool.ViewModels
{
    public class ScanVsgsViewModel : NotifyDataErrorInfoBase, IDisposable
    {
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(ScanVsgsViewModel));
        private const string BSG = "GCA.VIP.DeviceProxy";
        private const string DEVICE_COUNT_FORMAT = "Devices ({0})";

        private readonly IDeviceDetector detector;
        private string scannedVsgCount;
        public ObservableCollection<ScanDeviceDataListItem> ScannedDevices { get; set; }
        private ScanDeviceDataListItem selectedDeviceDataItem;
        private readonly Func<IDeviceData, string> displayNameSelector;

        /// <summary>
        /// Raises the selected device data.
        /// </summary>
        public EventHandler<IDeviceData> RaiseSelectedDeviceData;

        public DelegateCommand<ICloseable> OkCommand { get; }
        public DelegateCommand<ICloseable> CancelCommand { get; }

        public ScanVsgsViewModel(IDeviceDetector detector, Func<IDeviceData, string> displayNameSelector)
        {
            this.detector = detector;
            this.displayNameSelector = displayNameSelector;
            // The label starts as "Devices (0)" so it reads correctly before any device is
            // detected.
            this.scannedVsgCount = string.Format(DEVICE_COUNT_FORMAT, 0);
            ScannedDevices = new ObservableCollection<ScanDeviceDataListItem>();
            OkCommand = new DelegateCommand<ICloseable>(OnOk, CanOk);
            CancelCommand = new DelegateCommand<ICloseable>(OnCancel);
        }

        public string ScannedVsgCount
        {
            get => scannedVsgCount;
            set => SetProperty(ref scannedVsgCount, value);
        }

        public ScanDeviceDataListItem SelectedDeviceData
        {
            get => selectedDeviceDataItem;
            set
            {
                SetProperty(ref selectedDeviceDataItem, value);
                // OK's enabled state depends on the selection, so the command is re-queried after
                // every change; otherwise the button would keep its previous state.
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        private void OnCancel(ICloseable window)
        {
            window.Close();
        }

        private bool CanOk(ICloseable window)
        {
            return SelectedDeviceData != null;
        }

        private void OnOk(ICloseable window)
        {
            // Reached only through OkCommand when CanOk allows it, so SelectedDeviceData is
            // non-null here.
            RaiseSelectedDeviceData(this, SelectedDeviceData.DeviceData);
            window.Close();
        }

        /// <summary>
        /// Detector start-up runs on a thread-pool task so the caller is not blocked; the method
        /// returns to its caller at the await.
        /// </summary>
        internal async void ShowScanView()
        {
            try
            {
                await System.Threading.Tasks.Task.Run(() =>
                {
                    StartDeviceDetection();
                });
            }
            catch (System.OperationCanceledException)
            {
                Console.WriteLine("\nOperationCanceledException thrown\n");
            }
        }

        private void StartDeviceDetection()
        {
            detector.Detected += OnDeviceDetected;
            detector.Start();
        }

        private void OnDeviceDetected(object sender, DeviceDataEventArgs e)
        {
            if (Logger.IsDebugEnabled)
            {
                Logger.DebugFormat("Detected device: IP={0}, Type={1}, ProgId={2}, Name={3}, Url={4}",
                    e.DeviceData.IpAddress, e.DeviceData.DeviceType, e.DeviceData.ProgId, e.DeviceData.DisplayName, e.DeviceData.Url);
            }

            // A device is kept if its type contains "dteBSG" or its processing type is Transmitter
            // or Transcoder. For example, a non-BSG device of any other processing type is
            // dropped.
            if (!e.DeviceData.DeviceType.Contains("dteBSG") &&
                (e.DeviceData.ProcessingType != StreamProcessingType.Transmitter && e.DeviceData.ProcessingType != StreamProcessingType.Transcoder))
            {
                Logger.DebugFormat("Sorted out {0} by device filter", e.DeviceData.IpAddress);
                return;
            }

            IDeviceData deviceData = e.DeviceData;
            // Null, empty or whitespace-only names are replaced by wrapping the data in a new
            // DeviceData that carries the name from displayNameSelector.
            if (string.IsNullOrWhiteSpace(deviceData.DisplayName))
            {
                deviceData = new DeviceData(deviceData, displayNameSelector(deviceData));
            }
            // The collection and count are changed through the UI dispatcher at Background
            // priority, because this handler is invoked by the detector rather than by the UI.
            HelperMethods.RunOnUIThreadAsync(() =>
            {
                CancelCommand.RaiseCanExecuteChanged();
                ScannedDevices.Add(new ScanDeviceDataListItem(deviceData));
                // The count is recomputed from the collection after the add, so a third device
                // yields "Devices (3)".
                ScannedVsgCount = string.Format(DEVICE_COUNT_FORMAT, ScannedDevices.Count);
            }, System.Windows.Threading.DispatcherPriority.Background);
        }

        #region IDisposable

        private bool disposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                try
                {
                    if (disposing)
                    {
                        StopDetector();
                    }
                }
                finally
                {
                    // Set in finally so that an exception from StopDetector still marks the object
                    // disposed, and a later Dispose call does nothing.
                    disposed = true;
                }
            }
        }

        #endregion

        public void OnWindowClosing(object sender, CancelEventArgs e)
        {
            // Closing the window stops detection, so devices are not added to a dialog that is
            // going away.
            StopDetector();
        }

        private void StopDetector()
        {
            Logger.Debug("Stopping detection");
            // The handler is detached before Stop so that no further devices are queued into the
            // list once stopping begins.
            detector.Detected -= OnDeviceDetected;
            detector.Stop();
        }
    }
}
