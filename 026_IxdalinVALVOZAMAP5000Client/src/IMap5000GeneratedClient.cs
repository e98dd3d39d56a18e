using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;

#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
#pragma warning disable 114 // Disable "CS0114 '{derivedDto}.RaisePropertyChanged(String)' hides inherited member 'dtoBase.RaisePropertyChanged(String)'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword."
#pragma warning disable 472 // Disable "CS0472 The result of a bool comparison is always 'x' since a value of type 'bool' is never equal to 'null' of type 'bool?'
#pragma warning disable 612  // Disable "CS0612 '...' is obsolete"
#pragma warning disable 649  // Disable "CS0649 Field is never assigned to, and will always have its default value null"
#pragma warning disable 1573 // Disable "CS1573 Parameter '...' has no matching param tag in the XML comment for ...
#pragma warning disable 1591 // Disable "CS1591 Missing XML comment for publicly visible type or member ..."
#pragma warning disable 1998 // Disable "CS1998 This async method lacks 'await' operators and will run synchronously."

namespace Ixdalin.VALVOZA.MAP5000.Client
{
	[System.CodeDom.Compiler.GeneratedCode("NSwag", "13.20.0.0 (NJsonSchema v10.9.0.0 (Newtonsoft.Json v12.0.0.0))")]
	public interface IMap5000GeneratedClient
	{
		System.Threading.Tasks.Task<Desc> GetdescAsync();
		System.Threading.Tasks.Task<Desc> GetdescAsync(System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Time_out> GetTimeAsync();
		System.Threading.Tasks.Task<Time_out> GetTimeAsync(System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task SetTimeAsync(Time_in body);
		System.Threading.Tasks.Task SetTimeAsync(Time_in body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<AreaList> GetAreasAsync();
		System.Threading.Tasks.Task<AreaList> GetAreasAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostAreasAsync(AreaArm body);
		System.Threading.Tasks.Task PostAreasAsync(AreaArm body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Area> GetArea_SIIDAsync(string area_SIID);
		System.Threading.Tasks.Task<Area> GetArea_SIIDAsync(string area_SIID, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task<AreaPostResponses> PostArea_SIIDAsync(string area_SIID, AreaArm body);
		System.Threading.Tasks.Task<AreaPostResponses> PostArea_SIIDAsync(string area_SIID, AreaArm body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Panel> GetPanelAsync();
		System.Threading.Tasks.Task<Panel> GetPanelAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostPanelAsync(DeviceRestart body);
		System.Threading.Tasks.Task PostPanelAsync(DeviceRestart body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Config> GetConficAsync();
		System.Threading.Tasks.Task<Config> GetConficAsync(System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<SubList> GetSubAsync();
		System.Threading.Tasks.Task<SubList> GetSubAsync(System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<CreatedSub> PostSubAsync(CreateSub body);
		System.Threading.Tasks.Task<CreatedSub> PostSubAsync(CreateSub body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Sub> GetSub_SIIDAsync(string sub_SIID);
		System.Threading.Tasks.Task<Sub> GetSub_SIIDAsync(string sub_SIID, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<FetchedEvents> PostSub_SIIDAsync(string sub_SIID, FetchEvents body);
		System.Threading.Tasks.Task<FetchedEvents> PostSub_SIIDAsync(string sub_SIID, FetchEvents body, System.Threading.CancellationToken cancellationToken);

		/// <returns>Internal server error</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task DeleteSub_SIIDAsync(string sub_SIID);
		System.Threading.Tasks.Task DeleteSub_SIIDAsync(string sub_SIID, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<FileResponse> GetsupportfileAsync();
		System.Threading.Tasks.Task<FileResponse> GetsupportfileAsync(System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Network_get> GetNetworkAsync();
		System.Threading.Tasks.Task<Network_get> GetNetworkAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostNetworkAsync(Network_post body);
		System.Threading.Tasks.Task PostNetworkAsync(Network_post body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<BatteryList> GetBatteriesAsync();
		System.Threading.Tasks.Task<BatteryList> GetBatteriesAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostBatteriesAsync(DeviceEnableDisable body);
		System.Threading.Tasks.Task PostBatteriesAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Battery> GetBattery_SIIDAsync(string battery_SIID);
		System.Threading.Tasks.Task<Battery> GetBattery_SIIDAsync(string battery_SIID, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostBattery_SIIDAsync(string battery_SIID, DeviceEnableDisable body);
		System.Threading.Tasks.Task PostBattery_SIIDAsync(string battery_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<BatterychargerList> GetBatterychargersAsync();
		System.Threading.Tasks.Task<BatterychargerList> GetBatterychargersAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostBatterychargersAsync(DeviceEnableDisable body);
		System.Threading.Tasks.Task PostBatterychargersAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Batterycharger> GetBatterycharger_SIIDAsync(string batterycharger_SIID);
		System.Threading.Tasks.Task<Batterycharger> GetBatterycharger_SIIDAsync(string batterycharger_SIID, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostBatterycharger_SIIDAsync(string batterycharger_SIID, DeviceEnableDisable body);
		System.Threading.Tasks.Task PostBatterycharger_SIIDAsync(string batterycharger_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<BlocklockList> GetBlocklocksAsync();
		System.Threading.Tasks.Task<BlocklockList> GetBlocklocksAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostBlocklocksAsync(DeviceEnableDisable body);
		System.Threading.Tasks.Task PostBlocklocksAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Blocklock> GetBlocklock_SIIDAsync(string blocklock_SIID);
		System.Threading.Tasks.Task<Blocklock> GetBlocklock_SIIDAsync(string blocklock_SIID, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostBlocklock_SIIDAsync(string blocklock_SIID, DeviceEnableDisable body);
		System.Threading.Tasks.Task PostBlocklock_SIIDAsync(string blocklock_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<CouplerList> GetCouplersAsync();
		System.Threading.Tasks.Task<CouplerList> GetCouplersAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostCouplersAsync(DeviceEnableDisable body);
		System.Threading.Tasks.Task PostCouplersAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Coupler> GetCoupler_SIIDAsync(string coupler_SIID);
		System.Threading.Tasks.Task<Coupler> GetCoupler_SIIDAsync(string coupler_SIID, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostCoupler_SIIDAsync(string coupler_SIID, DeviceEnableDisable body);
		System.Threading.Tasks.Task PostCoupler_SIIDAsync(string coupler_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<DevicesList> GetdevicesAsync();
		System.Threading.Tasks.Task<DevicesList> GetdevicesAsync(System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Device> GetDevice_SIIDAsync(string device_SIID);
		System.Threading.Tasks.Task<Device> GetDevice_SIIDAsync(string device_SIID, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<FireDetectorList> GetfireDetectorsAsync();
		System.Threading.Tasks.Task<FireDetectorList> GetfireDetectorsAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostfireDetectorsAsync(DeviceEnableDisable body);
		System.Threading.Tasks.Task PostfireDetectorsAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<FireDetector> GetFiredetectorAsync(string fireDetector_SIID);
		System.Threading.Tasks.Task<FireDetector> GetFiredetectorAsync(string fireDetector_SIID, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task Firedetector_SIIDAsync(string fireDetector_SIID, DeviceEnableDisable body);
		System.Threading.Tasks.Task Firedetector_SIIDAsync(string fireDetector_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Printer> GetPrinter_SIIDAsync(string printer_SIID);
		System.Threading.Tasks.Task<Printer> GetPrinter_SIIDAsync(string printer_SIID, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostPrinter_SIIDAsync(string printer_SIID, DeviceEnableDisable body);
		System.Threading.Tasks.Task PostPrinter_SIIDAsync(string printer_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<GroundfaultList> GetGroundfaultsAsync();
		System.Threading.Tasks.Task<GroundfaultList> GetGroundfaultsAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostGroundfaultsAsync(DeviceEnableDisable body);
		System.Threading.Tasks.Task PostGroundfaultsAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Groundfault> GetGroundfault_SIIDAsync(string groundfault_SIID);
		System.Threading.Tasks.Task<Groundfault> GetGroundfault_SIIDAsync(string groundfault_SIID, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostGroundfault_SIIDAsync(string groundfault_SIID, DeviceEnableDisable body);
		System.Threading.Tasks.Task PostGroundfault_SIIDAsync(string groundfault_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<IncList> GetIncAsync();
		System.Threading.Tasks.Task<IncList> GetIncAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostIncAsync(IncidentResource body);
		System.Threading.Tasks.Task PostIncAsync(IncidentResource body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<InternalProgramList> GetInternalprogramsAsync();
		System.Threading.Tasks.Task<InternalProgramList> GetInternalprogramsAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostInternalprogramsAsync(DeviceActivateDeactivate body);
		System.Threading.Tasks.Task PostInternalprogramsAsync(DeviceActivateDeactivate body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<InternalProgram> GetInternalprogram_SIIDAsync(string internalprogram_SIID);
		System.Threading.Tasks.Task<InternalProgram> GetInternalprogram_SIIDAsync(string internalprogram_SIID, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task<IpArmingInfo> PostInterprogram_SIIDAsync(string internalprogram_SIID, DeviceActivateDeactivate body);
		System.Threading.Tasks.Task<IpArmingInfo> PostInterprogram_SIIDAsync(string internalprogram_SIID, DeviceActivateDeactivate body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task GetIpchistoryAsync();
		System.Threading.Tasks.Task GetIpchistoryAsync(System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<KeypadList> GetKeypadsAsync();
		System.Threading.Tasks.Task<KeypadList> GetKeypadsAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostKeypadsAsync(DeviceEnableDisable body);
		System.Threading.Tasks.Task PostKeypadsAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Keypad> GetKeypad_SIIDAsync(string keypad_SIID);
		System.Threading.Tasks.Task<Keypad> GetKeypad_SIIDAsync(string keypad_SIID, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostKeypad_SIIDAsync(string keypad_SIID, DeviceActivateDeactivate body);
		System.Threading.Tasks.Task PostKeypad_SIIDAsync(string keypad_SIID, DeviceActivateDeactivate body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task GetKeyswitchesAsync();
		System.Threading.Tasks.Task GetKeyswitchesAsync(System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task Getkeyswitch_SIIDAsync(string keyswitch_SIID);
		System.Threading.Tasks.Task Getkeyswitch_SIIDAsync(string keyswitch_SIID, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<LsnGatewayList> GetlsnGatewaysAsync();
		System.Threading.Tasks.Task<LsnGatewayList> GetlsnGatewaysAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostlsnGatewaysAsync(DeviceEnableDisable body);
		System.Threading.Tasks.Task PostlsnGatewaysAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<LsnGateway> Get_lsnGateway_SIIDAsync(string lsnGateway_SIID);
		System.Threading.Tasks.Task<LsnGateway> Get_lsnGateway_SIIDAsync(string lsnGateway_SIID, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostlsnGateway_SIIDAsync(string lsnGateway_SIID, DeviceEnableDisable body);
		System.Threading.Tasks.Task PostlsnGateway_SIIDAsync(string lsnGateway_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<DEModule> Get_DEModule_SIIDAsync(string dEModule_SIID);
		System.Threading.Tasks.Task<DEModule> Get_DEModule_SIIDAsync(string dEModule_SIID, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostDEModule_SIIDAsync(string dEModule_SIID, DeviceEnableDisable body);
		System.Threading.Tasks.Task PostDEModule_SIIDAsync(string dEModule_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<LsnauxList> GetLsnauxsAsync();
		System.Threading.Tasks.Task<LsnauxList> GetLsnauxsAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostLsnauxsAsync(DeviceEnableDisable body);
		System.Threading.Tasks.Task PostLsnauxsAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Lsnaux> GetLsnaux_SIIDAsync(string lsnaux_SIID);
		System.Threading.Tasks.Task<Lsnaux> GetLsnaux_SIIDAsync(string lsnaux_SIID, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostLsnaus_SIIDAsync(string lsnaux_SIID, DeviceEnableDisable body);
		System.Threading.Tasks.Task PostLsnaus_SIIDAsync(string lsnaux_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<LsnbusList> GetLsnbusesAsync();
		System.Threading.Tasks.Task<LsnbusList> GetLsnbusesAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostLsnbusesAsync(DeviceEnableDisable body);
		System.Threading.Tasks.Task PostLsnbusesAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Lsnbus> GetLsnbus_SIIDAsync(string lsnbus_SIID);
		System.Threading.Tasks.Task<Lsnbus> GetLsnbus_SIIDAsync(string lsnbus_SIID, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostLsnbus_SIIDAsync(string lsnbus_SIID, DeviceEnableDisable body);
		System.Threading.Tasks.Task PostLsnbus_SIIDAsync(string lsnbus_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<MainList> GetMainsAsync();
		System.Threading.Tasks.Task<MainList> GetMainsAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostMainsAsync(DeviceEnableDisable body);
		System.Threading.Tasks.Task PostMainsAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Main> GetMain_SIIDAsync(string main_SIID);
		System.Threading.Tasks.Task<Main> GetMain_SIIDAsync(string main_SIID, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostMain_SIIDAsync(string main_SIID, DeviceEnableDisable body);
		System.Threading.Tasks.Task PostMain_SIIDAsync(string main_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<OutputList> GetOutputsAsync();
		System.Threading.Tasks.Task<OutputList> GetOutputsAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostOutputsAsync(DeviceEnableDisable body);
		System.Threading.Tasks.Task PostOutputsAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Output> GetOutput_SIIDAsync(string output_SIID);
		System.Threading.Tasks.Task<Output> GetOutput_SIIDAsync(string output_SIID, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostOutput_SIIDAsync(string output_SIID, DeviceEnableDisable body);
		System.Threading.Tasks.Task PostOutput_SIIDAsync(string output_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<PointList> GetPointsAsync();
		System.Threading.Tasks.Task<PointList> GetPointsAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostPointsAsync(DeviceEnableDisable body);
		System.Threading.Tasks.Task PostPointsAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Point> GetPoint_SiidAsync(string point_SIID);
		System.Threading.Tasks.Task<Point> GetPoint_SiidAsync(string point_SIID, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostPoint_SIIDAsync(string point_SIID, DeviceEnableDisable body);
		System.Threading.Tasks.Task PostPoint_SIIDAsync(string point_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task GetPowerDevicesAsync();
		System.Threading.Tasks.Task GetPowerDevicesAsync(System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task GetpowerDevice_SIIDAsync(string powerDevice_SIID);
		System.Threading.Tasks.Task GetpowerDevice_SIIDAsync(string powerDevice_SIID, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<PowerSupplyList> GetPowersuppliesAsync();
		System.Threading.Tasks.Task<PowerSupplyList> GetPowersuppliesAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostPowersuppliesAsync(DeviceEnableDisable body);
		System.Threading.Tasks.Task PostPowersuppliesAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<PowerSupply> GetPosersupply_SIIDAsync(string powerSupply_SIID);
		System.Threading.Tasks.Task<PowerSupply> GetPosersupply_SIIDAsync(string powerSupply_SIID, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostPowersupply_SIIDAsync(string powerSupply_SIID, DeviceEnableDisable body);
		System.Threading.Tasks.Task PostPowersupply_SIIDAsync(string powerSupply_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<PsCanOpList> GetPsCanOpListAsync();
		System.Threading.Tasks.Task<PsCanOpList> GetPsCanOpListAsync(System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<PsCanOp> GetPsCanOp_SIIDAsync(string psCanOp_SIID);
		System.Threading.Tasks.Task<PsCanOp> GetPsCanOp_SIIDAsync(string psCanOp_SIID, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Communicator> Getcommunicator_SIIDAsync(string communicator_SIID);
		System.Threading.Tasks.Task<Communicator> Getcommunicator_SIIDAsync(string communicator_SIID, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<SmartkeyList> GetSmartkeysAsync();
		System.Threading.Tasks.Task<SmartkeyList> GetSmartkeysAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostSmartkeysAsync(DeviceEnableDisable body);
		System.Threading.Tasks.Task PostSmartkeysAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Smartkey> GetSmartkey_SIIDAsync(string smartkey_SIID);
		System.Threading.Tasks.Task<Smartkey> GetSmartkey_SIIDAsync(string smartkey_SIID, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostSmartkey_SIIDAsync(string smartkey_SIID, DeviceEnableDisable body);
		System.Threading.Tasks.Task PostSmartkey_SIIDAsync(string smartkey_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<SupervisedConnsList> GetSupervisedConnsAsync();
		System.Threading.Tasks.Task<SupervisedConnsList> GetSupervisedConnsAsync(System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<SupervisedConns> GetSupervisedConns_SIIDAsync(string supervisedConns_SIID);
		System.Threading.Tasks.Task<SupervisedConns> GetSupervisedConns_SIIDAsync(string supervisedConns_SIID, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostSupervisedConnsAsync(string supervisedConns_SIID, DeviceEnableDisable body);
		System.Threading.Tasks.Task PostSupervisedConnsAsync(string supervisedConns_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<OiiInterface> Get1_1system_15_1Async();
		System.Threading.Tasks.Task<OiiInterface> Get1_1system_15_1Async(System.Threading.CancellationToken cancellationToken);

		/// <returns>Internal server error</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task Post1_1system_15_1Async(DeviceEnableDisable body);
		System.Threading.Tasks.Task Post1_1system_15_1Async(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<WalktestList> GetWalktestsAsync();
		System.Threading.Tasks.Task<WalktestList> GetWalktestsAsync(System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task DeleteWalktestsAsync();
		System.Threading.Tasks.Task DeleteWalktestsAsync(System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Walktest> GetWalktest_SIIDAsync(string walktest_SIID);
		System.Threading.Tasks.Task<Walktest> GetWalktest_SIIDAsync(string walktest_SIID, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task<DiagnoseResponse> PostWalktest_SIIDAsync(string walktest_SIID, Diagnose body);
		System.Threading.Tasks.Task<DiagnoseResponse> PostWalktest_SIIDAsync(string walktest_SIID, Diagnose body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task DeleteWalktest_SIIDAsync(string walktest_SIID);
		System.Threading.Tasks.Task DeleteWalktest_SIIDAsync(string walktest_SIID, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Users> GetUsersAsync();
		System.Threading.Tasks.Task<Users> GetUsersAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostUsersAsync(UserActivate body);
		System.Threading.Tasks.Task PostUsersAsync(UserActivate body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<User> GetUserIDAsync(string userID);
		System.Threading.Tasks.Task<User> GetUserIDAsync(string userID, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostUserIDAsync(string userID, UserActivate body);
		System.Threading.Tasks.Task PostUserIDAsync(string userID, UserActivate body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<History> GetHistoryAsync();
		System.Threading.Tasks.Task<History> GetHistoryAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task<UserModelSyncID> PostUsermodelAsync(UserModelPost body);
		System.Threading.Tasks.Task<UserModelSyncID> PostUsermodelAsync(UserModelPost body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<UserModel> GetUsermodelByIdAsync(string id);
		System.Threading.Tasks.Task<UserModel> GetUsermodelByIdAsync(string id, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task<UserModelList> GetUsermodellistAsync(Property? property);
		System.Threading.Tasks.Task<UserModelList> GetUsermodellistAsync(Property? property, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task<UserModelList> PostUsermodellistAsync(UserModellistPost body);
		System.Threading.Tasks.Task<UserModelList> PostUsermodellistAsync(UserModellistPost body, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task<DayModelSyncID> PostDayModelAsync(Daymodel_body body);
		System.Threading.Tasks.Task<DayModelSyncID> PostDayModelAsync(Daymodel_body body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Inline_response_200_1> GetDaymodelAsync(string dayModelID);
		System.Threading.Tasks.Task<Inline_response_200_1> GetDaymodelAsync(string dayModelID, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task<DayModelList> GetDaymodellistAsync();
		System.Threading.Tasks.Task<DayModelList> GetDaymodellistAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task<DayModelList> PostdaymodellistAsync(DayModellistPost body);
		System.Threading.Tasks.Task<DayModelList> PostdaymodellistAsync(DayModellistPost body, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task<TimeModelSyncID> PostTimemodelAsync(Timemodel_body body);
		System.Threading.Tasks.Task<TimeModelSyncID> PostTimemodelAsync(Timemodel_body body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Inline_response_200_2> GetTimemodelAsync(string timeModelID);
		System.Threading.Tasks.Task<Inline_response_200_2> GetTimemodelAsync(string timeModelID, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task<TimeModelList> GetTimemodellistAsync();
		System.Threading.Tasks.Task<TimeModelList> GetTimemodellistAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task<TimeModelList> PosttimemodellistAsync(TimeModellistPost body);
		System.Threading.Tasks.Task<TimeModelList> PosttimemodellistAsync(TimeModellistPost body, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task<SpecialDayModelSyncID> PostSpecialdaymodelAsync(Specialdaymodel_body body);
		System.Threading.Tasks.Task<SpecialDayModelSyncID> PostSpecialdaymodelAsync(Specialdaymodel_body body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Inline_response_200_3> GetSpecialdaymodelAsync(string specialDayModelID);
		System.Threading.Tasks.Task<Inline_response_200_3> GetSpecialdaymodelAsync(string specialDayModelID, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<SpecialDayModelList> GetSpecialdaymodellistAsync();
		System.Threading.Tasks.Task<SpecialDayModelList> GetSpecialdaymodellistAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task<SpecialDayModelList> PostspecialdaymodellistAsync(SpecialDayModellistPost body);
		System.Threading.Tasks.Task<SpecialDayModelList> PostspecialdaymodellistAsync(SpecialDayModellistPost body, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task<SmartkeyModelSyncID> PostSmartkeymodelAsync(Smartkeymodel_body body);
		System.Threading.Tasks.Task<SmartkeyModelSyncID> PostSmartkeymodelAsync(Smartkeymodel_body body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Inline_response_200_4> GetSmartkeymodelAsync(string smartkeyModelID);
		System.Threading.Tasks.Task<Inline_response_200_4> GetSmartkeymodelAsync(string smartkeyModelID, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task<SmartkeyModelList> GetSmartkeymodellistAsync();
		System.Threading.Tasks.Task<SmartkeyModelList> GetSmartkeymodellistAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task<SmartkeyModelList> PostSmartkeymodellistAsync(SmartkeyModelListPost body);
		System.Threading.Tasks.Task<SmartkeyModelList> PostSmartkeymodellistAsync(SmartkeyModelListPost body, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task<AreaAndTimeModelSyncID> PostAreaandtimemodelAsync(Areaandtimemodel_body body);
		System.Threading.Tasks.Task<AreaAndTimeModelSyncID> PostAreaandtimemodelAsync(Areaandtimemodel_body body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Inline_response_200_5> GetAreaandtimemodelAsync(string areaAndTimeModelID);
		System.Threading.Tasks.Task<Inline_response_200_5> GetAreaandtimemodelAsync(string areaAndTimeModelID, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<AreaAndTimeModelList> GetAreaandtimemodellistAsync();
		System.Threading.Tasks.Task<AreaAndTimeModelList> GetAreaandtimemodellistAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task<AreaAndTimeModelList> PostareaandtimemodellistAsync(AreaAndTimeModellistPost body);
		System.Threading.Tasks.Task<AreaAndTimeModelList> PostareaandtimemodellistAsync(AreaAndTimeModellistPost body, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task<AccessModelSyncID> PostAccessmodelAsync(Accessmodel_body body);
		System.Threading.Tasks.Task<AccessModelSyncID> PostAccessmodelAsync(Accessmodel_body body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Inline_response_200_6> GetAccessmodelAsync(string accessModelID);
		System.Threading.Tasks.Task<Inline_response_200_6> GetAccessmodelAsync(string accessModelID, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task<AccessModelList> GetAccessmodellistAsync();
		System.Threading.Tasks.Task<AccessModelList> GetAccessmodellistAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task<AccessModelList> PostaccessmodellistAsync(AccessModelistPost body);
		System.Threading.Tasks.Task<AccessModelList> PostaccessmodellistAsync(AccessModelistPost body, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task<PermissionModelSyncID> PostPermisionmodelAsync(Permissionmodel_body body);
		System.Threading.Tasks.Task<PermissionModelSyncID> PostPermisionmodelAsync(Permissionmodel_body body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Inline_response_200_7> GetPermissionmodelAsync(string permissionModelID);
		System.Threading.Tasks.Task<Inline_response_200_7> GetPermissionmodelAsync(string permissionModelID, System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task<PermissionModelList> GetPermissionmodellistAsync();
		System.Threading.Tasks.Task<PermissionModelList> GetPermissionmodellistAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task<PermissionModelList> PostpermissionmodellistAsync(PermissionModellistPost body);
		System.Threading.Tasks.Task<PermissionModelList> PostpermissionmodellistAsync(PermissionModellistPost body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<SynchronizationIDs> GetSyncstatusAsync();
		System.Threading.Tasks.Task<SynchronizationIDs> GetSyncstatusAsync(System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Mumusergroup_mixarray> GetmumusergroupAsync();
		System.Threading.Tasks.Task<Mumusergroup_mixarray> GetmumusergroupAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostmumusergroupAsync(Mumusergroup_mixarray body);
		System.Threading.Tasks.Task PostmumusergroupAsync(Mumusergroup_mixarray body, System.Threading.CancellationToken cancellationToken);

		System.Threading.Tasks.Task<Sharedkey_get> GetsharedkeyAsync();
		System.Threading.Tasks.Task<Sharedkey_get> GetsharedkeyAsync(System.Threading.CancellationToken cancellationToken);

		/// <returns>Success</returns>
		/// <exception cref="Map5000Exception">A server side error occurred.</exception>
		System.Threading.Tasks.Task PostsharedkeyAsync(Sharedkey_post body);
		System.Threading.Tasks.Task PostsharedkeyAsync(Sharedkey_post body, System.Threading.CancellationToken cancellationToken);

        HttpClient GetHttpClient();

        Task<string> GetCertificateThumbprintAsync(string ip, uint port, TimeSpan timeout, CancellationToken cancellationToken);
	}

}
