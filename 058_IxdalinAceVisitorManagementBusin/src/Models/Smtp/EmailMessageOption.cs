/*
 * Holds what is needed to compose one outgoing email. The constructor turns three delimited
 * address strings into MimeKit mailbox lists: receivers, carbon-copy and BindCarbonCopy
 * recipients. Settable properties carry the sender, subject, body and its format, a binary
 * attachment and calendar text. The lists are built once, at construction, and are never null
 * afterwards.
 */
using System;
using System.Collections.Generic;
using MimeKit;
using MimeKit.Text;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Smtp
{
    public class EmailMessageOption
    {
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

        public TextFormat FormatMessage { get; set; } = TextFormat.Html;

        public byte[] Attachment { get; set; }

        public string IcsFileContent { get; set; }

        public bool IsTestEmail { get; set; } = false;

        /// <summary>
        /// Null or blank input gives an empty list. Otherwise the string is split on both
        /// semicolons and commas and empty pieces are dropped, so "A;;B,C" gives three pieces. Any
        /// piece that MailboxAddress.TryParse rejects is skipped without an exception, so the list
        /// can be shorter than the number of pieces.
        /// </summary>
        private static List<MailboxAddress> ConvertToMailboxAddress(string recepients)
        {
            var mailboxAddressCollection = new List<MailboxAddress>();

            if (!string.IsNullOrWhiteSpace(recepients))
            {
                var mails = recepients.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (mails.Length > 0)
                {
                    foreach (var mailTo in mails)
                    {
                        if (MailboxAddress.TryParse(mailTo, out var mailboxAddress))
                        {
                            mailboxAddressCollection.Add(mailboxAddress);
                        }
                    }
                }
            }
            return mailboxAddressCollection;
        }
    }
}
