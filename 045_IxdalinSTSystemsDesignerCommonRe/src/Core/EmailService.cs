using System;
using System.Diagnostics;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration
{
    /// <summary>Opens the user's mail program with a prepared message (offline registration).</summary>
    public interface IEmailService
    {
        void Compose(string to, string subject, string body);
    }

    public class EmailService : IEmailService
    {
        public static string BuildMailto(string to, string subject, string body)
        {
            return "mailto:" + Uri.EscapeDataString(to ?? string.Empty) + "?subject=" + Uri.EscapeDataString(subject ?? string.Empty)
                + "&body=" + Uri.EscapeDataString(body ?? string.Empty);
        }

        public void Compose(string to, string subject, string body)
        {
            Process.Start(new ProcessStartInfo(BuildMailto(to, subject, body)) { UseShellExecute = true });
        }
    }
}
