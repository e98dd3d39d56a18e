using System.Globalization;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.EmailTemplate;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services;
using Ixdalin.Ace.VisitorManagement.Data;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging.Abstractions;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Tests;

/// <summary>Mails sent with their e-mail templates over SMTP: the pending-cards notification and the visitor invite.</summary>
/// <remarks>One test sets the process's local time zone, so these run apart from the other tests.</remarks>
[CollectionDefinition(nameof(NotificationTests), DisableParallelization = true)]
[Collection(nameof(NotificationTests))]
public class NotificationTests : IDisposable
{
    private readonly VisitorDatabase db = new();

    public void Dispose() => db.Dispose();

    [Fact]
    public async Task PendingCardsAreMailedToTheAdministrators()
    {
        var folder = Path.Combine(AppContext.BaseDirectory, "ClientApp", "build", "static_files");
        Directory.CreateDirectory(folder);
        System.IO.File.WriteAllText(Path.Combine(folder, "InformAboutPendingCards.html"), "<p>Cards not returned:</p>{{ListOfVisit}}");
        var message = await StartSmtpAsync();
        using (var context = db.NewContext())
        {
            var notification = await context.Notifications.SingleAsync(n => n.NotificationID == ConfigurationHelper.NotificationTypes_PendingCards);
            notification.IsEnable = true;
            notification.Emails = "admin@example.com";
            await context.SaveChangesAsync();
        }
        var visitId = await db.CreateVisitAsync("Overdue", DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddHours(-2), "00000000000000V5");
        await db.NewVisitService().AssignmentCardsAsync(visitId, "00000000000000V5", new List<CardInfo> { new() { ACECardID = "0000000000000C05", Number = "4242", CODEDATA = "4242" } }, "user-1");

        var context2 = db.NewContext();
        var service = new NotificationService(NullLogger<NotificationService>.Instance, context2, db.NewVisitService(), NewEmailTemplateService(context2),
            new ConfigurationService(new CryptographyService(NullLogger<CryptographyService>.Instance), NullLogger<ConfigurationService>.Instance, context2));

        await service.SendNotifications();

        var mail = await message.WaitAsync(TimeSpan.FromSeconds(10));
        Assert.Contains("admin@example.com", mail);
        Assert.Contains("4242", mail);
        Assert.Contains("Overdue", mail);
        Assert.NotNull((await db.NewContext().Notifications.SingleAsync()).LastSuccessfulSend);
    }

    [Fact]
    public async Task VisitorInviteIsSentWithItsCalendarFile()
    {
        var folder = Path.Combine(AppContext.BaseDirectory, "ClientApp", "build", "static_files");
        Directory.CreateDirectory(folder);
        System.IO.File.WriteAllText(Path.Combine(folder, "VisitorInvite.html"), "<p>Welcome {{FirstName}}{{LastName}}</p>");
        var message = await StartSmtpAsync();
        var arrival = DateTimeOffset.Now.Date.AddDays(1).AddHours(9);

        var sent = await NewEmailTemplateService(db.NewContext()).SendEmailByTemplateOption("fay@example.com", CultureInfo.InvariantCulture, new EmailUserTemplate
        {
            FirstName = "Fay", LastName = "Guest", HostFirstName = "Anna", HostLastName = "Example", HostEmail = "anna@example.com",
            ExpArrivalDate = arrival, ExpDepartureDate = arrival.AddHours(2), Location = "Lobby",
            EmailTemplateType = EmailTemplateTypeEnum.InviteVisitor, IsAttachedICalendarFile = true
        }, "yyyy-MM-dd HH:mm");

        Assert.Equal(ResultCode.Success, sent.ResultCode);
        var mail = await message.WaitAsync(TimeSpan.FromSeconds(10));
        Assert.Contains("fay@example.com", mail);
        Assert.Contains("text/calendar", mail);
    }

