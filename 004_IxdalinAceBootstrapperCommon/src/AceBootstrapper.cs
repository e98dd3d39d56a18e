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
		private readonly AutoResetEvent _applyCompletedEvent = new AutoResetEvent(initialState: false);

		public static Dispatcher BootstrapperDispatcher { get; private set; }

		public static Window Window { get; private set; }

		protected string Title { get; set; }

		protected abstract InstallSpecification InstallSpecification { get; }

		protected override void Run()
		{
			BootstrapperDispatcher = Dispatcher.CurrentDispatcher;
			BootstrapperModel model = new BootstrapperModel(this, new DefaultInstallStrategy(InstallSpecification), new DefaultBundleProvider());
			ApplyCommandLineArguments(model, base.Command.GetCommandLineArgs());
			if (base.Command.Display == Display.Passive || base.Command.Display == Display.Full)
			{
				Window = new InstallerShell(new InstallerViewModel(model), Title);
				// Closing the window shuts down the dispatcher, which lets Dispatcher.Run return
				// so Quit is reached.
				Window.Closed += delegate
				{
					BootstrapperDispatcher.InvokeShutdown();
				};
				if (!string.IsNullOrEmpty(Title))
				{
					Window.Title = Title;
				}
				Window.Show();
				Dispatcher.Run();
			}
			else
			{
				model.Initialize();
				model.StartDetectPhase();
				// Silent runs block here until OnApplyComplete signals; if apply never completes,
				// Run never returns.
				_applyCompletedEvent.WaitOne();
			}
			model.Quit();
		}

		/// <summary>
		/// Hands the command line's key=value arguments to the engine's variables; exclude=... names
		/// packages the install strategy skips.
		/// </summary>
		protected void ApplyCommandLineArguments(BootstrapperModel model, string[] commandLineArgs)
		{
			foreach (string commandLineArg in commandLineArgs)
			{
				// Split on every '=', so a value that itself contains '=' gives more than two
				// parts and the whole argument is skipped.
				string[] array = commandLineArg.Split('=');
				if (array.Length != 2)
				{
					base.Engine.Log(LogLevel.Error, "[ACE] Invalid command line argument: " + commandLineArg);
					continue;
				}
				string text = array[0];
				string text2 = array[1];
				if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(text2))
				{
					base.Engine.Log(LogLevel.Error, "[ACE] Invalid command line argument: " + commandLineArg);
				}
				else if (string.Equals("exclude", text.ToLowerInvariant()))
				{
					// Entries are split on commas or semicolons and added as given, so empty
					// entries from doubled separators are kept.
					string[] array2 = text2.Split(',', ';');
					if (array2.Length != 0)
					{
						model.InstallStrategy.ExcludePackageIds.AddRange(array2);
					}
				}
				else
				{
					model.CommandLineArguments.Add(text, text2);
					string text3 = "<not set>";
					if (base.Engine.StringVariables.Contains(text))
					{
						text3 = base.Engine.StringVariables[text];
					}
					else if (base.Engine.SecureStringVariables.Contains(text))
					{
						text3 = "*****";
					}
					string text4 = text2;
					// Any key containing "password", in any case, has both its old and new values
					// masked in the log, even when the old value is a plain string variable.
					if (text.IndexOf("password", 0, StringComparison.OrdinalIgnoreCase) != -1)
					{
						text3 = "*****";
						text4 = "*****";
					}
					base.Engine.Log(LogLevel.Standard, "Using '" + text + "' from command line: " + text3 + " > " + text4);
					// The value is written as a plain string variable, even when the old value was
					// a secure string variable.
					base.Engine.StringVariables[text] = text2;
				}
			}
		}

		protected override void OnApplyComplete(ApplyCompleteEventArgs args)
		{
			base.OnApplyComplete(args);
			_applyCompletedEvent.Set();
		}
	}
}
