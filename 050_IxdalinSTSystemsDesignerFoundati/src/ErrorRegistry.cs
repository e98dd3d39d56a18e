/*
 * Collects errors keyed by their source object, keeps one entry per source, mirrors them into a
 * model collection and forwards them to a logger. Register replaces a source's previous entry.
 * Hide removes the entry and usually blocks later registrations from that source, while Unregister
 * only removes it. Entries registered before a logger exists are written out when Log is set. One
 * lock guards the dictionary, the collection and the hidden queue, and Register logs after
 * releasing it.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Runtime.CompilerServices;


namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp
{
    internal class ErrorRegistry : IErrorRegistry, IStartupLogProvider, IErrorProvider
    {
        /// <summary>
        /// Once 10000 entries exist, every Register is dropped, including replacements for a known
        /// source. Hide does nothing after 100 sources have been hidden.
        /// </summary>
        private const int MaxItems = 10000;
        private const int MaxHiddenItems = 100;

        public IModelCollection<ErrorEntry> ErrorsCollection { get; private set; }

        private Dictionary<object, ErrorEntry> _entries = new Dictionary<object, ErrorEntry>();
        private readonly Queue<object> _hiddenErrorsSources = new Queue<object>();

        private object _syncObject = new object();
        private ILogger _logger;

        private int _sequenceNumber;
        private bool _isPaused;

        public ErrorRegistry(IModelCollection<ErrorEntry> collection)
        {
            ErrorsCollection = collection;
        }

        public ILogger Log
        {
            get
            {
                return _logger;
            }

            // Setting the logger replays every current entry, so errors registered during startup
            // still reach the log.
            set
            {
                lock (_syncObject)
                {
                    _logger = value;
                    LogStartupErrors();
                }
            }
        }

        public string Content
        {
            get
            {
                lock (_syncObject)
                {
                    return string.Join(Environment.NewLine, _entries.Values);
                }
            }
        }

        public bool IsPaused
        {
            get { return _isPaused; }
            set
            {
                if (_isPaused != value)
                {
                    _isPaused = value;
                }
            }
        }

        /// <summary>
        /// A null sourceId gets a fresh Guid, so each such call creates a separate entry that the
        /// caller holds no key to unregister.
        /// </summary>
        public void Register(object sourceId, string message, object payload = null, ErrorTypes type = ErrorTypes.ValueWarning | ErrorTypes.ConfigFile, IErrorContext context = null, [CallerMemberName] string methodName = null)
        {
            if (sourceId == null)
            {
                sourceId = Guid.NewGuid();
            }
            ILogger logger;

            lock (_syncObject)
            {
                if( _entries.Count < MaxItems)
                {
                    if (!_hiddenErrorsSources.Contains(sourceId))
                    {
                        // The sequence number advances only when an entry is actually stored, so
                        // it orders the stored errors.
                        var error = new ErrorEntry(sourceId, message, payload, type, context, methodName, _sequenceNumber++);
                        ErrorEntry toBeRemoved;


                        // The old entry for the same source leaves the collection before the new
                        // one is added, keeping one visible entry per source.
                        if(_entries.TryGetValue( sourceId, out toBeRemoved))
                        {
                            ErrorsCollection.Remove(toBeRemoved);
                        }
                        
                        ErrorsCollection.Add(error);
                        _entries[sourceId] = error;

                        // This callback runs while the lock is held.
                        error.Context?.ErrorRegisteredAction?.Invoke();
                    }
                }
                else if (_logger != null)
                {
                    _logger.Warn("Maximum number of items reached");
                }

                // The logger is copied under the lock so that logging can run outside it.
                logger = _logger;
            }

            // Logging is skipped only when type equals exactly this flag combination. The
            // Information flag selects Info and anything else selects Error, and an exception
            // payload is passed along.
            if (logger != null && type != ( ErrorTypes.SearchResult | ErrorTypes.None | ErrorTypes.InternalError))
            {
                var exception = payload as Exception;
                if (exception != null)
                {
                    if (type.HasFlag(ErrorTypes.Information))
                    {
                        logger.Info(exception, message);
                    }
                    else
                    {
                        logger.Error(exception, message);
                    }
                }
                else
                {
                    if (type.HasFlag(ErrorTypes.Information))
                    {
                        logger.Info(message);
                    }
                    else
                    {
                        logger.Error(message);
                    }
                }
            }
        }

        public void Unregister(object sourceId)
        {
            UnregisterInternal(sourceId);
        }

        /// <summary>
        /// An entry flagged DoNotHide is removed but its source is not blocked. A source with no
        /// current entry is still blocked. The removal callback fires only when an entry existed
        /// and has a context.
        /// </summary>
        public void Hide(object sourceId)
        {
            lock (_syncObject)
            {
                if (_hiddenErrorsSources.Count < MaxHiddenItems)
                {
                    var error = UnregisterInternal(sourceId);
                    if (error == null || !error.Type.HasFlag(ErrorTypes.DoNotHide))
                    {
                        _hiddenErrorsSources.Enqueue(sourceId);
                    }
                    error?.Context?.ErrorRemovedAction?.Invoke();
                }
                else if (_logger != null)
                {
                    _logger.Warn("Maximum number of hidden errors reached");
                }
            }
        }

        private ErrorEntry UnregisterInternal(object sourceId)
        {
            ErrorEntry error = null;
            // Entering this lock again from Hide works because C# lock is reentrant on the same
            // thread.
            lock (_syncObject)
            {
                if (_entries.TryGetValue(sourceId, out error))
                {
                    _entries.Remove(sourceId);
                    ErrorsCollection.Remove(error);
                }
            }

            return error;
        }
        
        /// <summary>
        /// Runs under the lock from the Log setter. Every entry is logged at Error level whatever
        /// its type, and exception payloads are passed along.
        /// </summary>
        private void LogStartupErrors()
        {
            _entries.Values.ForEach(s =>
            {
                var error = s.Payload as Exception;
                if (error != null)
                {
                    _logger.Error(error, s.Message);
                }
                else
                {
                    _logger.Error(s.Message);
                }
            });
        }
    }
}
