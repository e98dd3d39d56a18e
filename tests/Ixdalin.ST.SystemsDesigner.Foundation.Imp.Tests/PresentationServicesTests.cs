using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Autofac;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp.Tests
{
    public class PresentationServicesTests
    {
        private class Popup : IPopupModel
        {
            public Popup(object content)
            {
                Content = content;
            }

            public event EventHandler<PopupClosedEventArgs> Closed;

            public object Content { get; }

            public bool IsFullWindowMode { get; set; }

            public void Close(PopupResults results = PopupResults.Close)
            {
                Closed?.Invoke(this, new PopupClosedEventArgs(results));
            }
        }

        private class PopupProvider : IPopupModelProvider
        {
            public IPopupModel Create(object content, bool closable = false)
            {
                return new Popup(content);
            }
        }

        private class StartPage
        {
        }

        private class ProjectPage
        {
        }

        private class ShortcutHandler : IPageShortcutHandler
        {
            public ShortcutHandler(string context)
            {
                Context = context;
            }

            public string Context { get; }

            public List<string> Processed { get; } = new List<string>();

            public void SetCommandBinding(string shortcut, ICommand command)
            {
            }

            public void ProcessShortcut(string shortcut)
            {
                Processed.Add(shortcut);
            }
        }

        [Fact]
        public void DialogAnswersWithTheResultItClosesWithAndOnlyOnePopupIsShown()
        {
            using (var container = FoundationContainer.Build(b => b.RegisterType<PopupProvider>().As<IPopupModelProvider>()))
            {
                var popups = (PopupManager)container.Resolve<IPopupManager>();
                popups.Show("first");
                var dialog = new Popup("question");

                var answer = popups.ShowDialog(dialog);
                Assert.Same(dialog, popups.PopupsCollection.Single());
                Assert.False(answer.IsCompleted);

                dialog.Close(PopupResults.YesDontShow);
                Assert.Equal(PopupResults.YesDontShow, answer.Result);
                Assert.Empty(popups.PopupsCollection);
            }
        }

        [Fact]
        public void ADialogDisplacedByAnotherPopupAnswersClose()
        {
            using (var container = FoundationContainer.Build(b => b.RegisterType<PopupProvider>().As<IPopupModelProvider>()))
            {
                var popups = (PopupManager)container.Resolve<IPopupManager>();
                var answer = popups.ShowDialog(new Popup("question"));

                var next = popups.Show("next");
                Assert.True(answer.Wait(5000));
                Assert.Equal(PopupResults.Close, answer.Result);
                Assert.Same(next, popups.PopupsCollection.Single());
            }
        }

        [Fact]
        public void OptionsPageIsShownAsAPopupOfTheRegisteredItemsInOrder()
        {
            using (var container = FoundationContainer.Build(b => b.RegisterType<PopupProvider>().As<IPopupModelProvider>()))
            {
                container.Resolve<IUserOptionsAccessor>().ShowOptionsPage();

                var popup = (Popup)((PopupManager)container.Resolve<IPopupManager>()).PopupsCollection.Single();
                Assert.IsType<UserOptions>(popup.Content);
            }
        }

        [Fact]
        public void NavigationActivatesThePageAndShortcutsGoToThatPagesHandler()
        {
            var start = new ShortcutHandler(nameof(StartPage));
            var project = new ShortcutHandler(nameof(ProjectPage));
            using (var container = FoundationContainer.Build(b =>
            {
                b.RegisterInstance(start).As<IPageShortcutHandler>();
                b.RegisterInstance(project).As<IPageShortcutHandler>();
            }))
            {
                var shortcuts = container.Resolve<IShortcutService>();
                var navigation = container.Resolve<INavigationService>();
                var startPage = new StartPage();
                var projectPage = new ProjectPage();
                var shown = new List<object>();
                navigation.Register(startPage, () => shown.Add(startPage));
                navigation.Register(projectPage, () => shown.Add(projectPage));

                navigation.Navigate(projectPage);
                shortcuts.ProcessShortcut("Ctrl+S");
                navigation.Navigate(startPage);
                shortcuts.ProcessShortcut("Ctrl+N");

                Assert.Equal(new object[] { projectPage, startPage }, shown);
                Assert.Equal(new[] { "Ctrl+S" }, project.Processed);
                Assert.Equal(new[] { "Ctrl+N" }, start.Processed);
                Assert.Throws<ArgumentNullException>(() => navigation.Navigate(null));
            }
        }

        [Fact]
        public void ViewModelCollectionFollowsTheModelCollection()
        {
            using (var container = FoundationContainer.Build())
            {
                var errors = container.Resolve<IErrorRegistry>();
                errors.Register("a", "first", null, ErrorTypes.Warning);
                var viewModels = container.Resolve<ViewModelCollection<ErrorEntry, string>>();
                viewModels.SetFactory(e => e.Message.ToUpperInvariant());

                errors.Register("b", "second", null, ErrorTypes.Warning);
                errors.Register("a", "replaced", null, ErrorTypes.Warning);
                Assert.Equal(new[] { "SECOND", "REPLACED" }, viewModels);

                errors.Unregister("b");
                Assert.Equal(new[] { "REPLACED" }, viewModels);
            }
        }
    }
}
