/*
 * A language with its name and value, plus date and time format templates held in
 * LanguageTemplate.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations;

public class Language
{
    public string Name { get; set; }

    public string Value { get; set; }

    public LanguageTemplate Templates { get; set; }
}

public class LanguageTemplate
{
    public string DateTemplate { get; set; }

    public string TimeTemplate { get; set; }
}
