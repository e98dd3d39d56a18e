/*
 * Gender values start at 1, so a default value of 0 names no member.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums
{
    public enum GenderEnum
    {
        Male = 1,
        Female = 2
    }
}
