using Ixdalin.Vms.Shared.Subsystem.Contracts;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Entities;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Services;
using System;
using System.Threading;
using System.Collections.Generic;
using Ixdalin.Utilities;
using log4net;
using System.Threading.Tasks;
using Ixdalin.Platform.Access.Client;
using Ixdalin.Platform.Access.Client.Models;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.DefaultMapper;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Proxy;
using System.Net.Http;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Services
{
	/// <summary>
	/// Builds the entity tree of controllers, entrances, doors, readers, relays and inputs from the
	/// flat device list of the server.
	/// </summary>
	internal sealed class AcsEntityService : IAcsEntityService, IAcsService
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof(AcsEntityService));

		private IAcsProxyInternal acsProxy;

		public void Init(IAcsProxyInternal proxy)
		{
			acsProxy = proxy;
		}

		public async Task<AcsSystem> GetEntityTreeAsync(CancellationToken cancellationToken)
		{
			if (acsProxy == null)
			{
				throw new ProxyCommunicationException("Acs proxy is not connected");
			}

			var client = acsProxy.AccessClient;
			if (!acsProxy.IsConnected ||
				client == null)
			{
				throw new ProxyCommunicationException("Acs proxy is not connected");
			}

			try
			{
				// 1st step: Create tree from GARTEVO root entity (AcsSystem) downwards (and don't care about "deviceId -> parentId" relation of AcsDevices)
				var dictAmsDeviceId2AmsDevice = new Dictionary<string, Device>();
				// Holds only devices whose type maps to a tree entity; devices with unknown or
				// unmapped types stay in the raw device map so their ids can still be walked
				// through as parents.
				var dictAmsDeviceId2GartevoEntity = new Dictionary<string, AcsEntityNode>();
				var systemDescriptor = acsProxy.AcsDescriptors.SystemDescriptor;
				// The system type is passed twice, as both id and name of the root node.
				var rootGartevoSystem = new AcsSystem(acsProxy.AcsDescriptors.AcsSystemType,
					acsProxy.AcsDescriptors.AcsSystemType,
					systemDescriptor.Version);

				var devices = await client.Devices.GetAllAsync(null, cancellationToken);
				if (Logger.IsDebugEnabled)
				{
					LogDevices(devices);
				}

				var mappingProvider = acsProxy.AcsDescriptors.MappingProvider;
				// A repeated device id overwrites the earlier entry in both maps, so the last
				// device with that id wins.
				foreach (var amsDevice in devices)
				{
					dictAmsDeviceId2AmsDevice[amsDevice.Id] = amsDevice;

					var deviceType = acsProxy.AcsDescriptors.GetDeviceType(amsDevice.DeviceTypeId);
					if (deviceType == null)
					{
						Logger.Info("No device type found for device: Name = " + amsDevice.Name + ", Description = " +
							amsDevice.Description + ", DeviceTypeId = " + amsDevice.DeviceTypeId);
						continue;
					}
					// Controllers are the only nodes hung directly under the root here; all other
					// kinds get their parent in the second pass.
					if (mappingProvider.IsController(deviceType))
					{
						var controller = new AcsController(amsDevice.Id, amsDevice.Name);
						dictAmsDeviceId2GartevoEntity[amsDevice.Id] = controller;
						rootGartevoSystem.AddChild(controller);
					}
					else if (mappingProvider.IsEntrance(deviceType))
					{
						var entrance = new AcsEntrance(amsDevice.Id, amsDevice.Name);
						dictAmsDeviceId2GartevoEntity[amsDevice.Id] = entrance;
					}
					else if (mappingProvider.IsDoor(deviceType))
					{
						var door = new AcsDoor(amsDevice.Id, amsDevice.Name);
						dictAmsDeviceId2GartevoEntity[amsDevice.Id] = door;
					}
					else if (mappingProvider.IsReader(deviceType))
					{
						bool hasCameraLink = acsProxy.AcsDescriptors.MappingProvider.VideoVerificationEnabled(amsDevice);
						var reader = new AcsReader(amsDevice.Id, amsDevice.Name, hasCameraLink);
						dictAmsDeviceId2GartevoEntity[amsDevice.Id] = reader;
					}
					else if (mappingProvider.IsControllerRelay(deviceType))
					{
						var relay = new AcsControllerRelay(amsDevice.Id, amsDevice.Name);
						dictAmsDeviceId2GartevoEntity[amsDevice.Id] = relay;
					}
					else if (mappingProvider.IsControllerInput(deviceType))
					{
						var input = new AcsControllerInput(amsDevice.Id, amsDevice.Name);
						dictAmsDeviceId2GartevoEntity[amsDevice.Id] = input;
					}
				}
				// Checked once after the whole device pass, since the first pass itself makes no
				// cancellable calls.
				cancellationToken.ThrowIfCancellationRequested();

				// 2nd step: build complete GARTEVO tree by using the deviceId -> parentId relation, i.e. the full AMS tree
				foreach (var entityNode in dictAmsDeviceId2GartevoEntity.Values)
				{
					// Process only the GARTEVO nodes in dictionary, that so far have not been parented - let them have parents from the full AMS tree.
					if (entityNode.Parent == null)
					{
						Device device;
						if (dictAmsDeviceId2AmsDevice.TryGetValue(entityNode.Id, out device))
						{
							// Problem: The GARTEVO tree projection of the AMS full tree must skip the AcsDevice layer (i.e. If entityNode is a type derived from AcsDevice)
							// Nevertheless a AcsDevice can only (within GARTEVO) be appended/skipped/resolved if there are GARTEVO nodes for both,
							// the AcsDevice, and its parent "device id" which is also of type AcsDevice.
							var useParentIdNotParentIdOfParent = entityNode is AcsControllerInput || entityNode is AcsControllerRelay;
							var parentId = useParentIdNotParentIdOfParent ? dictAmsDeviceId2AmsDevice[device.ParentId].ParentId : device.ParentId;
							Device parentDevice;
							// The parent is looked up in the raw map and then in the
							// entity map; a parent that is a device of unmapped type leaves
							// the node out of the tree. A parent id absent from the server list just
							// leaves the node out of the tree.
							if (dictAmsDeviceId2AmsDevice.TryGetValue(parentId, out parentDevice) && dictAmsDeviceId2GartevoEntity.ContainsKey(parentId))
							{
								dictAmsDeviceId2GartevoEntity[parentId].AddChild(entityNode);
							}
						}
					}
				}

				return rootGartevoSystem;
			}
			catch (OperationCanceledException ex)
			{
				if (cancellationToken.IsCancellationRequested)
				{
					Logger.WarnFormat("Acs system '{0}' | Retrieving entities has been canceled.", Utility.GetHost(acsProxy.NetworkAddress));
					throw;
				}

				throw new ProxyCommunicationException("Error retrieving Acs entities. See inner exception.", ex);
			}
			catch (Exception ex)
			{
				Logger.ErrorFormat("Acs system '{0}' | Retrieving entities failed with an exception: {1}", Utility.GetHost(acsProxy.NetworkAddress), ex);
				throw new ProxyCommunicationException("Error retrieving Acs entities. See inner exception.", ex);
			}
		}

		private void LogDevices(IList<Device> devices)
		{
			Logger.DebugFormat("Acs system '{0}' | Retrieved {1} devices, starting creation of GARTEVO entity tree", Utility.GetHost(acsProxy.NetworkAddress), devices.Count);
			foreach (var amsDevice in devices)
			{
				Logger.DebugFormat("\tDevice '{0}' | description '{1}' | device type id '{2}' | id '{3}' | parent id '{4}'", amsDevice.Name, amsDevice.Description ?? "<null>", amsDevice.DeviceTypeId, amsDevice.Id, amsDevice.ParentId ?? "<null>");
				if (amsDevice.Capabilities != null)
				{
					foreach (var capability in amsDevice.Capabilities)
					{
						Logger.DebugFormat("\t\tcapability '{0}'", capability);
					}
				}
			}
		}

		public void Dispose()
		{
		}
	}
}
