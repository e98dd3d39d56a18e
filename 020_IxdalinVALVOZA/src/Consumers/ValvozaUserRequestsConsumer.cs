/*
 * Handles three kinds of user request for VALVOZA from the message bus, using the mediator and
 * AutoMapper. A lookup request asks whether a person is a VALVOZA user by querying the person kept
 * for sync. An update request adds the person to sync or removes them, depending on the user's
 * IsValvozaUser flag. A delete request removes the person from sync. Each handler catches every
 * exception, logs it, and still replies with a failure response built from the data it has. So
 * once a non-empty message arrives, the requester normally gets an answer.
 */
using Ixdalin.VALVOZA.Application.Persons.Commands;
using Ixdalin.VALVOZA.Application.Persons.Queries;
using MediatR;
using AutoMapper;
using Ixdalin.MessageBroker.Contracts.RequestResponse.Valvoza;
using MassTransit;
using Microsoft.Extensions.Logging;
using Ixdalin.MessageBroker.Contracts.Payloads.Valvoza;
using Ixdalin.VALVOZA.Common.Enums;
using Ixdalin.VALVOZA.Common.Models;

namespace Ixdalin.VALVOZA.Consumers
{
	/// <summary>
	/// VALVOZA backend user request consumer.
	/// </summary>
	internal sealed class ValvozaUserRequestsConsumer :
		IConsumer<IValvozaUserRequest>, IConsumer<IValvozaUserUpdateRequest>, IConsumer<IValvozaUserDeleteRequest>
	{
		private readonly ILogger<ValvozaUserRequestsConsumer> _logger;
		private readonly IMediator _mediator;
		private readonly IMapper _mapper;

		/// <summary>
		/// Initializes a new instance of the <see cref="ValvozaUserRequestsConsumer"/> class.
		/// </summary>
		/// <param name="logger">The logger.</param>
		/// <param name="mediator">The mediator.</param>
		/// <param name="mapper">The mapper.</param>
		/// <exception cref="ArgumentNullException"></exception>
		public ValvozaUserRequestsConsumer(ILogger<ValvozaUserRequestsConsumer> logger, IMediator mediator, IMapper mapper)
		{
			_logger = logger ?? throw new ArgumentNullException(nameof(logger));
			_mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));
			_mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
		}

		/// <inheritdoc />
		public async Task Consume(ConsumeContext<IValvozaUserRequest> context)
		{
			if (context?.Message == null)
			{
				return;
			}

			IValvozaUserRequest message = context.Message;
			try
			{
				var person = await _mediator.Send(new GetPersonToSyncQuery { AcePersonId = message.PersonId });
				// A missing person or one flagged as not found both count as not a VALVOZA user.
				var isValvozaUser = person is null ? false : !person.IsNotFound;
				// The reply echoes the requested person id together with the computed flag.
				var response = new ValvozaUser
				{
					PersonId = message.PersonId,
					IsValvozaUser = isValvozaUser,
				};
				await context.RespondAsync<IValvozaUserResponse>(_mapper.Map<IValvozaUserResponse>(response));
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Failed to update user");
				// On failure the response is mapped from a null ValvozaUser, so the requester
				// receives whatever the mapping produces for null.
				await context.RespondAsync<IValvozaUserResponse>(_mapper.Map<ValvozaUser, IValvozaUserResponse>(null));
			}
		}

		/// <inheritdoc />
		public async Task Consume(ConsumeContext<IValvozaUserUpdateRequest> context)
		{
			if (context?.Message == null)
			{
				return;
			}

			// User is read outside the try, but its members are first used inside it. A null User
			// therefore throws inside the try, and the catch replies with a pair of null and the
			// exception.
			var user = context.Message.User;
			try
			{
				// True adds the person to sync and false removes them. Both commands return a
				// ResultModel, so a single Send covers either branch.
				IRequest<ResultModel> sendquery = user.IsValvozaUser
					? new AddPersonToSyncCommand(user.PersonId)
					: new DeletePersonFromSyncCommand(user.PersonId);
				var result = await _mediator.Send(sendquery, context.CancellationToken);

				// Only a result code of exactly Success counts as success. Any other code is
				// reported as a failed update for the same user.
				await context.RespondAsync<IValvozaUserUpdateResponse>(
					_mapper.Map<IValvozaUserUpdateResponse>((user, result.ResultCode == ResultCode.Success)));
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Failed to update user");
				await context.RespondAsync<IValvozaUserUpdateResponse>(_mapper.Map<IValvozaUserUpdateResponse>((user, ex)));
			}
		}

		/// <inheritdoc />
		public async Task Consume(ConsumeContext<IValvozaUserDeleteRequest> context)
		{
			if (context?.Message == null)
			{
				return;
			}

			try
			{
				DeletePersonFromSyncCommand command = new(context.Message.PersonId);
				var result = await _mediator.Send(command, context.CancellationToken);

				// The reply pairs the success flag with the command's Error. If an exception
				// occurs, the pair is false and the exception's message.
				await context.RespondAsync<IValvozaUserDeleteResponse>(
					_mapper.Map<IValvozaUserDeleteResponse>((result.ResultCode == ResultCode.Success, result.Error)));
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Failed to delete user");
				await context.RespondAsync<IValvozaUserDeleteResponse>(
					_mapper.Map<IValvozaUserDeleteResponse>((false, ex.Message)));
			}
		}
	}
}
