/*
 * Hands out unique temporary file paths, tracks them, and deletes them later. The tracked list is
 * loaded from configuration at construction and written back on Dispose, so paths left from one
 * run can be cleaned by Check at the next startup. Tracking and cleaning share one lock, so adding
 * a path waits while a clean runs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixdalin.ST.SystemsDesigner.Common.Application.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Common.Updater;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI;

internal class TempFilesService : ITempFilesService, ITempFileProvider, IStartupChecker, IDisposable
{
    protected bool _disposed;

    private const string TempFilesConfigKey = "TemporaryFiles";
    private readonly IConfiguration _config;
    private readonly IErrorRegistry _errors;
    private readonly List<string> _tempFiles;
    private readonly object _sync = new object();

    public TempFilesService(IConfiguration config, IErrorRegistry errors)
    {
        _config = config;
        _errors = errors;
        _tempFiles = _config.Get<List<string>>(TempFilesConfigKey);
    }

    public string GetTempFileName(string fileNameFormat)
    {
        string tempPath = "";
        try
        {
            tempPath = System.IO.Path.GetTempPath();
        }
        catch (System.Security.SecurityException ex)
        {
            _errors.Register(this, Resources.TempPathSecurityException, ex, ErrorTypes.Error | ErrorTypes.Log);
            return null;
        }

        // The GUID fills placeholder {0} in fileNameFormat, so a format such as setup_{0}.exe
        // gives a unique name inside the temp folder.
        string file = System.IO.Path.Combine(tempPath, string.Format(fileNameFormat, Guid.NewGuid()));

        TrackFile(file);
        return file;
    }

    public Task CleanTempFilesAsync()
    {
        return Task.Run(() =>
        {
            lock (_sync)
            {
                // Loops over a copy because entries are removed from the list inside the loop. A
                // path whose deletion throws is logged and stays tracked, so the next clean tries
                // it again.
                foreach (string file in _tempFiles.ToArray())
                {
                    try
                    {
                        System.IO.File.Delete(file);
                        _tempFiles.Remove(file);
                    }
                    catch (Exception ex)
                    {
                        _errors.Log.Error(ex, string.Format(Resources.TempFileRemovingFail, file));
                    }
                }
            }
        });
    }

    public void TrackFile(string path)
    {
        lock (_sync)
        {
            _tempFiles.Add(path);
        }
    }

    public async Task<bool> Check()
    {
        // Starts the clean without waiting for it and logs only if the task faults; the check
        // reports success either way.
        CleanTempFilesAsync().ContinueWith(t => _errors.Log.Error(t.Exception), TaskContinuationOptions.OnlyOnFaulted);

        return await Task.FromResult(true);
    }

    public void Dispose()
    {
        Dispose(true);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            _disposed = true;

            if (disposing)
            {
                _config.Set(_tempFiles, TempFilesConfigKey);
            }
        }
    }
}
