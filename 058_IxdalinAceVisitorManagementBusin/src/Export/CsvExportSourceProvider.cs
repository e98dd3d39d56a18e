/*
 * Streams the rows of a query as UTF-8 CSV through a bounded producer-consumer buffer. Write must
 * run first. It resolves the exported properties and queues the byte order mark and the optional
 * header. It then starts a background task that pages through the source and queues each page as
 * CSV bytes until an empty page ends the data. Read drains the queued chunks and returns 0 at the
 * end or on cancellation, and Dispose cancels the linked token, which stops both sides.
 */
using Microsoft.EntityFrameworkCore;
using System.Collections.Concurrent;
using System.Reflection;
using System.Text;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Export
{
    public class CsvExportSourceProvider<T> : IExportSourceProvider, IDisposable
        where T : class
    {
        private readonly IQueryable<T> _source;
        private readonly CsvExportConfiguration _config;
        /// <summary>
        /// Linked to the caller's token so that Dispose can stop the query, the writer and the
        /// reader without cancelling the caller's token.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;
        private readonly QueueBuffer _buffer;

        private PropertyInfo[]? _propertyInfos;
        private int _dataPosition;

        public CsvExportSourceProvider(IQueryable<T> source,
            CancellationToken cancellationToken,
            CsvExportConfiguration? config = null)
        {
            _source = source;
            _config = config ?? new CsvExportConfiguration();
            _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            _buffer = new QueueBuffer(_config.MaxBufferSizeForWrite, _cancellationTokenSource.Token);
        }

        /// <summary>
        /// Fills count bytes unless the data ends or is cancelled first, and blocks while the queue
        /// is empty; a return of 0 means there is no more data.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            return _buffer.Read(buffer, offset, count);
        }

        public void Write()
        {
            InitializePropertyInfos();
            // utf8 with bom
            _buffer.Write(new byte[] { 0xEF, 0xBB, 0xBF });
            if (_config.AllowHeaderRow)
            {
                _buffer.Write(GetBytes(GetHeader()));
            }

            // The task is not awaited, so Write returns while rows are still being produced; the
            // finally block queues the end marker even when loading throws.
            Task.Run(async () =>
            {
                try
                {
                    while (true)
                    {
                        var bytes = GetBytes(await LoadSourceDataAsync());
                        if (bytes == null || bytes.Length == 0)
                            break;

                        _buffer.Write(bytes);
                    }
                }
                finally
                {
                    _buffer.WriteEnd();
                }
            });
        }

        public void Dispose()
        {
            _cancellationTokenSource.Cancel();
            // Gives the background task a short moment after cancellation before the buffer it
            // writes to is disposed.
            Thread.Sleep(200);
            _buffer.Dispose();
            _cancellationTokenSource.Dispose();
        }

        /// <summary>
        /// Fetches up to MaxSourceRowCount rows starting at offset _dataPosition and advances the
        /// offset by the number of rows returned. A TaskCanceledException or
        /// InvalidOperationException gives an empty list, which Write's loop takes as the end of
        /// the data.
        /// </summary>
        private async Task<IList<T>> FetchSourceItemsAsync()
        {
            var result = new List<T>();
            try
            {
                var items = await _source.Skip(_dataPosition).Take(_config.MaxSourceRowCount).ToListAsync(_cancellationTokenSource.Token);

                foreach (var item in items)
                {
                    result.Add(item);
                    _dataPosition++;
                }
            }
            catch (TaskCanceledException)
            {
                return new List<T>();
            }
            catch (InvalidOperationException)
            {
                return new List<T>();
            }

            return result;
        }

        private string? GetStringValue(T? item, PropertyInfo propertyInfo)
        {
            // A null propertyInfo comes from an IncludedFields name that has no matching property,
            // and it gives an empty field.
            if (item == null || propertyInfo == null)
            {
                return null;
            }

            var value = propertyInfo.GetValue(item);
            if (_config.ConvertFieldValueToString != null)
            {
                return _config.ConvertFieldValueToString(value, propertyInfo);
            }

            return value == null ? null : value.ToString();
        }

        /// <summary>
        /// Joins the values with FieldSeparator and ends the line with EndOfLine. A value
        /// containing any of SpecialCharacters is put in quotes with its inner quotes doubled, so
        /// a"b;c becomes "a""b;c"; a null value leaves the field empty.
        /// </summary>
        private string? GetCsvRow(IEnumerable<string?> values)
        {
            var builder = new StringBuilder();
            // True only before the first value, so separators go between fields and never in front
            // of the first one.
            var delimiter = true;
            foreach (var value in values)
            {
                if (!delimiter)
                    builder.Append(_config.FieldSeparator);

                if (value != null && value.IndexOfAny(_config.SpecialCharacters) != -1)
                {
                    builder.AppendFormat("\"{0}\"", value.Replace("\"", "\"\""));
                }
                else
                {
                    builder.Append(value);
                }
                delimiter = false;
            }

            builder.Append(_config.EndOfLine);
            return builder.ToString();
        }

        private string GetHeader()
        {
            return GetCsvRow(_propertyInfos!.Select(propertyInfo =>
                _config.GetHeader == null ? propertyInfo.Name : _config.GetHeader(propertyInfo.Name)))!;
        }

        private async Task<string> LoadSourceDataAsync()
        {
            var builder = new StringBuilder();

            foreach (var item in await FetchSourceItemsAsync())
            {
                builder.Append(GetCsvRow(_propertyInfos!.Select(propertyInfo => GetStringValue(item, propertyInfo))));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Column order follows IncludedFields when it is set, otherwise all public properties of
        /// T; the header and every row use this same array.
        /// </summary>
        private void InitializePropertyInfos()
        {
            _propertyInfos = ((_config.IncludedFields != null) ?
                _config.IncludedFields.Select(name => typeof(T).GetProperty(name)) : typeof(T).GetProperties()!).ToArray()!;
        }

        private byte[] GetBytes(string value)
        {
            return Encoding.UTF8.GetBytes(value);
        }

        /// <summary>
        /// Thread-safe queue of byte chunks between the writer task and Read. Write blocks while
        /// the count of unread bytes is at or above the limit, Read releases it once the count
        /// falls to half, and a null chunk marks the end.
        /// </summary>
        private class QueueBuffer : IDisposable
        {
            private class Chunk
            {
                public int ChunkReadStartIndex { get; set; }
                public byte[]? Data { get; set; }
            }

            private readonly BlockingCollection<Chunk?> _collection = new BlockingCollection<Chunk?>();
            private readonly int _maxBufferSizeForWrite;
            private Chunk? _chunk;
            private bool _readCompleted;
            private int _count;
            private object _lockObject = new();
            private ManualResetEvent _waitWriteHandle = new(true);
            private readonly CancellationToken _cancellationToken;

            public QueueBuffer(int maxBufferSizeForWrite, CancellationToken cancellationToken)
            {
                _maxBufferSizeForWrite = maxBufferSizeForWrite;
                _cancellationToken = cancellationToken;
            }

            public void WriteEnd()
            {
                // After cancellation no end marker is queued; Read stops through its cancelled
                // Take instead.
                if (_cancellationToken.IsCancellationRequested)
                    return;

                _collection.Add(null); 
            }

            public void Write(byte[] bytes)
            {
                if (_cancellationToken.IsCancellationRequested)
                    return;

                lock(_lockObject)
                {
                    // The check runs before the chunk is added, so the queue can pass the limit by
                    // one chunk: with 3900000 of 4000000 queued, a 200000-byte chunk still goes
                    // in.
                    if (_count >= _maxBufferSizeForWrite)
                        _waitWriteHandle.Reset();
                }

                // Index 1 is the cancellation handle, so a result above 0 means cancelled and the
                // chunk is dropped.
                if (WaitHandle.WaitAny(new[] { _waitWriteHandle, _cancellationToken.WaitHandle }) > 0)
                    return;

                var data = new byte[bytes.Length];
                Buffer.BlockCopy(bytes, 0, data, 0, bytes.Length);

                _collection.Add(
                    new Chunk
                    {
                        ChunkReadStartIndex = 0,
                        Data = data,
                    });
                
                lock (_lockObject)
                    _count += bytes.Length;
            }

            /// <summary>
            /// Copies from the current chunk and takes the next one from the queue when it is used
            /// up. It stops once count bytes are copied, the end marker arrives or the token is
            /// cancelled, and after the end every call returns 0.
            /// </summary>
            public int Read(byte[] buffer, int offset, int count)
            {
                var writingCount = count;
                var result = 0;
                while (!_readCompleted && writingCount > 0 && !_cancellationToken.IsCancellationRequested)
                {
                    if (_chunk is null || _chunk.ChunkReadStartIndex == _chunk.Data!.Length)
                    {
                        try
                        {
                            _chunk = _collection.Take(_cancellationToken);
                            if (_chunk is null)
                            {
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

                    var readSize = Math.Min(_chunk.Data!.Length - _chunk.ChunkReadStartIndex, writingCount);
                    Buffer.BlockCopy(_chunk.Data, _chunk.ChunkReadStartIndex, buffer, offset + result, readSize);
                    lock (_lockObject)
                    {
                        var oldCount = _count;
                        _count -= readSize;
                        // Writers are released only when this read crosses the half mark: with a
                        // 4000000 limit, going from 2100000 to 1900000 sets the handle.
                        if (_count <= _maxBufferSizeForWrite / 2
                                && oldCount > _maxBufferSizeForWrite / 2)
                        {
                            _waitWriteHandle.Set();
                        }
                    }

                    result += readSize;
                    writingCount -= readSize;
                    if (_chunk.ChunkReadStartIndex + readSize < _chunk.Data.Length)
                    {
                        _chunk.ChunkReadStartIndex += readSize;
                    }
                    else
                    {
                        _chunk.ChunkReadStartIndex = _chunk.Data.Length;
                    }
                }

                return result;
            }

            public void Dispose()
            {
                _waitWriteHandle.Dispose();
                _collection.Dispose();
            }
        }
    }
}
