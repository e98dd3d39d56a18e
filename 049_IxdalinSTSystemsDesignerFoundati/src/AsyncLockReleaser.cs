/*
 * Disposing this object releases the AsyncLock it was built for, so a using block around
 * LockAsync's result frees the lock when the block ends.
 */
using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation;

internal class AsyncLockReleaser : IDisposable
{
	private readonly AsyncLock _objectToRelease;

	public AsyncLockReleaser(AsyncLock objectToRelease)
	{
		_objectToRelease = objectToRelease;
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
	}

	private void Dispose(bool disposing)
	{
		if (disposing)
		{
			_objectToRelease.Release();
		}
	}
}
