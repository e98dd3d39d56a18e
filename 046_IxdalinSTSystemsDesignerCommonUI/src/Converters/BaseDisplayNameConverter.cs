/*
 * Turns a bound value into display text for WPF bindings. A Node is resolved to a language key and
 * handed to the overridable GetNodeInfo, which returns null here, so subclasses supply the text.
 * Null stays null and any other value becomes its ToString. Binding back is not supported.
 */
using System;
using System.Globalization;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using System.Windows.Data;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Converters
{
	public class BaseDisplayNameConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return ConvertInternal(value, parameter);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new System.InvalidOperationException();
		}

		protected virtual object ConvertInternal(object value, object parameter)
		{
			Node node = value as Node;
			if (node != null)
			{
				ILanguageService languageService = node.RuntimeContext.LanguageService;
				string language = GetLanguage(languageService, parameter);
				return GetNodeInfo(node, language);
			}
			else if (value == null)
			{
				return null;
			}
			else
			{
				return value.ToString();
			}
		}

		protected virtual object GetNodeInfo(Node node, string language)
		{
			return null;
		}

		protected string GetLanguage(ILanguageService languageService, object parameter)
		{
			ArgumentChecker.ThrowIfNullFast(languageService);
			string tempLanguageMode = parameter as string;
			// The converter parameter "output" selects the current language; any other value,
			// including null or a non-string, selects the system language.
			switch (tempLanguageMode)
			{
				case "output": return languageService.CurrentLanguage.Key;
				default: return languageService.SystemLanguage.Key;
			}
		}
	}
}
