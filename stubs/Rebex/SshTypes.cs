// Stand-in for Rebex SSH's parameter, fingerprint and exception types (Rebex is not used): the members the MAP protocol
// client calls, mapped onto SSH.NET.
using System;
using System.Linq;
using Rebex.Security.Certificates;
using Renci.SshNet;
using Renci.SshNet.Common;

namespace Rebex.Net
{
    /// <summary>
    /// Host key algorithms a session accepts.
    /// </summary>
    [Flags]
    public enum SshHostKeyAlgorithm
    {
        None = 0,
        RSA = 1
    }

    public class SshParameters
    {
        /// <summary>
        /// None (the default) accepts every algorithm SSH.NET knows.
        /// </summary>
        public SshHostKeyAlgorithm HostKeyAlgorithms { get; set; }

        internal void Apply(ConnectionInfo info)
        {
            if ((HostKeyAlgorithms & SshHostKeyAlgorithm.RSA) != 0)
            {
                foreach (string name in info.HostKeyAlgorithms.Keys.ToList())
                    if (!name.Contains("rsa"))
                        info.HostKeyAlgorithms.Remove(name);
            }
        }
    }

    /// <summary>
    /// A server's host key fingerprint; as text, the MD5 hash as colon-separated hex bytes
    /// ("aa:bb:..."), the form SSH tools show and users compare.
    /// </summary>
    public class SshFingerprint
    {
        private readonly byte[] m_Md5;
        private readonly byte[] m_HostKey;

        internal SshFingerprint(byte[] md5, byte[] hostKey)
        {
            m_Md5 = md5;
            m_HostKey = hostKey;
        }

        public override string ToString()
        {
            return ToString(SignatureHashAlgorithm.MD5);
        }

        public string ToString(SignatureHashAlgorithm algorithm)
        {
            switch (algorithm)
            {
                case SignatureHashAlgorithm.MD5:
                    return String.Join(":", m_Md5.Select(b => b.ToString("x2")));
                default:
                    throw new ArgumentOutOfRangeException("algorithm");
            }
        }

        public override bool Equals(object obj)
        {
            SshFingerprint other = obj as SshFingerprint;
            return other != null && other.m_HostKey.SequenceEqual(m_HostKey);
        }

        public override int GetHashCode()
        {
            return m_HostKey.Length == 0 ? 0 : m_HostKey[m_HostKey.Length - 1];
        }
    }

    public enum SshExceptionStatus
    {
        UnclassifiableError,
        ConnectionClosed,
        ProtocolError
    }

    public class SshException : Exception
    {
        private readonly SshExceptionStatus m_Status;

        public SshException(string message, SshExceptionStatus status)
            : this(message, status, null)
        {
        }

        public SshException(string message, SshExceptionStatus status, Exception innerException)
            : base(message, innerException)
        {
            m_Status = status;
        }

        public SshExceptionStatus Status
        {
            get { return m_Status; }
        }

        internal static SshException From(Exception ex)
        {
            return new SshException(ex.Message,
                ex is SshConnectionException ? SshExceptionStatus.ConnectionClosed : SshExceptionStatus.UnclassifiableError, ex);
        }
    }
}

namespace Rebex.Security.Certificates
{
    public enum SignatureHashAlgorithm
    {
        MD5
    }
}
