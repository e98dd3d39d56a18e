// Service-side data contracts shared by several VMS web services, with the members the operator client uses.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Ixdalin.Vms.Shared.WebServices.Contracts.Shared
{
    /// <summary>
    /// Marks the first server version that offers an operation or a data member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property, Inherited = true)]
    public sealed class MinVersionAttribute : Attribute
    {
        public MinVersionAttribute(string version)
        {
            Version = new Version(version);
        }

        public Version Version { get; }
    }

    /// <summary>
    /// Decides from the <see cref="MinVersionAttribute"/> of a contract member whether a server of a given version offers it.
    /// </summary>
    public static class MinVersion
    {
        public static bool IsMethodAvailable<TContract>(string methodName, Version serverVersion)
        {
            return IsAvailable(FindMembers(typeof(TContract), methodName, MemberTypes.Method), serverVersion);
        }

        public static bool IsPropertyAvailable<TDataContract>(string propertyName, Version serverVersion)
        {
            return IsAvailable(FindMembers(typeof(TDataContract), propertyName, MemberTypes.Property), serverVersion);
        }

        private static MemberInfo[] FindMembers(Type type, string name, MemberTypes memberTypes)
        {
            var types = new[] { type }.Concat(type.GetInterfaces());
            return types.SelectMany(t => t.GetMember(name, memberTypes, BindingFlags.Public | BindingFlags.Instance)).ToArray();
        }

        /// <summary>
        /// An unknown server version offers nothing; a member without the attribute exists since the first version.
        /// </summary>
        private static bool IsAvailable(MemberInfo[] members, Version serverVersion)
        {
            if (serverVersion == null || members.Length == 0)
            {
                return false;
            }

            var minVersion = members.SelectMany(m => m.GetCustomAttributes(typeof(MinVersionAttribute), true).Cast<MinVersionAttribute>())
                                    .Select(a => a.Version).FirstOrDefault();
            return minVersion == null || serverVersion >= minVersion;
        }
    }

    [ServiceContract]
    public interface IVersion
    {
        [OperationContract]
        Version GetVersion();
    }

    [DataContract]
    public enum AuthApplicationType
    {
        [EnumMember] Unknown = 0,
        [EnumMember] OperatorClient = 1,
        [EnumMember] ConfigurationClient = 2,
        [EnumMember] MobileVideoService = 3,
        [EnumMember] Sdk = 4
    }

    [DataContract]
    public class AuthenticationGroup
    {
        [DataMember] public Guid Id { get; set; }
        [DataMember] public string Name { get; set; }
    }

    [DataContract]
    public class AuthenticatedSessionInfo
    {
        [DataMember] public Guid SessionId { get; set; }
        [DataMember] public string UserName { get; set; }
        [DataMember] public Guid GroupId { get; set; }
        [DataMember] public string GroupName { get; set; }
        [DataMember] public DateTime ExpirationTimeUtc { get; set; }
    }

    [DataContract]
    public class AuthorizationFault
    {
        [DataMember] public string Message { get; set; }
    }
}

namespace Ixdalin.Vms.Shared.WebServices.Contracts
{
    [DataContract]
    public class CredentialHolderQueryParameters
    {
        [DataMember] public string CredentialId { get; set; }
        [DataMember] public Guid ReaderId { get; set; }
    }

    [DataContract]
    public class CredentialHolderResult
    {
        [DataMember] public string CredentialId { get; set; }
        [DataMember] public string FirstName { get; set; }
        [DataMember] public string LastName { get; set; }
        [DataMember] public byte[] Photo { get; set; }
    }
}
