/*
 * Base class for services: it keeps the logger and database context passed to its constructor in
 * protected fields that derived services use.
 */
using Ixdalin.Ace.CredentialManagement.Common;
using Ixdalin.Ace.CredentialManagement.Common.Enums;
using Ixdalin.Ace.CredentialManagement.Data;
using MailKit.Net.Smtp;
using MimeKit;
using System.Security.Claims;
using ZXing.QrCode;
using Microsoft.Extensions.Logging;


namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Services
{
    /// <summary>
    /// T is the deriving service itself, so each service's logger is categorized under its own
    /// concrete type.
    /// </summary>
    public class BaseService<T> where T : BaseService<T>
    {
        protected readonly ILogger<T> Logger;
        protected readonly CMContext dbContext;

        public BaseService(ILogger<T> logger, CMContext dbContext)
        {
            this.Logger = logger;
            this.dbContext = dbContext;
        }
    }
}
