/*
 * Declares three asynchronous operations. Each takes a retention period in days and returns an
 * integer.
 */
using System.Threading.Tasks;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces
{
    public interface IRetentionPolicy
    {
        Task<int> ClearDataAsync(int retentionPeriodDays);
        Task<int> DeleteDataAsync(int retentionPeriodDays);
        Task<int> DeleteCardAsync(int retentionPeriodDays);
    }
}
