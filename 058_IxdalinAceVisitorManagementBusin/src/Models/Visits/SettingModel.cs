/*
 * Groups the visitor classes, the document upload mode and the list of visitor titles into one
 * settings object.
 */
using System.Collections.Generic;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits
{
    public class SettingModel
    {
        public IList<VisitorClass> VisitorClasses { get; set; }
        public DocumentUploadMode DocumentUploadMode { get; set; }
        public IList<string> VisitorTitles { get; set; }
    };
}
