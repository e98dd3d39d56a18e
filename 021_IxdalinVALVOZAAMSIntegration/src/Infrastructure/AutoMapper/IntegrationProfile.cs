/*
 * Registers the AutoMapper map from CredentialHolder payloads to AcePersonModel, used when
 * AceProvider converts person responses.
 */
using AutoMapper;
using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.VALVOZA.Common.Models.Persons;

namespace Ixdalin.VALVOZA.AMS.Integration.Infrastructure.AutoMapper;

public sealed class IntegrationProfile : Profile
{
    public IntegrationProfile()
    {
        CreateMap<CredentialHolder, AcePersonModel>();
    }
}
