/*
 * One method, Check, that returns a task which completes with a boolean.
 */
using System.Threading.Tasks;

namespace Ixdalin.ST.SystemsDesigner.Common.Application
{
    public interface IStartupChecker
    {
        Task<bool> Check();
    }
}
