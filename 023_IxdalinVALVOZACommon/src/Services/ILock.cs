using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.VALVOZA.Common.Services;

/// <summary>
/// Follows similar function to lock statement but is an awaitable.
/// </summary>
public interface ILock : IDisposable
{
	/// <summary>
	/// Asynchronously waits to enter the critical section.
	/// Your code will be in a queue behind any other code that is waiting to enter the critical section.
	/// This queue is not first-in-first-out.
	/// Any Release call while another code has already waited to enter will cause only a single one of the queued actions to release.
	/// </summary>
	Task LockAsync(string key, CancellationToken cancellationToken);

	/// <summary>
	/// Releases the critical section, unblocking a single queued action.
	/// Additional calls will have no affect if there are no more queued blocked actions.
	/// </summary>
	void Release(string key);
}
