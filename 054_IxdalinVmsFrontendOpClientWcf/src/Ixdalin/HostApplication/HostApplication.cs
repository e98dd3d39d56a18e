// Host-application API of the operator client: the application's start/stop life cycle and the user
// preferences store (typed key/value entries) that the clients read and write.
using System;
using System.Collections.Generic;

namespace Ixdalin.HostApplication.ApiHost
{
    public enum ApplicationStatus
    {
        Starting,
        Started,
        Stopping,
        Stopped
    }

    public class ApplicationStopEventArgs : EventArgs
    {
        public ApplicationStopEventArgs(bool isRestart)
        {
            IsRestart = isRestart;
        }

        public bool IsRestart { get; }
    }

    /// <summary>The running operator client application (handed in by the host).</summary>
    public interface IApplication
    {
        ApplicationStatus Status { get; }

        event EventHandler Started;

        event EventHandler<ApplicationStopEventArgs> Stopping;
    }
}

namespace Ixdalin.HostApplication.Api
{
    /// <summary>
    /// A store of preference entries by key; values of any serializable type.
    /// </summary>
    public class UserPreferences
    {
        private readonly Dictionary<string, object> entries = new Dictionary<string, object>();

        public object this[string key]
        {
            get { lock (entries) { return entries.TryGetValue(key, out var value) ? value : null; } }
            set { lock (entries) { entries[key] = value; } }
        }

        public bool TryGetValue(string key, out object value)
        {
            lock (entries)
            {
                return entries.TryGetValue(key, out value);
            }
        }

        public IDictionary<string, object> GetEntries()
        {
            lock (entries)
            {
                return new Dictionary<string, object>(entries);
            }
        }

        public UserPreferencesAccessor<Guid> OfTypeGuid()
        {
            return new UserPreferencesAccessor<Guid>(this);
        }

        public UserPreferencesAccessor<string> OfTypeString()
        {
            return new UserPreferencesAccessor<string>(this);
        }
    }

    /// <summary>
    /// Typed view on a <see cref="UserPreferences"/> store; a missing entry or one of another type reads as the default given.
    /// </summary>
    public class UserPreferencesAccessor<T>
    {
        private readonly UserPreferences preferences;

        public UserPreferencesAccessor(UserPreferences preferences)
        {
            this.preferences = preferences ?? throw new ArgumentNullException(nameof(preferences));
        }

        public T this[string key, T defaultValue]
        {
            get { return preferences.TryGetValue(key, out var value) && value is T typed ? typed : defaultValue; }
        }

        public T this[string key]
        {
            get { return this[key, default(T)]; }
            set { preferences[key] = value; }
        }
    }
}
