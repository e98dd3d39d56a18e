/*
 * Converts domain values, lists and tuples into the message-broker request and response contracts.
 * Every map whose target is an interface builds a private concrete class inside a ConstructUsing
 * lambda and then ignores all members, so AutoMapper copies nothing after construction. Tuple
 * sources carry a second input beside the main value, such as a next cursor, an exception, a
 * success flag or a user context. Only VersionModel to VersionFact maps member by member, and the
 * IVersionFact map delegates to it.
 */
using AutoMapper;

using Ixdalin.MessageBroker.Contracts.Enums;
using Ixdalin.MessageBroker.Contracts.Facts.Versions;
using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.MessageBroker.Contracts.Payloads.Valvoza;
using Ixdalin.MessageBroker.Contracts.RequestResponse.AreaTypes;
using Ixdalin.MessageBroker.Contracts.RequestResponse.CommandTypes;
using Ixdalin.MessageBroker.Contracts.RequestResponse.CredentialHolders;
using Ixdalin.MessageBroker.Contracts.RequestResponse.DeviceTypes;
using Ixdalin.MessageBroker.Contracts.RequestResponse.EventTypes;
using Ixdalin.MessageBroker.Contracts.RequestResponse.Valvoza;
using Ixdalin.VALVOZA.Common.Models.Misc;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonToSyncAggregate;


namespace Ixdalin.VALVOZA.Infrastructure.AutoMapper;
public sealed class MessageBrokerProfile : Profile {
	public MessageBrokerProfile() {
		var commandTypeResponse = CreateMap<IEnumerable<CommandType>, ICommandTypesResponse>();
		commandTypeResponse.ConstructUsing(d => new CommandTypeResponse(d, null));
		// Ignoring every member leaves the list and the null next cursor exactly as the
		// constructor set them.
		commandTypeResponse.ForAllMembers(opt => opt.Ignore());

		// Item2 becomes the paging cursor. The command and device maps always pass null instead.
		var eventTypeResponse = CreateMap<(IEnumerable<EventType>, string), IEventTypesResponse>();
		eventTypeResponse.ConstructUsing(d => new EventTypeResponse(d.Item1, d.Item2));
		eventTypeResponse.ForAllMembers(opt => opt.Ignore());
		
		var areaTypeResponse = CreateMap<IEnumerable<AreaType>, IAreaTypesResponse>();
		areaTypeResponse.ConstructUsing(d => new AreaTypeResponse(d));
		areaTypeResponse.ForAllMembers(opt => opt.Ignore());

		var deviceTypeResponse = CreateMap<IEnumerable<DeviceType>, IDeviceTypesResponse>();
		deviceTypeResponse.ConstructUsing(d => new DeviceTypeResponse(d, null));
		deviceTypeResponse.ForAllMembers(opt => opt.Ignore());

		var bulkCredentialHolderRequest = CreateMap<IEnumerable<AcePersonId>, IBulkCredentialHolderRequest>();
		// Each AcePersonId contributes its Id string, keeping the source order, so two persons
		// give a two-element array. The other fields keep their class defaults.
		bulkCredentialHolderRequest.ConstructUsing(d => new BulkCredentialHolderRequest {
			CredentialHolderIds = d.Select(x => x.Id).ToArray(),
		});
		bulkCredentialHolderRequest.ForAllMembers(opt => opt.Ignore());

		var valvozaBackendOnlineResponse = CreateMap<DateTime, IValvozaBackendOnlineResponse>();
		valvozaBackendOnlineResponse.ConstructUsing(d => new ValvozaBackendOnlineResponse {
			ResponseTime = d,
		});
		valvozaBackendOnlineResponse.ForAllMembers(opt => opt.Ignore());

		var valvozaUserResponse = CreateMap<ValvozaUser, IValvozaUserResponse>();
		valvozaUserResponse.ConstructUsing(d => new ValvozaUserResponse { 
			User = d 
		});
		valvozaUserResponse.ForAllMembers(opt => opt.Ignore());

		// Success is forced to false and ErrorMessage comes from the exception, so Item2 must be
		// non-null. ErrorCode stays 0.
		var valvozaUserUpdateResponse = CreateMap<(ValvozaUser, Exception), IValvozaUserUpdateResponse>();
		valvozaUserUpdateResponse.ConstructUsing(d => new ValvozaUserUpdateResponse { 
			User = d.Item1, 
			Success = false, 
			ErrorMessage = d.Item2.Message 
		});
		valvozaUserUpdateResponse.ForAllMembers(opt => opt.Ignore());

		// Success is passed through from Item2. ErrorMessage stays null and ErrorCode stays 0.
		var valvozaUserUpdateResponse2 = CreateMap<(ValvozaUser, bool), IValvozaUserUpdateResponse>();
		valvozaUserUpdateResponse2.ConstructUsing(d => new ValvozaUserUpdateResponse { 
			User = d.Item1, 
			Success = d.Item2 
		});
		valvozaUserUpdateResponse2.ForAllMembers(opt => opt.Ignore());

		// Item1 becomes Success and Item2 becomes ErrorMessage unchanged. ErrorCode stays 0.
		var valvozaUserDeleteResponse = CreateMap<(bool, string), IValvozaUserDeleteResponse>();
		valvozaUserDeleteResponse.ConstructUsing(d => new ValvozaUserDeleteResponse { 
			Success = d.Item1, 
			ErrorMessage = d.Item2 
		});
		valvozaUserDeleteResponse.ForAllMembers(opt => opt.Ignore());

		var credentialHolderRequest = CreateMap<(AcePersonId, UserContext), ICredentialHolderRequest>();
		// The request asks for a first page of 100 entries, using a null cursor. The name, company
		// and person-class filters stay null.
		credentialHolderRequest.ConstructUsing(d => new CredentialHolderRequest {
			CredentialHolderId = d.Item1.Id,
			PagingRequest = new PagingRequest(null, 100),
			UserContext = d.Item2
		});
		credentialHolderRequest.ForAllMembers(opt => opt.Ignore());

		// Members are copied by matching names. The IVersionFact map below resolves through this
		// map at run time, so it must stay registered.
		CreateMap<VersionModel, VersionFact>();

		var versionFact = CreateMap<VersionModel, IVersionFact>();
		// ctx.Mapper runs the concrete map registered above. The resulting VersionFact is returned
		// as the IVersionFact.
		versionFact.ConstructUsing((d, ctx) => ctx.Mapper.Map<VersionFact>(d));
		versionFact.ForAllMembers(opt => opt.Ignore());
	}

