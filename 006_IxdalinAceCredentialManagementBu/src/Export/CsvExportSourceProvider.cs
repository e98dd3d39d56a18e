/*
 * Streams an IQueryable<T> out as UTF-8 CSV through a bounded in-memory byte queue. Write queues a
 * byte order mark and the header row on the calling thread, then starts a background task that
 * fetches the source in pages of MaxSourceRowCount rows, turns each page into CSV text and queues
 * it, and finally queues an end marker. Read pulls bytes from that queue on the consumer's side,
 * blocking until data or the end arrives. The queue makes the writer wait while too many unread
 * bytes pile up, and one linked cancellation token lets Dispose stop both sides.
 */
using System;
using System.Linq;
using System.Text;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Query;
using System.Reflection;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using System.Threading;
using System.Collections.Generic;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Export.Configuration;
using Microsoft.EntityFrameworkCore;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Export
{
    public class CsvExportSourceProvider<T> : IExportSourceProvider where T : class
    {
        #region Fields

        private readonly IQueryable<T> _source;
        private readonly CsvExportConfiguration _config;
        /// <summary>
        /// Linked to the caller's token so that Dispose can cancel the export without cancelling
        /// the caller's token.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;
        private readonly QueueBuffer _buffer;
        private PropertyInfo[] _propertyInfos;
        /// <summary>
        /// Rows already fetched; the next page query skips this many.
        /// </summary>
        private int _dataPosition;

        public CsvExportSourceProvider(IQueryable<T> source,
            CancellationToken cancellationToken, CsvExportConfiguration config = null)
        {
            _source = source;
            _config = config ?? new CsvExportConfiguration();
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            _buffer = new QueueBuffer(_config.MaxBufferSizeForWrite, _cancellationTokenSource.Token);
        }
        #endregion

        #region Public

        public int Read(byte[] buffer, int offset, int count)
        {
            // Returns fewer than count bytes only at the end of the export or on cancellation; 0
            // means nothing remains.
            return _buffer.Read(buffer, offset, count);
        }

        public void Write()
        {
            InitializePropertyInfos();

            // UTF-8 byte order mark, queued first so that it precedes the header.
            _buffer.Write(new byte[] { 0xef, 0xbb, 0xbf });
            if (_config.AllowHeaderRow)
            {
                _buffer.Write(GetBytes(GetHeader()));
            }
            // Rows are produced in the background so that this method returns and the consumer can
            // start reading while later pages are still being queried.
            Task.Run(async () =>
            {
                try
                {
                    while (true)
                    {
                        var csvString = await LoadSourceDataAsync();
                        // An empty page, whether from the end of the data, cancellation or a
                        // failed query, ends the loop.
                        if (csvString == null || csvString.Length == 0)
                            break;
                        _buffer.Write(GetBytes(csvString));
                    }
                }
                finally
                {
                    // In finally so that the reader still gets the end marker if building a page
                    // throws, instead of waiting in Take forever.
                    _buffer.WriteEnd();
                }
            });
        }

        public void Dispose()
        {
            // Cancelling wakes a writer blocked in WaitAny and a reader blocked in Take; the pause
            // gives the background task time to see the cancellation before the buffer is
            // disposed.
            _cancellationTokenSource.Cancel();
            Thread.Sleep(200);
            _buffer.Dispose();
            _cancellationTokenSource.Dispose();
        }
        #endregion

        private async Task<IList<T>> FetchSourceItemsAsync()
        {
            var result = new List<T>();
            try
            {
                // Offset paging: each call asks for the next MaxSourceRowCount rows after
                // _dataPosition. With 1000 rows per page and 2500 rows in total, the calls return
                // 1000, 1000, 500 and then 0 rows, and the empty page stops the export.
                foreach (var item in await _source.Skip(_dataPosition).Take(_config.MaxSourceRowCount)
                    .ToListAsync(_cancellationTokenSource.Token))
                {
                    result.Add(item);
                    _dataPosition++;
                }
            }
            catch (TaskCanceledException)
            {
                // Cancellation and InvalidOperationException become an empty page, which the Write
                // loop treats as the end of the data.
                return new List<T>();
            }
            catch (InvalidOperationException)
            {
                return new List<T>();
            }

            return result;
        }
        private string GetStringValue(T item, PropertyInfo propertyInfo)
        {
            // A null PropertyInfo, from an included name that T lacks, gives a null value and so
            // an empty field.
            if (item == null || propertyInfo == null) { return null; }
            var value = propertyInfo.GetValue(item);
            if (_config.ConvertFieldValueToString != null)
            {
                // The hook receives the raw value, null included; GetCsvRow still applies its
                // quoting rules to the result.
                return _config.ConvertFieldValueToString.Invoke(value, propertyInfo);
            }

            //default
            return value?.ToString();
        }
        /// <summary>
        /// Joins fields with FieldSeparator and ends the row with EndOfLine. A field that contains
        /// any of SpecialCharacters is wrapped in quotes with its inner quotes doubled, so with the
        /// defaults a"b;c is written as "a""b;c"; a null field adds nothing and leaves an empty
        /// field.
        /// </summary>
        private string GetCsvRow(IEnumerable<string> values)
        {
            var stringBuilder = new StringBuilder();
            bool isFirst = true;
            foreach (var value in values)
            {
                if (!isFirst) { stringBuilder.Append(_config.FieldSeparator); }
                if (value != null && value.IndexOfAny(_config.SpecialCharacters) != -1)
                {
                    stringBuilder.AppendFormat("\"{0}\"", value.Replace("\"", "\"\""));
                }
                else
                {
                    stringBuilder.Append(value);
                }
                isFirst = false;
            }
            stringBuilder.Append(_config.EndOfLine);
            return stringBuilder.ToString();
        }
        private string GetHeader()
        {
            // Header names come from the GetHeader hook when it is set, otherwise from the
            // property names, and are quoted by the same rules as data.
            return GetCsvRow(_propertyInfos.Select(propertyInfo => _config.GetHeader == null ? propertyInfo.Name : _config.GetHeader(propertyInfo.Name)));
        }

        /// <summary>
        /// Turns one page into CSV text; an empty page gives an empty string, which the Write loop
        /// reads as the end.
        /// </summary>
        private async Task<string> LoadSourceDataAsync()
        {
            var builder = new StringBuilder();
            foreach (var item in await FetchSourceItemsAsync())
            {
                builder.Append(GetCsvRow(_propertyInfos.Select(propertyInfo => GetStringValue(item, propertyInfo))));
            }

            return builder.ToString();
        }
        private void InitializePropertyInfos()
        {
            // IncludedFields sets both the chosen columns and their order; without it every public
            // property of T is used, in reflection order.
            _propertyInfos = (_config.IncludedFields != null
                ? _config.IncludedFields.Select(name => typeof(T).GetProperty(name))
                : typeof(T).GetProperties().Select(a => a)).ToArray();
        }
        private byte[] GetBytes(string value) => Encoding.UTF8.GetBytes(value);
        #region Helper Classes
        /// <summary>
        /// Producer-consumer byte queue: Write adds copied chunks, Read drains them in order, and
        /// _count holds the bytes queued but not yet read, which is used to throttle the writer.
        /// </summary>
        private class QueueBuffer : IDisposable
        {
            private readonly BlockingCollection<Chunk> _collection = new BlockingCollection<Chunk>();
            private readonly int _maxBufferSizeForWrite;
            /// <summary>
            /// Chunk now being read; ChunkReadStartIndex marks how much of it has been consumed.
            /// </summary>
            private Chunk _chunk;
            /// <summary>
            /// Set once the end marker or cancellation is seen, after which Read returns 0 at once.
            /// </summary>
            private bool _readCompleted;
            private object _lockObject = new object();
            private int _count;
            private readonly CancellationToken _cancellationToken;
            /// <summary>
            /// Starts signalled, so writes go through until the queue first fills.
            /// </summary>
            private ManualResetEvent _waitWriteHandle = new ManualResetEvent(true);

            public QueueBuffer(int maxBufferSizeForWrite, CancellationToken cancellationToken)
            {
                _maxBufferSizeForWrite = maxBufferSizeForWrite;
                _cancellationToken = cancellationToken;
            }
            public void WriteEnd()
            {
                if (!_cancellationToken.IsCancellationRequested)
                {
                    // A null chunk is the end marker for Read; it is skipped after cancellation
                    // because Read then stops through the token.
                    _collection.Add(null);
                }
            }

            public void Write(byte[] bytes)
            {
                if (_cancellationToken.IsCancellationRequested)
                {
                    return;
                }

                lock (_lockObject)
                {
                    // Once unread bytes reach the cap, this and later writes block until Read
                    // drains the queue.
                    if (_count >= _maxBufferSizeForWrite)
                    {
                        _waitWriteHandle.Reset();
                    }
                }

                var index = WaitHandle.WaitAny(new WaitHandle[] { _waitWriteHandle, _cancellationToken.WaitHandle });
                // Index 1 means the token fired, so the data is dropped and the call returns.
                if (index > 0)
                {
                    return;
                }

                // A private copy keeps the queued chunk independent of the caller's array.
                var data = new byte[bytes.Length];
                Buffer.BlockCopy(bytes, 0, data, 0, bytes.Length);

                _collection.Add(new Chunk { ChunkReadStartIndex = 0, Data = data });
                lock (_lockObject)
                {
                    _count += bytes.Length;
                }
            }

            public int Read(byte[] buffer, int offset, int count)
            {
                var needCount = count;
                var bufferOffset = 0;
                while (!_readCompleted && needCount > 0)
                {
                    if (_cancellationToken.IsCancellationRequested)
                    {
                        break;
                    }

                    // Take blocks until the background task queues a chunk or the token is
                    // cancelled.
                    if (_chunk == null || _chunk.ChunkReadStartIndex == _chunk.Data.Length)
                    {
                        try
                        {
                            _chunk = _collection.Take(_cancellationToken);
                            if (_chunk == null)
                            {
                                // End marker: this call returns what it has copied so far, and
                                // later calls return 0.
                                _readCompleted = true;
                                break;
                            }
                        }
                        catch (OperationCanceledException)
                        {
                            _readCompleted = true;
                            break;
                        }
                    }

                    var readCount = Math.Min(_chunk.Data.Length - _chunk.ChunkReadStartIndex, needCount);
                    Buffer.BlockCopy(_chunk.Data, _chunk.ChunkReadStartIndex, buffer, offset + bufferOffset, readCount);

                    lock (_lockObject)
                    {
                        var oldCount = _count;
                        _count -= readCount;
                        // Writers resume only when the count falls to half the cap or below after
                        // having been above it. With the default cap of 4,000,000 bytes, writes
                        // block at 4,000,000 unread bytes and resume when reads bring the count
                        // from over 2,000,000 to 2,000,000 or less.
                        if (_count <= _maxBufferSizeForWrite / 2 && (oldCount > _maxBufferSizeForWrite / 2))
                        {
                            _waitWriteHandle.Set();
                        }
                    }


                    bufferOffset += readCount;
                    needCount -= readCount;
                    // Moves forward within the chunk, or marks it used up so that the next pass
                    // takes a new one.
                    if (_chunk.ChunkReadStartIndex + readCount < _chunk.Data.Length)
                    {
                        _chunk.ChunkReadStartIndex += readCount;
                    }
                    else
                    {
                        _chunk.ChunkReadStartIndex = _chunk.Data.Length;
                    }
                }

                return bufferOffset;
            }
            public void Dispose()
            {
                _waitWriteHandle.Dispose();
                _collection.Dispose();
            }

            private class Chunk
            {
                public int ChunkReadStartIndex { get; set; }
                public byte[] Data { get; set; }
            }
        }
        #endregion
    }
}
