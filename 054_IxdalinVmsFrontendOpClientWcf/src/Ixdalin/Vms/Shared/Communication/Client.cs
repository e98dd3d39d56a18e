// Client framework of the VMS web services: one channel per session, calls that throw or report failure,
// session renewal after a communication failure, and the client that caches the session.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.Utilities;
using log4net;

namespace Ixdalin.Vms.Shared.Communication.Client
{
    /// <summary>
    /// Thrown by a session whose client is disabled.
    /// </summary>
    [Serializable]
    public class ClientDisabledException : InvalidOperationException
    {
        public ClientDisabledException()
            : base("The client is disabled.")
        {
        }
    }

    public interface ISession<T>
    {
        /// <summary>Changes whenever the session had to open a new channel.</summary>
        long ChannelId { get; }

        string LogId { get; }

        bool IsSessionValid { get; }

        TResult CallOperation<TResult>(Func<T, TResult> operation);

        void CallOperation(Action<T> operation);

        Task<TResult> CallOperationAsync<TResult>(Func<T, Task<TResult>> operation);

        Task CallOperationAsync(Func<T, Task> operation);

        /// <summary>Calls with an outgoing message header named contextKey holding contextValue.</summary>
        Task<TResult> CallOperationWithContextAsync<TResult>(Func<T, Task<TResult>> operation, string contextKey, string contextValue);

        bool TryCallOperation(Action<T> operation);

        bool TryCallOperation<TResult>(Func<T, TResult> operation, out TResult result);

        bool TryCallOperation<TResult>(Func<T, TResult> operation, TResult initAndReturnOnFailure, out TResult result);

        Task<bool> TryCallOperationAsync(Func<T, Task> operation);

        Task<(TResult Result, bool Success)> TryCallOperationAsync<TResult>(Func<T, Task<TResult>> operation, TResult initAndReturnOnFailure = default);

        /// <summary>Awaits the operation's task; on failure the given task comes back.</summary>
        Task<(Task Result, bool Success)> TryCallOperationAsync(Func<T, Task> operation, Task initAndReturnOnFailure);

        void CloseOrAbortChannelAsynchronously();
    }

    public interface IClient<T>
    {
        ISession<T> Session { get; }

        bool IsClientEnabled { get; set; }

        bool IsUsingAuthentication { get; }

        /// <summary>Drops the cached session; the next <see cref="Session"/> opens a new one.</summary>
        void RequestNewSession();

        /// <summary>Drops the cached session and closes its channel on a worker thread.</summary>
        void CloseCachedSessionAsynchronously();
    }

    /// <summary>
    /// Where a session gets its channels from.
    /// </summary>
    public interface IChannelSource<T>
    {
        T CreateChannel();
    }