    [Fact]
    public async Task InviteCalendarDescribesTheDaylightTimeOfTheLocalZone()
    {
        // a zone at UTC+1 with daylight time (+2) from the 2nd Sunday of the month three months ahead to the last Sunday
        // of the month six months ahead: now is standard time there
        int daylightMonth = (DateTime.Now.Month + 2) % 12 + 1, standardMonth = (DateTime.Now.Month + 5) % 12 + 1;
        var zoneFile = Path.GetTempFileName();
        System.IO.File.WriteAllBytes(zoneFile, ZoneFile($"XST-1XDT,M{daylightMonth}.2.0,M{standardMonth}.5.0"));
        var tz = Environment.GetEnvironmentVariable("TZ");
        Environment.SetEnvironmentVariable("TZ", zoneFile);
        TimeZoneInfo.ClearCachedData();
        try
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "ClientApp", "build", "static_files");
            Directory.CreateDirectory(folder);
            System.IO.File.WriteAllText(Path.Combine(folder, "VisitorInvite.html"), "<p>Welcome {{FirstName}}{{LastName}}</p>");
            var message = await StartSmtpAsync();
            var arrival = DateTimeOffset.Now.Date.AddDays(1).AddHours(9);
            await NewEmailTemplateService(db.NewContext()).SendEmailByTemplateOption("fay@example.com", new CultureInfo("de-DE"), new EmailUserTemplate
            {
                FirstName = "Fay", LastName = "Guest", ExpArrivalDate = arrival, ExpDepartureDate = arrival.AddHours(2),
                EmailTemplateType = EmailTemplateTypeEnum.InviteVisitor, IsAttachedICalendarFile = true
            }, "yyyy-MM-dd HH:mm");

            var mail = MimeKit.MimeMessage.Load(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(await message.WaitAsync(TimeSpan.FromSeconds(10)))));
            using var ics = new MemoryStream();
            ((MimeKit.MimePart)mail.Attachments.Single(a => a.ContentType.MimeType == "text/calendar")).Content.DecodeTo(ics);
            var lines = System.Text.Encoding.UTF8.GetString(ics.ToArray()).Split('\n').Select(l => l.TrimEnd('\r')).ToList();
            var daylight = lines.SkipWhile(l => l != "BEGIN:DAYLIGHT").TakeWhile(l => l != "END:DAYLIGHT").ToList();
            var standard = lines.SkipWhile(l => l != "BEGIN:STANDARD").TakeWhile(l => l != "END:STANDARD").ToList();
            Assert.Contains("TZOFFSETFROM:+0100", daylight);
            Assert.Contains("TZOFFSETTO:+0200", daylight);
            Assert.Contains("TZOFFSETFROM:+0200", standard);
            Assert.Contains("TZOFFSETTO:+0100", standard);
            Assert.Contains($"RRULE:FREQ=YEARLY;BYDAY=2SU;BYMONTH={daylightMonth}", daylight);
            Assert.Contains($"RRULE:FREQ=YEARLY;BYDAY=-1SU;BYMONTH={standardMonth}", standard);
        }
        finally
        {
            Environment.SetEnvironmentVariable("TZ", tz);
            TimeZoneInfo.ClearCachedData();
            System.IO.File.Delete(zoneFile);
        }
    }

    /// <summary>A TZif file of one zone at UTC+1 whose rules after 1970 are the given POSIX TZ string.</summary>
    private static byte[] ZoneFile(string rule)
    {
        var data = new MemoryStream();
        foreach (var is64 in new[] { false, true })
        {
            data.Write("TZif2"u8);
            data.Write(new byte[15]);
            foreach (var count in new[] { 0, 0, 0, 1, 1, 4 })
                data.Write(new byte[] { 0, 0, 0, (byte)count });
            data.Write(new byte[is64 ? 9 : 5]);
            data.Write(new byte[] { 0, 0, 0x0E, 0x10, 0, 0 });
            data.Write("XST\0"u8);
        }
        data.Write(System.Text.Encoding.ASCII.GetBytes("\n" + rule + "\n"));
        return data.ToArray();
    }

    /// <summary>SMTP settings of group "general" pointing at a fresh SmtpCatcher; returns its message.</summary>
    private async Task<Task<string>> StartSmtpAsync()
    {
        var (port, message) = Ixdalin.Ace.VisitorManagement.Tests.SmtpCatcher.Start();
        using var context = db.NewContext();
        foreach (var (key, value) in new[] { ("SmtpServer", "127.0.0.1"), ("SmtpPort", port.ToString()), ("SmtpSecureConnectionType", "None"), ("SmtpSender", "vm@example.com") })
        {
            var row = await context.ConfigurationSystems.SingleOrDefaultAsync(c => c.Group == "general" && c.Key == key);
            if (row == null)
                context.ConfigurationSystems.Add(row = new ConfigurationSystem { Group = "general", Key = key });
            row.Value = value;
        }
        await context.SaveChangesAsync();
        return message;
    }

    private static EmailTemplateService NewEmailTemplateService(VMContext context) => new(new FileService(NullLogger<FileService>.Instance, context),
        new SmtpService(new CryptographyService(NullLogger<CryptographyService>.Instance), NullLogger<SmtpService>.Instance, context), NullLogger<EmailTemplateService>.Instance, context);
}
