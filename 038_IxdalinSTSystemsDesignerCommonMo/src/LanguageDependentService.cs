namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp;

using System;

/// <summary>
/// Provides a basic way to use the <see cref="ILanguageService"/>.
/// Don't forget to call the base implementation if you overwrite <see cref="Dispose(bool)"/>.
/// </summary>
internal abstract class LanguageDependentService : IDisposable
{
    /// <summary>
    /// Subclasses keep the language service for use in their handler. The subscription is tied to
    /// this instance's lifetime.
    /// </summary>
    protected readonly ILanguageService _languageService;

    /// <summary>
    /// Is used to mark the object as disposed.
    /// </summary>
    protected bool _disposed;

    /// <summary>
    /// The typical event handler for changes in the language setting.
    /// </summary>
    /// <param name="sender">The sender. Optional.</param>
    /// <param name="e">The arguments.</param>
    protected abstract void OnLanguageChanged(object sender, EventArgs e);

    /// <summary>
    /// Initializes a new instance of the <see cref="LanguageDependentService"/> class.
    /// </summary>
    /// <param name="languageService">The language service.</param>
    protected LanguageDependentService(ILanguageService languageService)
    {
        _languageService = languageService;
        // The service keeps a reference to this object until Dispose unsubscribes, so an
        // undisposed instance stays alive and keeps receiving events.
        _languageService.LanguageChangeEvent += OnLanguageChanged;
    }

    /// <summary>
    /// Dispose the object.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
    }

    /// <summary>
    /// Dispose the object.
    /// </summary>
    /// <param name="disposing">if <c>true</c> all resources should be disposed; otherwise an internal item allocated somewhere.</param>
    protected virtual void Dispose(bool disposing)
    {
        // The flag makes repeated Dispose calls harmless, so the handler is removed only once.
        if (!_disposed)
        {
            if (disposing)
            {
                // Unsubscribes only on explicit disposal, never when disposing is false.
                _languageService.LanguageChangeEvent -= OnLanguageChanged;
            }

            _disposed = true;
        }
    }
}
