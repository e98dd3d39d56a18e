/*
 * Each operation takes a retention period in days and asynchronously returns an integer.
 */
using System.Threading.Tasks;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces
{
    public interface IRetentionPolicy
    {
        Task<int> ClearDataAsync(int retentionPeriodDays);

        Task<int> DeleteDataAsync(int retentionPeriodDays);

        Task<int> DeleteCardAsync(int retentionPeriodDays);
    }
}
