using JetBrains.Annotations;

using System;

namespace Ixdalin.Net {
    /// <summary>
    /// Host address and optional port number.
    /// </summary>
    public class FullNetworkAddress {
        /// <summary>
        /// Host and Port are set only in the constructor.
        /// </summary>
        public string Host {
            get;
            private set;
        }

        public int Port {
            get;
            private set;
        }

        /// <summary>
        ///  Initializes a new instance of the FullNetworkAddress class.
        /// </summary>
        /// <param name="host">The host address.</param>
        /// <param name="port">The port number.</param>
        public FullNetworkAddress([NotNull] string host, int port) {
            Host = host;
            Port = port;
        }

        /// <summary>
        /// Convert string containing host address and port number to a FullNetworkAddress object.
        /// </summary>
        /// <param name="s">The string to convert.</param>
        /// <param name="defaultPort">Use this as port number if not given as part of string.</param>
        /// <returns>The converted object.</returns>
        [UsedImplicitly]
        public static FullNetworkAddress Parse(string s, int defaultPort) {
            // The FormatException carries the same message that TryParseInternal returns.
            FullNetworkAddress address;
            string error = TryParseInternal(s, defaultPort, out address);
            if (error != null) {
                throw new FormatException(error);
            }
            return address;
        }

        /// <summary>
        /// Convert string containing host address and port number to a FullNetworkAddress object.
        /// </summary>
        /// <param name="s">The string to convert.</param>
        /// <param name="defaultPort">Use this as port number if not given as part of string.</param>
        /// <param name="address">The address.</param>
        /// <returns>True on success.</returns>
        [UsedImplicitly]
        public static bool TryParse(string s, int defaultPort, out FullNetworkAddress address) {
            return TryParseInternal(s, defaultPort, out address) == null;
        }

        /// <summary>
        /// Returns null on success and an error text otherwise. On failure, address stays null.
        /// </summary>
        private static string TryParseInternal(string s, int defaultPort, out FullNetworkAddress address) {
            address = null;
            // The port starts at the default, so a string with no colon keeps defaultPort.
            int port = defaultPort;
            if (string.IsNullOrEmpty(s)) {
                return "Network address is empty";
            }
            // For example, "cam01:8080" gives host "cam01" and port 8080, and "cam01" gives the
            // default port. Two or more colons are rejected, so an IPv6 literal such as "::1"
            // cannot be parsed. ":80" is accepted with an empty host. "cam01:" fails because the
            // empty port text does not parse.
            string[] fragments = s.Split(':');
            if (fragments.Length > 2) {
                return "Invalid network address format: " + s;
            }
            // Whatever int.TryParse accepts is kept as the port, including a sign or surrounding
            // whitespace.
            if (fragments.Length == 2 && !int.TryParse(fragments[1], out port)) {
                return "Invalid port number in network address: " + fragments[1];
            }
            address = new FullNetworkAddress(fragments[0], port);
            return null;
        }

        #region Overrides

        [NotNull]
        public override string ToString() {
            // The port is always printed, so parsing this text gives back an equal address.
            return $"{Host}:{Port}";
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) {
                return false;
            }
            if (ReferenceEquals(this, obj)) {
                return true;
            }
            // An exact type match is required, so a derived instance never equals a base instance.
            if (obj.GetType() != this.GetType()) {
                return false;
            }
            return Equals((FullNetworkAddress)obj);
        }

        protected bool Equals(FullNetworkAddress other) {
            // Host comparison is ordinal and case-sensitive: "Cam01" and "cam01" differ.
            return string.Equals(Host, other.Host) && Port == other.Port;
        }

        public override int GetHashCode() {
            unchecked {
                // ReSharper disable NonReadonlyMemberInGetHashCode
                return ((Host != null ? Host.GetHashCode() : 0) * 397) ^ Port;
                // ReSharper restore NonReadonlyMemberInGetHashCode
            }
        }
        #endregion
    }
}
