/*
 * Adds to the visit service one asynchronous entry point that updates a visit from an ACE edit
 * model by handing the model, the acting user, an optional field-access map and several of the
 * service's own members to the static NewDBUtilities.UpdateVisitFromACE method.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.BusinessLogics;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Exceptions;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Handles;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Employees;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.WorkOrder;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Repositories;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Utilities;
using Ixdalin.Ace.VisitorManagement.Common.Constants;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using DocumentFormat.OpenXml.EMMA;
using DocumentFormat.OpenXml.Wordprocessing;
using MailKit;
using Microsoft.AspNetCore.WebSockets;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.FileIO;
using OpenXmlPowerTools;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visitors;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Access;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Document;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Schedulers;
using static TimeZoneConverter.Database.CldrDatabase;
using OfficeOpenXml;
using OfficeOpenXml.FormulaParsing.Utilities;
using Microsoft.AspNetCore.Http;
using Ixdalin.Ace.VisitorManagement.Common.Extensions;
using System.Buffers;
using Microsoft.AspNetCore.Routing;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.BusinessLinqs;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Security;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Calendar;
using Microsoft.AspNetCore.SignalR;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Hubs;
using System.Threading.Channels;
using EnumHelper = Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers.EnumHelper;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Notifies;
using IdentityModel;

using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Portal.Visits;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public partial class VisitService : BaseService<VisitService>, IVisitService
    {
        /// <summary>
        /// The utility's ResultModel&lt;Guid&gt; comes back unchanged, because this method adds no
        /// validation, logging or exception handling of its own, so any error result or thrown
        /// exception reaches the caller as is. When the caller gives no userID, the fixed
        /// identifier string in the signature is used. fieldAccess stays null unless the caller
        /// passes a configuration map keyed by string.
        /// </summary>
        public async Task<ResultModel<Guid>> UpdateVisitFromACE(VisitEditFromACE data, string userID = "146f3240-7292-4f4b-b020-36c027b6ab8a", Dictionary<string, ConfigurationSystemByGroup> fieldAccess = null)
        {
            // The arguments are positional, so their order must match the utility's parameter
            // list. The repository, integration, mapper and user members of this class go in the
            // middle. The two nulls fill parameters this entry point never supplies, and
            // fieldAccess is passed through last.
            return await NewDBUtilities.UpdateVisitFromACE(data, userID, respository, pubIntegration, mapper, mUser, null, null, fieldAccess);
        }
    }
}
