/*
 * Backs the start page. It holds recent projects, errors, the ordered side panels, and the exit
 * and options commands, all wired in the constructor from injected services. Side content items
 * arrive as lazy parts and are sorted by their Order metadata. The page-shortcut handler is the
 * one whose Name metadata equals this class's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Ixdalin.ST.SystemsDesigner.Common.Projects.UI;
using Ixdalin.ST.SystemsDesigner.Common.UI;
using Ixdalin.ST.SystemsDesigner.Common.UI.ErrorHandling;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI;

internal class StartViewModel
{
    private const string PageShortcutName = nameof(StartViewModel);
    private readonly ILogger _logger;

    public StartViewModel(RecentProjectsViewModel projects, ErrorsViewModel errors, INavigationService navigation,
        IEnumerable<Lazy<IPageShortcutHandler, NamedMetadata>> pageShortcutHandlers, IUserOptionsAccessor userOptionsService,
        IEnumerable<Lazy<ISideContentItem, OrderedMetadata>> sideContentItems, ILogger logger)
    {
        _logger = logger;
        Projects = projects;
        // Registers the projects view model with navigation, together with a callback that
        // navigates back to this start page.
        navigation.Register(projects, () => navigation.Navigate(this));

        Exit = new DelegateCommand(() =>
        {
            _logger.UserAction("Exit");
            System.Windows.Application.Current.MainWindow.Close();
        });

        ShowUserOptions = new DelegateCommand(() =>
        {
            _logger.UserAction("Show user options");
            userOptionsService.ShowOptionsPage();
        });

        SideContentItems = sideContentItems.OrderBy(l => l.Metadata.Order).Select(l => l.Value).ToList();

        // Picks the first item flagged SelectedByDefault, or the lowest-ordered item when none is
        // flagged; with orders 1 and 2 where only order 2 is flagged, order 2 is selected.
        SelectedSideContentItem = SideContentItems.FirstOrDefault(item => item.SelectedByDefault) ?? SideContentItems.First();

        Errors = errors;

        PageShortcutHandler = pageShortcutHandlers.FirstOrDefault(lazy => lazy.Metadata.Name == PageShortcutName).Value;
    }

    public RecentProjectsViewModel Projects { get; private set; }
    public List<ISideContentItem> SideContentItems { get; private set; }
    public ISideContentItem SelectedSideContentItem { get; set; }
    public ErrorsViewModel Errors { get; private set; }

    public DelegateCommand Exit { get; private set; }

    public DelegateCommand ShowUserOptions { get; private set; }
    public IPageShortcutHandler PageShortcutHandler { get; }
}
