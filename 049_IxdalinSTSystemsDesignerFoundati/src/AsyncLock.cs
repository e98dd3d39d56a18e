/*
 * Gives async code a one-at-a-time lock: LockAsync waits on a one-slot SemaphoreSlim, and
 * disposing the returned object frees the slot again. The same releaser instance is built once and
 * handed out on every acquisition, so each holder should dispose it exactly once.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.ST.SystemsDesigner.Foundation;

public class AsyncLock : IDisposable
{
	private readonly SemaphoreSlim _semaphoreSlim;

	private readonly Task<IDisposable> _releaserTask;

	private bool _disposed;

	public AsyncLock()
	{
		var obj = new AsyncLockReleaser(this);
		_releaserTask = Task.FromResult((IDisposable)obj);
		_semaphoreSlim = new SemaphoreSlim(1, 1);
	}

	public Task<IDisposable> LockAsync()
	{
		var task = _semaphoreSlim.WaitAsync();
		// When the slot was free, the cached completed task is returned and no continuation is
		// allocated.
		if (task.IsCompleted)
		{
			return _releaserTask;
		}

		// Otherwise the releaser is passed as state and returned once the wait finishes.
		return task.ContinueWith((_, state) => (IDisposable)state, _releaserTask.Result, CancellationToken.None, TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
	}

	public void Release()
	{
		// Because the maximum count is 1, releasing a slot that is not held makes SemaphoreSlim
		// throw SemaphoreFullException.
		_semaphoreSlim.Release();
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
	}

	private void Dispose(bool disposing)
	{
		if (!_disposed)
		{
			if (disposing)
			{
				_semaphoreSlim.Dispose();
			}

			_disposed = true;
		}
	}
}