    /// <summary>
    /// A session: at most one channel at a time. A call that fails with a communication error (other than a fault
    /// the service declared) or a timeout aborts the channel, so the next call opens a new one.
    /// </summary>
    public class Session<T> : ISession<T>
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(Session<T>));
        private static long lastChannelId;
        private readonly IChannelSource<T> channelSource;
        private readonly Func<bool> isClientEnabled;
        private readonly object channelLock = new object();
        private T channel;
        private bool closed;

        public Session(IChannelSource<T> channelSource, Func<bool> isClientEnabled, string logId)
        {
            this.channelSource = channelSource ?? throw new ArgumentNullException(nameof(channelSource));
            this.isClientEnabled = isClientEnabled ?? (() => true);
            LogId = logId;
        }

        public long ChannelId { get; private set; }

        public string LogId { get; }

        public bool IsSessionValid
        {
            get { lock (channelLock) { return !closed; } }
        }

        private T GetChannel()
        {
            if (!isClientEnabled())
            {
                throw new ClientDisabledException();
            }

            lock (channelLock)
            {
                if (closed)
                {
                    throw new ObjectDisposedException(LogId, "The session is closed.");
                }

                var communicationObject = channel as ICommunicationObject;
                if (channel == null || (communicationObject != null && communicationObject.State != CommunicationState.Opened && communicationObject.State != CommunicationState.Created))
                {
                    Abort(channel);
                    channel = channelSource.CreateChannel();
                    ChannelId = Interlocked.Increment(ref lastChannelId);
                }

                return channel;
            }
        }

        private void OnFailure(T failedChannel, Exception exception)
        {
            if (exception is FaultException || !(exception is CommunicationException || exception is TimeoutException))
            {
                return;
            }

            lock (channelLock)
            {
                if (ReferenceEquals(channel, failedChannel))
                {
                    channel = default(T);
                }
            }

            Abort(failedChannel);
        }

        private static void Abort(T oldChannel)
        {
            try
            {
                (oldChannel as ICommunicationObject)?.Abort();
            }
            catch (Exception ex) when (!ex.IsCritical())
            {
                Logger.Debug("Abort of a channel failed.", ex);
            }
        }

        public TResult CallOperation<TResult>(Func<T, TResult> operation)
        {
            var current = GetChannel();
            try
            {
                return operation(current);
            }
            catch (Exception ex)
            {
                OnFailure(current, ex);
                throw;
            }
        }

        public void CallOperation(Action<T> operation)
        {
            CallOperation<object>(c => { operation(c); return null; });
        }

        public async Task<TResult> CallOperationAsync<TResult>(Func<T, Task<TResult>> operation)
        {
            var current = GetChannel();
            try
            {
                return await operation(current).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                OnFailure(current, ex);
                throw;
            }
        }

        public Task CallOperationAsync(Func<T, Task> operation)
        {
            return CallOperationAsync<object>(async c => { await operation(c).ConfigureAwait(false); return null; });
        }

        public Task<TResult> CallOperationWithContextAsync<TResult>(Func<T, Task<TResult>> operation, string contextKey, string contextValue)
        {
            return CallOperationAsync(c =>
            {
                var contextChannel = c as IContextChannel;
                if (contextChannel == null)
                {
                    return operation(c);
                }

                // The header is added when the message is created, so the scope may end before the reply arrives.
                using (new OperationContextScope(contextChannel))
                {
                    OperationContext.Current.OutgoingMessageHeaders.Add(MessageHeader.CreateHeader(contextKey, "urn:ixdalin:vms:context", contextValue));
                    return operation(c);
                }
            });
        }

        public bool TryCallOperation(Action<T> operation)
        {
            return TryCallOperation<object>(c => { operation(c); return null; }, out _);
        }

        public bool TryCallOperation<TResult>(Func<T, TResult> operation, out TResult result)
        {
            return TryCallOperation(operation, default(TResult), out result);
        }

        public bool TryCallOperation<TResult>(Func<T, TResult> operation, TResult initAndReturnOnFailure, out TResult result)
        {
            result = initAndReturnOnFailure;
            try
            {
                result = CallOperation(operation);
                return true;
            }
            catch (Exception ex) when (!ex.IsCritical())
            {
                LogFailure(ex);
                result = initAndReturnOnFailure;
                return false;
            }
        }

        public async Task<bool> TryCallOperationAsync(Func<T, Task> operation)
        {
            try
            {
                await CallOperationAsync(operation).ConfigureAwait(false);
                return true;
            }
            catch (Exception ex) when (!ex.IsCritical())
            {
                LogFailure(ex);
                return false;
            }
        }

        public async Task<(TResult Result, bool Success)> TryCallOperationAsync<TResult>(Func<T, Task<TResult>> operation, TResult initAndReturnOnFailure = default)
        {
            try
            {
                return (await CallOperationAsync(operation).ConfigureAwait(false), true);
            }
            catch (Exception ex) when (!ex.IsCritical())
            {
                LogFailure(ex);
                return (initAndReturnOnFailure, false);
            }
        }

        public async Task<(Task Result, bool Success)> TryCallOperationAsync(Func<T, Task> operation, Task initAndReturnOnFailure)
        {
            try
            {
                var result = await CallOperationAsync(async c =>
                {
                    var task = operation(c);
                    await task.ConfigureAwait(false);
                    return task;
                }).ConfigureAwait(false);
                return (result, true);
            }
            catch (Exception ex) when (!ex.IsCritical())
            {
                LogFailure(ex);
                return (initAndReturnOnFailure, false);
            }
        }

        public void CloseOrAbortChannelAsynchronously()
        {
            T oldChannel;
            lock (channelLock)
            {
                closed = true;
                oldChannel = channel;
                channel = default(T);
            }

            if (oldChannel != null)
            {
                Task.Run(() => CloseOrAbort(oldChannel));
            }
        }

        private static void CloseOrAbort(T oldChannel)
        {
            var communicationObject = oldChannel as ICommunicationObject;
            if (communicationObject == null)
            {
                return;
            }

            try
            {
                if (communicationObject.State == CommunicationState.Opened)
                {
                    communicationObject.Close(TimeSpan.FromSeconds(5));
                    return;
                }
            }
            catch (Exception ex) when (!ex.IsCritical())
            {
                Logger.Debug("Close of a channel failed; aborting it.", ex);
            }

            Abort(oldChannel);
        }

        private void LogFailure(Exception ex)
        {
            if (ex is ClientDisabledException)
            {
                Logger.DebugFormat("[{0}] Operation was called while the client was disabled.", LogId);
            }
            else
            {
                Logger.DebugFormat("[{0}] Call failed with {1}: {2}", LogId, ex.GetType().Name, ex.Message);
            }
        }
    }

    /// <summary>
    /// Caches one session at a time over a channel source.
    /// </summary>
    public class Client<T> : IClient<T>
    {
        private readonly IChannelSource<T> channelSource;
        private readonly string logId;
        private readonly object sessionLock = new object();
        private Session<T> session;
        private volatile bool isClientEnabled = true;

        public Client(IChannelSource<T> channelSource, bool isUsingAuthentication, string logId)
        {
            this.channelSource = channelSource ?? throw new ArgumentNullException(nameof(channelSource));
            IsUsingAuthentication = isUsingAuthentication;
            this.logId = logId ?? typeof(T).Name;
        }

        public ISession<T> Session
        {
            get
            {
                lock (sessionLock)
                {
                    return session ?? (session = new Session<T>(channelSource, () => isClientEnabled, logId));
                }
            }
        }

        public bool IsClientEnabled
        {
            get { return isClientEnabled; }
            set { isClientEnabled = value; }
        }

        public bool IsUsingAuthentication { get; }

        public void RequestNewSession()
        {
            CloseCachedSessionAsynchronously();
        }

        public void CloseCachedSessionAsynchronously()
        {
            Session<T> old;
            lock (sessionLock)
            {
                old = session;
                session = null;
            }

            old?.CloseOrAbortChannelAsynchronously();
        }
    }
}
