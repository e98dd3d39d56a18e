using System;
using System.Globalization;
using System.Threading.Tasks;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Files;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Microsoft.AspNetCore.Http;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces
{
    /// <summary>
    /// Returns a custom template when fileId is set, otherwise the default for the culture and
    /// type.
    /// </summary>
    public interface IDocumentTemplateService
    {
        /// <summary>
        /// Gets document template 
        /// </summary>
        /// <param name="fileId">Custom template ID</param>
        /// <param name="cultureInfo">Culture</param>
        /// <param name="type">Template type</param>
        /// <returns>Document template</returns>
        Task<ResultModel<FileData>> GetTemplateAsync(Guid? fileId, CultureInfo cultureInfo, DocumentTemplateTypeEnum type);

        /// <summary>
        /// Gets document template for visit
        /// </summary>
        /// <param name="fileId">Custom template id</param>
        /// <param name="visitId">Visit id</param>
        /// <param name="cultureInfo">Culture</param>
        /// <param name="dateTimeTemplate">Date/time template for replacement</param>
        /// <param name="templateType">Template type</param>
        /// <param name="resourcesType">Resource type</param>
        Task<ResultModel<FileData>> GetTemplateForVisitAsync(Guid? fileId, Guid visitId, CultureInfo cultureInfo, string dateTimeTemplate, DocumentTemplateTypeEnum templateType, Type resourcesType);

        /// <summary>
        /// Saves document template
        /// </summary>
        /// <param name="file">Template file</param>
        /// <returns>Saving result</returns>
        Task<ResultModel<FileData>> SaveCustomTemplateAsync(IFormFile file);
    }
}
