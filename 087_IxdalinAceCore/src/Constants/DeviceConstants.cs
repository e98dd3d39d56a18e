namespace Ixdalin.Ace.Core.Constants
{
    /// <summary>
    /// Constant device IDs (entities with a fixed, not randomly generated ID).
    /// </summary>
    public static class DeviceConstants
    {
        /// <summary>
        /// The configured Device Manager Server, if available.
        /// </summary>
        public const string DefaultDmsId = "FF00003300000001";

        /// <summary>
        /// The time parameter for the add check functionality.
        /// </summary>
        public const string AddTimeParameter = "addtime";

        /// <summary>
        /// The additional information for the access decision.
        /// </summary>
        public const string AddCheckParameter = "addchk1";

        /// <summary>
        /// The type for the additional information for the access decision.
        /// </summary>
        public const string AddCheckTypeParameter = "addtype1";

        /// <summary>
        /// The add check type for manual authorization via video.
        /// </summary>
        public const string ManualAuthorizationAddCheckType = "VIDEOACE";

        /// <summary>
        /// The Otis Elevator DLU/door group type.
        /// </summary>
        public const string OtisElevatorDoorTypeName = "ELV";

        /// <summary>
        /// The Otis Elevator floor device type.
        /// </summary>
       public const string OtisElevatorFloorTypeName = "ELF";

        /// <summary>
        /// The SimonsVoss reader device type.
        /// </summary>
        public const string SimonsVossReaderTypeName = "SVSIRDR";

        /// <summary>
        /// The SimonsVoss door group type.
        /// </summary>
        public const string SimonsVossDoorTypeName = "SVSIDOOR";

        /// <summary>
        /// The SimonsVoss gateway device type.
        /// </summary>
        public const string SimonsVossGatewayType = "SVSICTRL";

        /// <summary>
        /// Device type name for a single MAC. This is a plain type string, unlike the prefixed keys
        /// in other constant classes, so it must match the type name exactly as stored.
        /// </summary>
        public const string MacTypeName = "MAC";

        /// <summary>
        /// Device type name for a redundant MAC pair. It is a distinct string, so a check against
        /// MacTypeName alone does not match a redundant pair. Code that should treat both alike
        /// must compare against both names.
        /// </summary>
        public const string RedundantMacTypeName = "REDUNDANT_MAC";
    }
}
