namespace Ixdalin.MessageBroker.Contracts.Enums
{
    /// <summary>
    /// Card usage types
    /// </summary>
    /// <remarks>
    /// Please see specification 02_PACS_Access_Control_Credentials.docx for details
    /// </remarks>
    public enum CardUsageType
    {
        /// <summary>
        /// Card usage type is not known or not set
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Card usage type is Personal Card
        /// </summary>
        PersonalCard = 1,

        /// <summary>
        /// Card usage type is Parking Card
        /// </summary>
        ParkingCard = 2,

        /// <summary>
        /// Card usage type is Virtual card (access rights on a MIFARE DESFire card)
        /// </summary>
        VirtualCard = 3,

        /// <summary>
        /// Card usage type is Temporary card
        /// </summary>
        TemporaryCard = 4,

        /// <summary>
        /// Card usage type is Alert Card
        /// </summary>
        AlertCard = 5,

        /// <summary>
        /// Card usage type is Cellphone Virtual Card (virt. card on external logical card medium)
        /// </summary>
        CellphoneVirtualCard = 6,
    }
}
