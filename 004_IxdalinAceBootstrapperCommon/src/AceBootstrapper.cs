/*
 * Runs the bundle's install either through a WPF window or headless, depending on the command-line
 * display mode. Run builds one model from the install specification. In window mode it pumps the
 * dispatcher until the window closes; otherwise it starts detection and blocks until apply
 * completes or the model reaches Done. Quit runs after either path returns.
 */
using Ixdalin.Ace.Bootstrapper.Common.Models;
using Ixdalin.Ace.Bootstrapper.Common.ViewModels;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Ixdalin.Ace.Bootstrapper.Common
{
	public abstract class AceBootstrapper : BootstrapperApplication
	{
		/// <summary>
		/// Starts unsignaled, so the headless wait blocks until OnApplyComplete or a Done phase
		/// sets it.
		/// </summary>
		private readonly AutoResetEvent _applyCompletedEvent = new AutoResetEvent(initialState: false);

		public static Dispatcher BootstrapperDispatcher { get; private set; }

		public static Window Window { get; private set; }

		protected string Title { get; set; }

		protected abstract InstallSpecification InstallSpecification { get; }

		protected override void Run()
		{
			BootstrapperDispatcher = Dispatcher.CurrentDispatcher;
			BootstrapperModel model = new BootstrapperModel(this, new DefaultInstallStrategy(InstallSpecification), new DefaultBundleProvider());
			model.ApplyCommandLineArguments(base.Command.GetCommandLineArgs());
			if (base.Command.Display == Display.Passive || base.Command.Display == Display.Full)
			{
				Window = new InstallerShell(new InstallerViewModel(model), Title);
				Window.Closed += delegate
				{
					BootstrapperDispatcher.InvokeShutdown();
				};
				if (!string.IsNullOrEmpty(Title))
				{
					Window.Title = Title;
				}
				Window.Show();
				// Returns only after the Closed handler shuts the dispatcher down.
				Dispatcher.Run();
			}
			else
			{
				model.Initialize();
				// A failed detect or plan ends in Done without apply; the wait ends there too.
				model.PhaseChanged += delegate
				{
					if (model.CurrentPhase == BootstrapperApplicationModel.Phase.Done)
					{
						_applyCompletedEvent.Set();
					}
				};
				model.StartDetectPhase();
				_applyCompletedEvent.WaitOne();
			}
			model.Quit();
		}

		protected override void OnApplyComplete(ApplyCompleteEventArgs args)
		{
			base.OnApplyComplete(args);
			_applyCompletedEvent.Set();
		}
	}
}
