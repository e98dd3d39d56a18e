namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Commands
{
    /// <summary>
    /// A command to a device (door, reader, relay) of the access-control system.
    /// </summary>
    public interface IAcsCommand
    {
        /// <summary>
        /// Name of the command for logs.
        /// </summary>
        string InternalName { get; }

        /// <summary>
        /// Id of the device the command is sent to.
        /// </summary>
        string TargetEntityId { get; }
    }

    public abstract class AcsCommand : IAcsCommand
    {
        protected AcsCommand(string targetEntityId)
        {
            TargetEntityId = targetEntityId;
        }

        public virtual string InternalName => GetType().Name;

        public string TargetEntityId { get; }
    }

    public class AcsLockDoorCommand : AcsCommand
    {
        public AcsLockDoorCommand(string doorId) : base(doorId)
        {
        }
    }

    public class AcsUnlockDoorCommand : AcsCommand
    {
        public AcsUnlockDoorCommand(string doorId) : base(doorId)
        {
        }
    }

    public class AcsSecureDoorCommand : AcsCommand
    {
        public AcsSecureDoorCommand(string doorId) : base(doorId)
        {
        }
    }

    public class AcsOpenRelayCommand : AcsCommand
    {
        public AcsOpenRelayCommand(string relayId) : base(relayId)
        {
        }
    }

    public class AcsCloseRelayCommand : AcsCommand
    {
        public AcsCloseRelayCommand(string relayId) : base(relayId)
        {
        }
    }

    /// <summary>
    /// A command to a reader, for the credential that was presented there.
    /// </summary>
    public abstract class AcsReaderCommand : AcsCommand
    {
        protected AcsReaderCommand(string readerId, string credentialId) : base(readerId)
        {
            CredentialId = credentialId;
        }

        public string CredentialId { get; }
    }

    /// <summary>
    /// Grants access at the reader.
    /// </summary>
    public class AcsReaderGrantAccess : AcsReaderCommand
    {
        public AcsReaderGrantAccess(string readerId, string credentialId = null) : base(readerId, credentialId)
        {
        }
    }

    /// <summary>
    /// Answers the access request of a credential at the reader with "granted".
    /// </summary>
    public class AcsReaderResponseGrantAccess : AcsReaderCommand
    {
        public AcsReaderResponseGrantAccess(string readerId, string credentialId) : base(readerId, credentialId)
        {
        }
    }

    /// <summary>
    /// Answers the access request of a credential at the reader with "denied".
    /// </summary>
    public class AcsReaderResponseDenyAccess : AcsReaderCommand
    {
        public AcsReaderResponseDenyAccess(string readerId, string credentialId) : base(readerId, credentialId)
        {
        }
    }

    /// <summary>
    /// Ids of the access-control system's command types.
    /// </summary>
    public static class CommandId
    {
        public const string DoorBlock = "CommandTypes.DoorBlock";
        public const string DoorUnblock = "CommandTypes.DoorUnblock";
        public const string EnablePermanentOpen = "CommandTypes.EnablePermanentOpen";
        public const string DisablePermanentOpen = "CommandTypes.DisablePermanentOpen";
        public const string SetDigitalOutput = "CommandTypes.SetDigitalOutput";
        public const string ClearDigitalOutput = "CommandTypes.ClearDigitalOutput";
        public const string ReaderGrantAccessNormal = "CommandTypes.ReaderGrantAccessNormal";
        public const string ReaderReplyAccessGranted = "CommandTypes.ReaderReplyAccessGranted";
        public const string ReaderReplyAccessDenied = "CommandTypes.ReaderReplyAccessDenied";
    }
}
