/*
 * Bond response schema returning a single OssSoInstallationInfo object, stored under field id 0
 * with its type given explicitly.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.OssSo.Installation
{
    using Bond;

    using Ixdalin.MessageBroker.Contracts.Payloads.OssSo;

    [Schema]
    public sealed class OssSoInstallationInfoResponse : IResponse
    {
        [Id(0)]
        [Type(typeof(OssSoInstallationInfo))]
        public OssSoInstallationInfo InstallationInfo { get; set; }
    }
}
