using System;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Events
{
    /// <summary>
    /// An event of a device of the access-control system.
    /// </summary>
    public interface IAcsEvent
    {
        string DeviceId { get; }

        DateTime TimeUtc { get; }
    }

    public abstract class AcsDeviceEvent : IAcsEvent
    {
        protected AcsDeviceEvent(string deviceId, DateTime timeUtc)
        {
            DeviceId = deviceId;
            TimeUtc = timeUtc;
        }

        public string DeviceId { get; }

        public DateTime TimeUtc { get; }
    }

    /// <summary>
    /// An event of a credential (card) at a reader.
    /// </summary>
    public abstract class AcsCredentialEvent : AcsDeviceEvent
    {
        protected AcsCredentialEvent(string deviceId, DateTime timeUtc, string credentialId, string firstName, string lastName, string reason)
            : base(deviceId, timeUtc)
        {
            CredentialId = credentialId;
            FirstName = firstName;
            LastName = lastName;
            Reason = reason;
        }

        public string CredentialId { get; }

        public string FirstName { get; }

        public string LastName { get; }

        public string Reason { get; }
    }

    public class AcsAccessGrantedEvent : AcsCredentialEvent
    {
        public AcsAccessGrantedEvent(string deviceId, DateTime timeUtc, string credentialId, string firstName, string lastName, string reason)
            : base(deviceId, timeUtc, credentialId, firstName, lastName, reason)
        {
        }
    }

    public class AcsAccessGrantedDidNotEnterEvent : AcsCredentialEvent
    {
        public AcsAccessGrantedDidNotEnterEvent(string deviceId, DateTime timeUtc, string credentialId, string firstName, string lastName, string reason)
            : base(deviceId, timeUtc, credentialId, firstName, lastName, reason)
        {
        }
    }

    public class AcsAccessDeniedEvent : AcsCredentialEvent
    {
        public AcsAccessDeniedEvent(string deviceId, DateTime timeUtc, AcsAccessDeniedReason deniedReason, string credentialId, string firstName, string lastName, string reason)
            : base(deviceId, timeUtc, credentialId, firstName, lastName, reason)
        {
            DeniedReason = deniedReason;
        }

        public AcsAccessDeniedReason DeniedReason { get; }
    }

    public class AcsAccessDeniedScreeningRequiredEvent : AcsCredentialEvent
    {
        public AcsAccessDeniedScreeningRequiredEvent(string deviceId, DateTime timeUtc, string credentialId, string firstName, string lastName, string reason)
            : base(deviceId, timeUtc, credentialId, firstName, lastName, reason)
        {
        }
    }

    public class AcsAccessDuressEvent : AcsCredentialEvent
    {
        public AcsAccessDuressEvent(string deviceId, DateTime timeUtc, string credentialId, string firstName, string lastName, string reason)
            : base(deviceId, timeUtc, credentialId, firstName, lastName, reason)
        {
        }
    }

    /// <summary>
    /// A credential asks for access at a reader; the request must be answered before it expires.
    /// </summary>
    public class AcsAccessRequestedEvent : AcsCredentialEvent
    {
        public AcsAccessRequestedEvent(string deviceId, DateTime timeUtc, DateTime expirationTimeUtc, string credentialId, string firstName, string lastName, string reason)
            : base(deviceId, timeUtc, credentialId, firstName, lastName, reason)
        {
            ExpirationTimeUtc = expirationTimeUtc;
        }

        public DateTime ExpirationTimeUtc { get; }
    }

    public class AcsDoorOpenUnauthorizedEvent : AcsDeviceEvent
    {
        public AcsDoorOpenUnauthorizedEvent(string deviceId, DateTime timeUtc) : base(deviceId, timeUtc)
        {
        }
    }

    public class AcsDoorOpenTooLongEvent : AcsDeviceEvent
    {
        public AcsDoorOpenTooLongEvent(string deviceId, DateTime timeUtc) : base(deviceId, timeUtc)
        {
        }
    }

    public enum AcsAccessDeniedReason
    {
        UnknownReason,
        CardUnknown,
        CardBlacklisted,
        TimeModelNotValid,
        NotAuthorized,
        AccessRequestDenied,
        AccessRequestTimeout
    }
}
