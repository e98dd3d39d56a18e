namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI.TextResources
{
	/// <summary>
	/// Describes a language supported by the user interface.
	/// </summary>
	public class SupportedLanguageInfo
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SupportedLanguageInfo"/> class.
		/// </summary>
		public SupportedLanguageInfo(string code, string name)
		{
			Code = code;
			DisplayName = name;
		}


		/// <summary>
		/// Gets the language code.
		/// </summary>
		public string Code { get; private set; }

		/// <summary>
		/// Gets the displayed name for the language.
		/// </summary>
		public string DisplayName { get; private set; }

		/// <summary>
		/// Returns the display name so a list or combo box bound to these objects shows the
		/// language name without a display template.
		/// </summary>
		public override string ToString()
		{
			return DisplayName;
		}
	}
}
