/*
 * Holds one outgoing email's addresses, subject, HTML content and optional inline attachment. The
 * constructor turns the raw recipient strings into parsed mailbox lists, which the send step later
 * copies into the MIME message.
 */
using MimeKit;
using MimeKit.Text;
using System;
using System.Collections.Generic;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Smtp;

public class EmailMessageOption
{
    public TextFormat FormatMessage { get; set; } = TextFormat.Html;

    /// <summary>
    /// Each argument may hold several addresses separated by ';' or ','. A null or blank argument
    /// yields an empty list, so the three lists are never null after construction.
    /// </summary>
    public EmailMessageOption(string email, string carbonCopy, string bindCarbonCopy)
    {
        Receivers = ConvertToMailboxAddress(email);
        CarbonCopyRecepients = ConvertToMailboxAddress(carbonCopy);
        BindCarbonCopyRecepients = ConvertToMailboxAddress(bindCarbonCopy);
    }

    public MailboxAddress Sender { get; set; }

    public List<MailboxAddress> Receivers { get; set; }

    public List<MailboxAddress> CarbonCopyRecepients { get; set; }

    public List<MailboxAddress> BindCarbonCopyRecepients { get; set; }

    public string Subject { get; set; }
    
    public string Content { get; set; }
    public byte[]? Attachment { get; set; }

    public bool IsTestEmail { get; set; }

    private static List<MailboxAddress> ConvertToMailboxAddress(string recepients)
    {
        List<MailboxAddress> result = new List<MailboxAddress>();

        // Check the recepients parameter
        if (string.IsNullOrWhiteSpace(recepients))
        {
            return result;
        }

        // Split the recepients string to recepients array
        var splitOptions = StringSplitOptions.RemoveEmptyEntries;
        var splitCharacters = new char[] { ';', ',' };
        var recepientArray = recepients.Split(splitCharacters, splitOptions);

        if (recepientArray == null || recepientArray.Length == 0)
        {
            return result;
        }

        MailboxAddress recepient;
        foreach (var recepientItem in recepientArray)
        {
            if (MailboxAddress.TryParse(recepientItem, out recepient))
            {
                result.Add(recepient);
            }
        }

        return result;
    }
}
