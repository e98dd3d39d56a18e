/*
 * Token in ICS file text for the email body description.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.EmailTemplate
{
    public static class PlaceholdersICSFile
    {
        public const string BodyDescription = "{{EmailBodyDescriptionFromTemplate}}";
    }
}
