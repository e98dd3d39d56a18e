using System.Collections.Generic;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Entities
{
    /// <summary>
    /// A node of the access-control system's entity tree.
    /// </summary>
    public abstract class AcsEntityNode
    {
        private readonly List<AcsEntityNode> children = new List<AcsEntityNode>();

        protected AcsEntityNode(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; }

        public string Name { get; }

        public AcsEntityNode Parent { get; private set; }

        public IReadOnlyList<AcsEntityNode> Children => children;

        public void AddChild(AcsEntityNode child)
        {
            child.Parent?.children.Remove(child);
            child.Parent = this;
            children.Add(child);
        }
    }

    /// <summary>
    /// The root: the access-control system itself.
    /// </summary>
    public class AcsSystem : AcsEntityNode
    {
        public AcsSystem(string id, string name, string version) : base(id, name)
        {
            Version = version;
        }

        public string Version { get; }
    }

    /// <summary>
    /// A device of the access-control system.
    /// </summary>
    public abstract class AcsDevice : AcsEntityNode
    {
        protected AcsDevice(string id, string name) : base(id, name)
        {
        }
    }

    public class AcsController : AcsDevice
    {
        public AcsController(string id, string name) : base(id, name)
        {
        }
    }

    public class AcsEntrance : AcsDevice
    {
        public AcsEntrance(string id, string name) : base(id, name)
        {
        }
    }

    public class AcsDoor : AcsDevice
    {
        public AcsDoor(string id, string name) : base(id, name)
        {
        }
    }

    public class AcsReader : AcsDevice
    {
        public AcsReader(string id, string name, bool hasCameraLink) : base(id, name)
        {
            HasCameraLink = hasCameraLink;
        }

        /// <summary>
        /// True if access at this reader is verified on video.
        /// </summary>
        public bool HasCameraLink { get; }
    }

    public class AcsControllerRelay : AcsDevice
    {
        public AcsControllerRelay(string id, string name) : base(id, name)
        {
        }
    }

    public class AcsControllerInput : AcsDevice
    {
        public AcsControllerInput(string id, string name) : base(id, name)
        {
        }
    }

    /// <summary>
    /// The person a credential is issued to.
    /// </summary>
    public class AcsCredentialHolder
    {
        public AcsCredentialHolder(string credentialId, string lastName, string firstName)
        {
            CredentialId = credentialId;
            LastName = lastName;
            FirstName = firstName;
        }

        public string CredentialId { get; }

        public string LastName { get; }

        public string FirstName { get; }
    }
}
