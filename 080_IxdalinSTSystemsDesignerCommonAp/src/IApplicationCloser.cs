/*
 * Pairs an asynchronous check that yields a boolean, CanClose, with a synchronous Close call.
 */
using System.Threading.Tasks;

namespace Ixdalin.ST.SystemsDesigner.Common.Application
{
    public interface IApplicationCloser
    {
        Task<bool> CanClose();
        void Close();
    }
}
