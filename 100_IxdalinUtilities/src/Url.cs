using System;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Ixdalin.Net;

namespace Ixdalin.Utilities
{
    public class Url
    {
        private static readonly Regex UrlRegex = new Regex(@"\s*((?'protocol'\w+)://)?((?'user'[^:]*)(:(?'password'.*))?@)?(?'address'[^/\s]+)?(/(?'path'.*))?\s*", RegexOptions.Compiled);

        public string Protocol { get; set; }
        public string NetworkAddress { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Path { get; set; }

        public NetworkCredential Credentials => new NetworkCredential(UserName, Password);

        public Url(string s)
        {
            if (s == null)
            {
                // A null input leaves every part null, so ToString returns an empty string.
                return;
            }

            Match m = UrlRegex.Match(s);
            Protocol = GetValue(m.Groups["protocol"]);
            NetworkAddress = GetValue(m.Groups["address"]);
            UserName = GetValue(m.Groups["user"]);
            Password = GetValue(m.Groups["password"]);
            Path = GetValue(m.Groups["path"]);
        }

        private static string GetValue(Group g) => g.Success ? HttpUtility.UrlDecode(g.Value) : null;

        public override string ToString()
        {
            var result = new StringBuilder();
            if (Protocol != null)
            {
                result.Append(Protocol).Append("://");
            }

            if (UserName != null)
            {
                result.Append(HttpUtility.UrlEncode(UserName));
            }

            if (Password != null)
            {
                result.Append(":").Append(HttpUtility.UrlEncode(Password));
            }

            // The "@" is written when either credential is set, so a user name alone gives
            // "user@".
            if (UserName != null || Password != null)
            {
                result.Append("@");
            }

            if (NetworkAddress != null)
            {
                result.Append(NetworkAddress);
            }

            if (Path != null)
            {
                // Parsed paths carry no leading slash, so one is added here unless the stored path
                // already starts with "/".
                if (!Path.StartsWith("/"))
                {
                    result.Append("/");
                }

                result.Append(Path);
            }

            return result.ToString();
        }

        /// <summary>
        /// When parsing fails, the raw NetworkAddress is returned unchanged.
        /// </summary>
        public string Host =>
            FullNetworkAddress.TryParse(NetworkAddress, -1, out var address) ? address.Host : NetworkAddress;

        public int? Port
        {
            get
            {
                // -1 is passed as the default port, so a returned port of -1 yields null.
                if (FullNetworkAddress.TryParse(NetworkAddress, -1, out var address) && address.Port != -1)
                {
                    return address.Port;
                }

                return null;
            }
        }
    }
}
