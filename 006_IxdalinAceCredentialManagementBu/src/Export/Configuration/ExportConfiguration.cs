/*
 * Export settings shared by the CSV and Excel providers: page size, header row, chosen columns and
 * their order, and value and header formatting hooks.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Export.Configuration
{
    public class ExportConfiguration
    {
        public int MaxSourceRowCount { get; set; } = 1000;
        public bool AllowHeaderRow { get; set; } = true;
        public IEnumerable<string> IncludedFields { get; set; }
        public Func<object, PropertyInfo, string> ConvertFieldValueToString { get; set; }

        public Func<string, string> GetHeader { get; set; }
    }
}