	/// <summary>
	/// Only CredentialHolderIds is set by the map. So every request is sent with an empty company
	/// name, IncludeCredentials false and IncludePersClassNavigation true.
	/// </summary>
	private sealed class BulkCredentialHolderRequest : IBulkCredentialHolderRequest {
		public IEnumerable<string> CredentialHolderIds { get; set; } = Array.Empty<string>();
		public string CompanyName { get; set; } = string.Empty;
		public bool? IncludeCredentials { get; set; } = false;
		public bool? IncludePersClassNavigation { get; set; } = true;
	}

	private sealed class ValvozaBackendOnlineResponse : IValvozaBackendOnlineResponse {
		public DateTime ResponseTime { get; set; }
	}

	private sealed class CredentialHolderRequest : ICredentialHolderRequest {
		public string CredentialHolderId { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string CompanyName { get; set; }
		public PersonClassType? PersonClassType { get; set; }
		public PagingRequest PagingRequest { get; init; }
		public UserContext UserContext { get; init; }
	}

	private sealed class ValvozaUserResponse : IValvozaUserResponse {
		public ValvozaUser User { get; set; }
	}

	private sealed class ValvozaUserUpdateResponse : IValvozaUserUpdateResponse {
		public ValvozaUser User { get; set; }
		public bool Success { get; set; }
		public int ErrorCode { get; set; }
		public string ErrorMessage { get; set; }
	}

	private sealed class ValvozaUserDeleteResponse : IValvozaUserDeleteResponse {
		public bool Success { get; set; }
		public int ErrorCode { get; set; }
		public string ErrorMessage { get; set; }
	}

	private sealed class CommandTypeResponse : ICommandTypesResponse {
		/// <summary>
		/// ToList enumerates the source once, at mapping time, so a deferred query runs here. A
		/// null source throws ArgumentNullException.
		/// </summary>
		public CommandTypeResponse(IEnumerable<CommandType> commandTypes, string nextCursor = null) {
			CommandTypes = commandTypes.ToList();
			PagingResponse = new PagingResponse(nextCursor);
		}

		public IList<CommandType> CommandTypes { get; }

		public PagingResponse PagingResponse { get; }
	}

	private sealed class EventTypeResponse : IEventTypesResponse {
		public EventTypeResponse(IEnumerable<EventType> eventTypes, string nextCursor = null) {
			EventTypes = eventTypes.ToList();
			PagingResponse = new PagingResponse(nextCursor);
		}

		public IList<EventType> EventTypes { get; }

		public PagingResponse PagingResponse { get; }
	}

	private sealed class AreaTypeResponse : IAreaTypesResponse {
		/// <summary>
		/// Area types carry no paging, so the map passes only the list.
		/// </summary>
		public AreaTypeResponse(IEnumerable<AreaType> areaTypes) {
			AreaTypes = areaTypes.ToList();
		}

		public IList<AreaType> AreaTypes { get; }
	}

	private sealed class DeviceTypeResponse : IDeviceTypesResponse {
		public DeviceTypeResponse(IEnumerable<DeviceType> deviceTypes, string nextCursor = null) {
			DeviceTypes = deviceTypes.ToList();
			PagingResponse = new PagingResponse(nextCursor);
		}

		public IList<DeviceType> DeviceTypes { get; }

		public PagingResponse PagingResponse { get; }
	}

	/// <summary>
	/// The name-based map fills these settable properties from VersionModel members with the same
	/// names.
	/// </summary>
	private sealed class VersionFact : IVersionFact {
		public string Id { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public bool IsApi { get; set; }
		public string Version { get; set; }
		public string ProductVersion { get; set; }
	}
}
