/*
 * Settable pair of integer door counts; both stay zero until assigned.
 */
namespace Ixdalin.MessageBroker.Contracts.Payloads
{
    public class DoorsAndDoorGroupsForAuthorizationsInfo
    {
        public int NumberOfDoorsAndDoorGroups { get; set; }

        public int MaxNumberOfDoorsAndDoorGroupsPerCard { get; set; }
    }
}
