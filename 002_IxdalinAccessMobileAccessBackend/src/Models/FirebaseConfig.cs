namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Models
{
    /// <summary>
    /// Settings of the Firebase Cloud Messaging (HTTP v1) sender, section "Firebase".
    /// </summary>
    public class FirebaseConfig
    {
        /// <summary>
        /// Base address of the FCM API.
        /// </summary>
        public string Endpoint { get; set; } = "https://fcm.googleapis.com/";

        /// <summary>
        /// The Firebase project ID.
        /// </summary>
        public string ProjectId { get; set; }

        /// <summary>
        /// Path of the service account key file (JSON) that the access token is requested with.
        /// </summary>
        public string CredentialFile { get; set; }
    }
}
