/*
 * Push notification kinds whose integer values travel as message text.
 */
namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Enums
{
    public enum NotificationTypeEnum
    {
        CredentialDeleted = 1,
        ThumbprintChanged = 2
    }
}
