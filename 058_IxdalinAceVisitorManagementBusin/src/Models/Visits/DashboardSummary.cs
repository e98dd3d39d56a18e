/*
 * Counts for a dashboard: expected, in-house and checked-out visitors each carry a fact, a plan
 * and a percent, plus one count for past expected departures.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits
{
    public class DashboardSummary
    {
        public bool ShowDashboard { get; set; }

        public int ExpectedVisitorsFact { get; set; }
        public int ExpectedVisitorsPlan { get; set; }
        /// <summary>
        /// The class does not compute any percent from the fact and plan values; each percent is
        /// stored as given.
        /// </summary>
        public int ExpectedVisitorsPercent { get; set; }

        public int InHouseVisitorsFact { get; set; }
        public int InHouseVisitorsPlan { get; set; }
        public int InHouseVisitorsPercent { get; set; }

        public int CheckOutVisitorsFact { get; set; }
        public int CheckOutVisitorsPlan { get; set; }
        public int CheckOutVisitorsPercent { get; set; }

        public int PastExpDepartureVisitorsFact { get; set; }
    }
}
