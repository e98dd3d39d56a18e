/*
 * Maps a numeric gender id to a display name: 1 gives "Male", 2 gives "Female", and any other
 * value gives an empty string.
 */
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Helpers;
namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Helpers
{
    public  static class GenderExtensions
    {
        public static string GetGenderName(this int id)
        {
            return id switch
            {
                1 => "Male",
                2 => "Female",
                _ => string.Empty,
            };
        }

    }
}
