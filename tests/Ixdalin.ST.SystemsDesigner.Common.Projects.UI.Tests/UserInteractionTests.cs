using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.UI;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Xunit;
using IProgressReporter = Ixdalin.ST.SystemsDesigner.Foundation.IProgressReporter;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects.UI.Tests
{
    /// <summary>
    /// The user-interaction popups of the project commands, with the modules joined as the
    /// desktop app joins them (Foundation.Imp, Projects.Imp, and the popup parts of Common.UI and Projects.UI): the popup
    /// appears in the popup manager's collection and the test answers it as the user would.
    /// </summary>
    public sealed class UserInteractionTests
    {
        [Fact]
        public async Task SaveBeforeClosingOffersYesNoCancelAndReturnsTheAnswer()
        {
            using (var container = Build())
            {
                var service = container.Resolve<IUserInteractionService>();
                var popups = container.Resolve<IPopupManager>().PopupsCollection;

                var answer = service.SaveProjectBeforeClosing("Hotel");
                var popup = Assert.IsType<ConfirmationPopup>(Assert.Single(popups));
                Assert.Equal(new[] { PopupResults.Yes, PopupResults.No, PopupResults.Cancel }, popup.Buttons);
                Assert.Contains("Hotel", popup.Question);
                Assert.False(popup.CanDontShowAgain);

                popup.ButtonCommand.Execute(PopupResults.No);

                Assert.Equal(PromptResult.No, await answer);
                Assert.Empty(popups);
            }
        }

        [Fact]
        public async Task ClosingTheConfirmationWithoutAnAnswerCancels()
        {
            using (var container = Build())
            {
                var service = container.Resolve<IUserInteractionService>();
                var answer = service.DeleteProjectConfirmation("Hotel");

                ((ConfirmationPopup)container.Resolve<IPopupManager>().PopupsCollection.Single()).CloseCommand.Execute(null);

                Assert.Equal(PromptResult.Cancel, await answer);
            }
        }

        [Fact]
        public async Task AConfirmationAnsweredWithDontShowAgainIsNotAskedAgain()
        {
            using (var container = Build())
            {
                var service = container.Resolve<IUserInteractionService>();
                var popups = container.Resolve<IPopupManager>().PopupsCollection;
                var id = "Export" + Guid.NewGuid().ToString("N");

                var first = service.GetUserConfirmation("The drawing is large.", "Save it?", id);
                var popup = (ConfirmationPopup)popups.Single();
                Assert.Equal(new[] { PopupResults.Save, PopupResults.DontSave }, popup.Buttons);
                Assert.True(popup.CanDontShowAgain);
                popup.DontShowAgain = true;
                popup.ButtonCommand.Execute(PopupResults.Save);
                Assert.True(await first);

                Assert.True(await service.GetUserConfirmation("The drawing is large.", "Save it?", id));
                Assert.Empty(popups);
            }
        }

        [Fact]
        public async Task TheProgressPopupFollowsTheOperationAndClosesWhenItCompletes()
        {
            using (var container = Build())
            {
                var popups = container.Resolve<IPopupManager>().PopupsCollection;
                var reporter = container.Resolve<IUserInteractionService>().CreateProgressPopup();
                var popup = Assert.IsType<ProgressPopup>(Assert.Single(popups));
                var closed = new TaskCompletionSource<PopupResults>();
                popup.Closed += (s, e) => closed.TrySetResult(e.Results);

                reporter.Start(4);
                reporter.ItemsProcessed();
                Assert.Equal(25, popup.Percentage);
                popup.CancelCommand.Execute(null);
                Assert.True(reporter.IsCancellationRequested);

                reporter.Complete(false);

                Assert.Equal(PopupResults.Cancel, await closed.Task);
                Assert.Empty(popups);
            }
        }

        [Fact]
        public void AMultiOperationReporterWeighsItsPartsAndPassesOnCancellation()
        {
            var factory = new ProgressReporterFactory();
            var load = factory.CreateProgressReporter("load");
            var draw = factory.CreateProgressReporter("draw");
            var all = factory.CreateMultiOperationProgressReporter(new Dictionary<IProgressReporter, double> { { load, 1 }, { draw, 3 } });

            load.Start(2);
            load.ItemsProcessed(2);
            draw.Start(10);
            draw.ItemsProcessed(6);

            Assert.Equal(70, all.Percentage);
            Assert.Equal("draw", all.OperationDescription);

            all.RequestCancellation();
            Assert.True(load.IsCancellationRequested && draw.IsCancellationRequested);
        }

        private static IContainer Build()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new Foundation.Imp.Module());
            builder.RegisterModule(new Projects.Imp.Module());
            // Common.UI.Module's own popup parts; the module itself also registers the error list,
            // whose WPF collection view does not load under Mono.
            builder.RegisterType<PopupModelProvider>().As<IPopupModelProvider>().SingleInstance();
            builder.RegisterType<ProgressReporterFactory>().As<IProgressReporterFactory>().SingleInstance();
            // Projects.UI.Module's service, registered by name: the module also registers the
            // recent-projects list, whose WPF column headers do not load under Mono.
            builder.RegisterType(typeof(Module).Assembly.GetType("Ixdalin.ST.SystemsDesigner.Common.Projects.UI.UserInteractionService", true))
                .As<IUserInteractionService>().SingleInstance();
            return builder.Build();
        }
    }
}
