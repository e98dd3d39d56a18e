/*
 * Request for exporting visits: a visit filter, an offset and the export format chosen from
 * ExportEnum.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits
{
    public class ExportControlVisitRequest
    {
        public FilterControlVisit Filter { get; set; }
        public int Offset { get; set; }
        public ExportEnum ExportType { get; set; }
    }
}
