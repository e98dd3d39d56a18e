/*
 * Sort orders; Latest is 0, so it is the default.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums
{
    public enum SortTypeEnum
    {
        Latest,
        Oldest
    }
}
