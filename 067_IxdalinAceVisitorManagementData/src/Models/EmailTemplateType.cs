namespace Ixdalin.Ace.VisitorManagement.Data
{
    /// <summary>
    /// Stored values of EmailTemplate.EmailTemplateTypeID for the seeded templates (the business library reads
    /// them as EmailTemplateTypeEnum: InviteCardholder, InviteInstaller, InviteVisitor, InformHostAboutCheckin,
    /// NotificationAboutPendingCards).
    /// </summary>
    public static class EmailTemplateType
    {
        public const int MobileAccessInvitation = 0;
        public const int SetupAccessInvitation = 1;
        public const int VisitInvitation = 2;
        public const int VisitorArrival = 3;
        public const int VisitorCardOverdue = 4;
    }
}
