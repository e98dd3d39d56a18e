/*
 * Builds the updates side tab once, at construction, from the update service's current updates.
 * The tab is visible, and selected by default, only when at least one entry results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ixdalin.ST.SystemsDesigner.Common.Application.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Common.Updater;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI;

internal class UpdatesViewModel : ISideContentItem
{
    private readonly IUpdateService _service;
    private readonly IUpdatesFactory _updatesFactory;

    public UpdatesViewModel(IUpdateService service, IUpdatesFactory updatesFactory)
    {
        _service = service;
        _updatesFactory = updatesFactory;
        InitItems();
    }

    public string Header => Resources.UpdatesTabHeader;

    public string Id => "UpdatesTabItem";

    public IEnumerable<object> Items { get; private set; }

    public bool IsVisible => Items.Any();

    public bool SelectedByDefault => IsVisible;

    private void InitItems()
    {
        List<UpdateDataDTO> selectedUpdates = new List<UpdateDataDTO>();

        // Check whether newer app version is available
        Version currentVersion = Assembly.GetExecutingAssembly().GetName().Version;
        // Version strings are compared with Version.Parse, so the highest one wins: 2.10.0 sorts
        // above 2.9.0, which plain string order would not do. That one is kept only if it is newer
        // than the running assembly's version.
        UpdateDataDTO newVersion = _service.Updates
            .Where(u => u.Type == UpdateType.NewVersion)
            .OrderBy(u => Version.Parse(u.Version)).LastOrDefault();

        if (newVersion != null && Version.Parse(newVersion.Version) > currentVersion)
        {
            selectedUpdates.Add(newVersion);
        }

        // All other updates (no Version check)
        selectedUpdates.AddRange(_service.Updates.Where(u => u.Type != UpdateType.NewVersion));

        Items = selectedUpdates.Select(_updatesFactory.CreateUpdateEntry).ToList();
    }
}
