/*
 * Keeps user preference strings in memory by key, loading them once at construction from a JSON
 * file that stays open for the object's lifetime and is written back on Close. Get, Set and
 * ClearAll take one shared lock; Flush and Dispose do not. A FoundationException while reading is
 * registered and leaves an empty preference set instead of being thrown.
 */
using System;
using System.IO;
using Ixdalin.ST.SystemsDesigner.Foundation.Imp.TextResources;
using Newtonsoft.Json.Linq;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp
{
  /// <summary>
  ///   This class implements a configuration provider based on <see cref="IStreamSerializer" />.
  ///   User settings are serialized to file <value>UserPreferences.json</value>.
  ///   In contrast to <see cref="ConfigurationProvider" /> this class is synchronized for parallel access.
  /// </summary>
  internal sealed class UserPreferences : IUserPreferences
  {
    #region Constants

    private const string FileName = "UserPreferences.json";

    #endregion

    #region Fields

    private UserPreferenceData _data;
    private IStreamSerializer _serializer;
    private IErrorRegistry _errors;
    private Stream _stream;
    /// <summary>
    /// Guards every access to _data.Values from Get, Set and ClearAll.
    /// </summary>
    private object _syncObject = new object();

    #endregion


    #region Creation

    public UserPreferences(IStreamSerializer serializer, IFileService fileService, IErrorRegistry errors)
    {
      _serializer = serializer;
      _errors = errors;
      try {
        _stream = fileService.Create(FileName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
        _data = serializer.Deserialize<UserPreferenceData>(_stream);
      }
      catch (FoundationException e) {
        _errors.Register(this, Resources.FailedToReadUserPreferences, e, ErrorTypes.Error | ErrorTypes.Read, null);
      }
      finally {
        // Runs in finally so that after a failed or empty read, a null _data or null Values is
        // replaced and Get and Set have a dictionary to use.
        if (_data == null || _data.Values == null) {
          _data = new UserPreferenceData();
        }
      }
    }

    #endregion


    #region IUserPreferences

    ///<inheritdoc />
    public string Get(string key)
    {
      lock (_syncObject) {
        if (_data.Values.TryGetValue(key, out JRaw value)) {
          return value.ToString();
        }
      }

      return null;
    }

    ///<inheritdoc />
    public void Set(string key, string value)
    {
      lock (_syncObject) {
        // JRaw holds the string as raw JSON, so it is written to the file verbatim rather than as
        // a quoted string.
        _data.Values[key] = new JRaw(value);
      }
    }

    public void ClearAll()
    {
      lock (_syncObject) {
        _data.Values.Clear();
      }
    }

    #endregion

    #region IDisposable

    ///<inheritdoc />
    public void Close()
    {
      // Flush must come first: Dispose closes and nulls _stream, after which Flush writes nothing.
      Flush();
      Dispose();
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    private void Flush()
    {
      if (_stream != null) {
        try {
          _serializer.Serialize(_stream, _data, true);
        }
        catch (StreamSerializerException e) {
          _errors.Register(this, Resources.FailedToWriteUserPreferences, e, ErrorTypes.Error | ErrorTypes.Write, null);
        }
      }
    }

    private void Dispose(bool disposing)
    {
      if (disposing && _stream != null) {
        _stream.Close();
        // Nulling the stream makes a second Dispose harmless.
        _stream = null;
      }
    }

    #endregion
  }
}
