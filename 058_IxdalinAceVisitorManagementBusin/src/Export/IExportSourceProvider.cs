/*
 * Disposable export source whose Read takes a buffer, an offset and a count and returns an int.
 */
using System;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Export
{
	public interface IExportSourceProvider : IDisposable
    {
		void Write();

		int Read(byte[] buffer, int offset, int count);
    }
}
