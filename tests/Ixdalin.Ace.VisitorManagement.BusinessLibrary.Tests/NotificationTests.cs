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
