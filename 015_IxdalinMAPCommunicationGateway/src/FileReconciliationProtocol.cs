using System;
using System.IO;
using Ixdalin.MAP.Communication.Common;
using Ixdalin.MAP.Communication.Protocol;

namespace Ixdalin.MAP.Communication.Gateway
{
    /// <summary>
    /// Args of FileReconciliationProtocol.OnStatus: the step the download has reached.
    /// </summary>
    public class StatusEventArgs : EventArgs
    {
        private readonly string m_Status;

        public StatusEventArgs(string status)
        {
            m_Status = status;
        }

        public string Status
        {
            get { return m_Status; }
        }
    }

    /// <summary>
    /// Downloads the panel's current configuration over the real-time socket of a connection:
    /// asks for the current configuration path, reads that file and stores it in the given folder.
    /// Each step raises OnStatus; the end raises OnSuccessfulConfigurationDownload or OnError.
    /// </summary>
    public class FileReconciliationProtocol
    {
        public delegate void StatusHandler(object sender, StatusEventArgs e);
        public delegate void ErrorHandler(object sender, Exception ex);
        public delegate void SuccessHandler(object sender, EventArgs e);

        public event StatusHandler OnStatus;
        public event ErrorHandler OnError;
        public event SuccessHandler OnSuccessfulConfigurationDownload;

        private readonly Connection m_Connection;
        private string m_ConfigFolder;
        private string m_ConfigPath;

        public FileReconciliationProtocol(Connection connection)
        {
            m_Connection = connection;
        }

        public void DownloadAllConfigurationFiles(string configFolder)
        {
            m_ConfigFolder = configFolder;
            Directory.CreateDirectory(configFolder);
            m_Connection.RealTimeSocket.ConfigPathReceived += RealTimeSocket_ConfigPathReceived;
            m_Connection.RealTimeSocket.RequestCurrentConfigPath();
            RaiseStatus("Requesting configuration path");
        }

        private void RealTimeSocket_ConfigPathReceived(object sender, ConfigPathReceivedEventArgs e)
        {
            m_Connection.RealTimeSocket.ConfigPathReceived -= RealTimeSocket_ConfigPathReceived;
            m_ConfigPath = e.ConfigPath;
            m_Connection.RealTimeSocket.FileReadResponseReceived += RealTimeSocket_FileReadResponseReceived;
            m_Connection.RealTimeSocket.FileReadRequest(m_ConfigPath);
            RaiseStatus("Reading " + m_ConfigPath);
        }

        private void RealTimeSocket_FileReadResponseReceived(object sender, FileReadResponseReceivedEventArgs e)
        {
            m_Connection.RealTimeSocket.FileReadResponseReceived -= RealTimeSocket_FileReadResponseReceived;
            try
            {
                if (e.FileReadStatusType != FileReadStatusTypes.Success)
                    throw new IOException(String.Format("Reading {0} from the panel failed: {1}", m_ConfigPath, e.FileReadStatusType));

                string name = Path.GetFileName(m_ConfigPath.Replace('\\', '/'));
                File.WriteAllBytes(Path.Combine(m_ConfigFolder, name), e.FileData);
            }
            catch (Exception ex)
            {
                if (OnError != null)
                    OnError(this, ex);
                return;
            }
            if (OnSuccessfulConfigurationDownload != null)
                OnSuccessfulConfigurationDownload(this, EventArgs.Empty);
        }

        private void RaiseStatus(string status)
        {
            if (OnStatus != null)
                OnStatus(this, new StatusEventArgs(status));
        }
    }
}
