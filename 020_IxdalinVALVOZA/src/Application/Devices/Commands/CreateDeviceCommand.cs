/*
 * Holds the input for registering a device: name, description, product id, IPv4 address, port and
 * login credentials, all fixed at construction.
 */
using System.ComponentModel.DataAnnotations;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Models.Devices;

namespace Ixdalin.VALVOZA.Application.Devices.Commands
{
	internal sealed record CreateDeviceCommand : IRequest<ResultModel<DeviceConfig>>
	{
		public CreateDeviceCommand(string name, string description, string productId, string ipv4, string username, string password, ushort port)
		{
			// Every string except description must be non-null and not whitespace, so description
			// alone may be null or empty.
			ArgumentException.ThrowIfNullOrWhiteSpace(name);
			ArgumentException.ThrowIfNullOrWhiteSpace(productId);
			ArgumentException.ThrowIfNullOrWhiteSpace(ipv4);
			ArgumentException.ThrowIfNullOrWhiteSpace(username);
			ArgumentException.ThrowIfNullOrWhiteSpace(password);

			Name = name;
			Description = description;
			ProductId = productId;
			IPV4 = ipv4;
			Username = username;
			Password = password;
			Port = port;

		}

		/// <summary>
		/// The 512-character limits are attributes only; the constructor does not check lengths.
		/// </summary>
		[MaxLength(512)]
		public string Name { get; }

		[MaxLength(512)]
		public string Description { get; }

		[MaxLength(512)]
		public string ProductId { get; }

		[MaxLength(512)]
		public string IPV4 { get; }

		/// <summary>
		/// As a ushort, the port can be 0 to 65535, and 0 is not rejected here.
		/// </summary>
		public ushort Port { get; }

		[MaxLength(512)]
		public string Username { get; }

		[MaxLength(512)]
		public string Password { get; }
	}
}
