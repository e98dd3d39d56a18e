/*
 * WPF value converter that turns the current wizard stage object into the DataTemplate used to
 * display it. The constructor fills a lookup from each stage's exact runtime type to a delegate
 * that reads the matching template property. Because the property is read at convert time,
 * templates assigned after construction, for example from XAML, are still returned. Conversion
 * works in one direction only.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages;

namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Templates
{
	public class StageToTemplateConverter : IValueConverter
	{
		/// <summary>
		/// Keyed by concrete type, so a stage subclass that is not listed here gets no template.
		/// </summary>
		private readonly Dictionary<Type, Func<DataTemplate>> _templatesDictionary = new Dictionary<Type, Func<DataTemplate>>();

		public StageToTemplateConverter()
		{
			// Each type appears once; adding a key twice would make Dictionary.Add throw
			// ArgumentException during construction.
			_templatesDictionary.Add(typeof(UninstallRepairStage), () => UninstallRepairStageTemplate);
			_templatesDictionary.Add(typeof(SelectLanguageStage), () => SelectLanguageStageTemplate);
			_templatesDictionary.Add(typeof(AcceptEulaStage), () => AcceptEulaStageTemplate);
			_templatesDictionary.Add(typeof(BrowseInstallLocationStage), () => BrowseInstallLocationStageTemplate);
			_templatesDictionary.Add(typeof(ProgressStage), () => ProgressStageTemplate);
			_templatesDictionary.Add(typeof(ActionCompletedStage), () => ActionCompletedStageTemplate);
			_templatesDictionary.Add(typeof(ActionCancelledStage), () => ActionCancelledStageTemplate);
			_templatesDictionary.Add(typeof(DowngradingStage), () => DowngradingStageTemplate);
			_templatesDictionary.Add(typeof(UpgradingStage), () => UpgradingStageTemplate);
			_templatesDictionary.Add(typeof(ErrorStage), () => ErrorStageTemplate);
			_templatesDictionary.Add(typeof(SecondInstallerInstanceStage), () => SecondInstallerInstanceStageTemplate);
		}


		/// <summary>
		/// Template properties default to null; any left unset makes Convert return null for that
		/// stage.
		/// </summary>
		public DataTemplate UninstallRepairStageTemplate { get; set; }

		public DataTemplate SelectLanguageStageTemplate { get; set; }

		public DataTemplate AcceptEulaStageTemplate { get; set; }

		public DataTemplate BrowseInstallLocationStageTemplate { get; set; }

		public DataTemplate ProgressStageTemplate { get; set; }

		public DataTemplate ActionCompletedStageTemplate { get; set; }

		public DataTemplate ActionCancelledStageTemplate { get; set; }

		public DataTemplate DowngradingStageTemplate { get; set; }

		public DataTemplate UpgradingStageTemplate { get; set; }

		public DataTemplate ErrorStageTemplate { get; set; }

		public DataTemplate SecondInstallerInstanceStageTemplate { get; set; }


		public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			return SelectTemplate(value);
		}

		public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			// A template cannot be turned back into a stage, so a two-way binding throws here.
			throw new InvalidOperationException();
		}

		private DataTemplate SelectTemplate(object item)
		{
			var stageItem = item as IStage;
			Func<DataTemplate> getTemplateFunc;


			DataTemplate template = null;
			// Null values, values that are not IStage, and unregistered types all fall through to
			// a null template.
			if (stageItem != null && _templatesDictionary.TryGetValue(stageItem.GetType(), out getTemplateFunc))
			{
				template = getTemplateFunc();
			}

			return template;
		}
	}
}
