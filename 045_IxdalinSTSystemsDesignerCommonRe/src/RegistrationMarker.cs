using System;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration
{
    /// <summary>
    /// Contains data which were passed from the connection.
    /// </summary>
    public class RegistrationMarker
    {
        #region Public properties

        /// <summary>
        /// Gets or sets the status information of the registration process.
        /// </summary>
        public RegistrationStatus Status
        {
            // Plain auto-property with no checks; any status value can be stored.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the date of the connection.
        /// </summary>
        public DateTime ConnectionDate
        {
            // Stays DateTime.MinValue until a caller sets it.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets serialized and encrypted application data.
        /// </summary>
        public string ApplicationData
        {
            // Kept exactly as assigned; this class neither encrypts nor decrypts it.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the registration country.
        /// </summary>
        public string RegistrationCountry
        {
            // No format is enforced, so null or empty values are accepted.
            get;
            set;
        }

        #endregion
    }
}
