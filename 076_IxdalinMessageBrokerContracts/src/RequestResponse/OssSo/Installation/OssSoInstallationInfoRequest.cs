/*
 * Bond request schema with no fields, so sending it needs no data.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.OssSo.Installation
{
    using Bond;

    [Schema]
    public sealed class OssSoInstallationInfoRequest : IRequest { }
}
