/*
 * Picks the installer's UI language and serves localized strings. The constructor matches the
 * system language string against a fixed list of supported codes and falls back to English. It
 * applies the result both to the Resources class and to the current thread's UI culture, so
 * strings read afterwards on that thread come out in that language.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI.TextResources
{
	public class TextResourcesData
	{
		private const string DefaultCultureCode = "en";

		/// <summary>
		/// Static and shared by all instances; the list order decides which entry wins the prefix
		/// match.
		/// </summary>
		private static readonly List<SupportedLanguageInfo> _supportedLanguages
			= new List<SupportedLanguageInfo>
			{
				new SupportedLanguageInfo("bg", "Български"),
				new SupportedLanguageInfo("hr", "Hrvatski"),
				new SupportedLanguageInfo("cs", "Čeština"),
				new SupportedLanguageInfo("nl", "Nederlands"),
				new SupportedLanguageInfo("en", "English"),
				new SupportedLanguageInfo("fr", "Français"),
				new SupportedLanguageInfo("de", "Deutsch"),
				new SupportedLanguageInfo("el", "Ελληνικά"),
				new SupportedLanguageInfo("hu", "Magyar"),
				new SupportedLanguageInfo("it", "Italiano"),
				new SupportedLanguageInfo("pl", "Polski"),
				new SupportedLanguageInfo("pt", "Português"),
				new SupportedLanguageInfo("ro", "Română"),
				new SupportedLanguageInfo("ru", "Русский"),
				new SupportedLanguageInfo("sr", "Srpski"),
				new SupportedLanguageInfo("es", "Español"),
				new SupportedLanguageInfo("tr", "Türkçe"),
				new SupportedLanguageInfo("sq", "Shqip"),
				new SupportedLanguageInfo("sl", "Slovenski")
			};

		/// <summary>
		///  Initializes a new instance of the <see cref="TextResourcesData"/>.
		/// </summary>
		public TextResourcesData(string systemLanguageRegionInfo)
		{
			SupportedLanguageInfo selectedLanguageInfo;

			// Prefix match on the two-letter code: "fr-CA" gives French, while "ja-JP" matches
			// nothing and falls back to English. The argument must not be null.
			selectedLanguageInfo = _supportedLanguages.FirstOrDefault(culture => systemLanguageRegionInfo.StartsWith(culture.Code)) ??
				_supportedLanguages.FirstOrDefault(culture => DefaultCultureCode == culture.Code);

			DefaultCulture = selectedLanguageInfo;

			UpdateCurrentCulture(DefaultCulture);
		}


		/// <summary>
		/// Gets a list of supported languages.
		/// </summary>
		public static List<SupportedLanguageInfo> SupportedLanguages
		{
			get { return _supportedLanguages; }
		}

		/// <summary>
		/// Gets the language in which messages are shown by default.
		/// </summary>
		public SupportedLanguageInfo DefaultCulture { get; private set; }

		/// <summary>
		/// Gets the specified resource for the current culture.
		/// </summary>
		public string this[string key]
		{
			get
			{
				// GetString without a culture uses the calling thread's CurrentUICulture and
				// returns null for an unknown key.
				return Resources.ResourceManager.GetString(key);
			}
		}

		private void UpdateCurrentCulture(SupportedLanguageInfo cultureInfo)
		{
			var currentCulture = CultureInfo.GetCultureInfo(cultureInfo.Code);

			Resources.Culture = currentCulture;
			// Only the thread that runs the constructor gets this UI culture.
			Thread.CurrentThread.CurrentUICulture = currentCulture;
		}

	}
}
