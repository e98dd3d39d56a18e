// The class behind IMap5000GeneratedClient: one method per interface member, each an HTTPS request to the
// panel REST API (route and verb derived from the method name; string parameters are path segments).
#pragma warning disable 1591

namespace Ixdalin.VALVOZA.MAP5000.Client
{
	public partial class Map5000GeneratedClient : IMap5000GeneratedClient
	{
		private readonly System.Net.Http.HttpClient _httpClient;
		private static readonly Newtonsoft.Json.JsonSerializerSettings _settings = new Newtonsoft.Json.JsonSerializerSettings
		{
			Converters = { new Newtonsoft.Json.Converters.StringEnumConverter() },
		};

		public Map5000GeneratedClient(System.Net.Http.HttpClient httpClient)
		{
			_httpClient = httpClient;
		}

		public System.Net.Http.HttpClient GetHttpClient()
		{
			return _httpClient;
		}

		/// <summary>
		/// Opens a TLS connection to the panel, accepting any server certificate, and returns that
		/// certificate's thumbprint.
		/// </summary>
		public async System.Threading.Tasks.Task<string> GetCertificateThumbprintAsync(string ip, uint port, System.TimeSpan timeout, System.Threading.CancellationToken cancellationToken)
		{
			using var timeoutSource = System.Threading.CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
			timeoutSource.CancelAfter(timeout);
			using var tcpClient = new System.Net.Sockets.TcpClient();
			await tcpClient.ConnectAsync(ip, (int)port, timeoutSource.Token).ConfigureAwait(false);
			using var sslStream = new System.Net.Security.SslStream(tcpClient.GetStream(), false, (sender, certificate, chain, errors) => true);
			await sslStream.AuthenticateAsClientAsync(new System.Net.Security.SslClientAuthenticationOptions { TargetHost = ip }, timeoutSource.Token).ConfigureAwait(false);
			using var serverCertificate = new System.Security.Cryptography.X509Certificates.X509Certificate2(sslStream.RemoteCertificate!);
			return serverCertificate.Thumbprint;
		}

		private async System.Threading.Tasks.Task SendAsync(System.Net.Http.HttpMethod method, string path, object? body, System.Threading.CancellationToken cancellationToken)
		{
			using var response = await SendRequestAsync(method, path, body, cancellationToken).ConfigureAwait(false);
		}

		private async System.Threading.Tasks.Task<T> SendAsync<T>(System.Net.Http.HttpMethod method, string path, object? body, System.Threading.CancellationToken cancellationToken)
		{
			using var response = await SendRequestAsync(method, path, body, cancellationToken).ConfigureAwait(false);
			if (typeof(T) == typeof(FileResponse))
			{
				var stream = new System.IO.MemoryStream();
				await response.Content.CopyToAsync(stream, cancellationToken).ConfigureAwait(false);
				stream.Position = 0;
				return (T)(object)new FileResponse((int)response.StatusCode, stream);
			}

			var json = await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);
			try
			{
				return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json, _settings)!;
			}
			catch (Newtonsoft.Json.JsonException exception)
			{
				throw new ApiException("Could not deserialize the response body.", (int)response.StatusCode, json, exception);
			}
		}

		private async System.Threading.Tasks.Task<System.Net.Http.HttpResponseMessage> SendRequestAsync(System.Net.Http.HttpMethod method, string path, object? body, System.Threading.CancellationToken cancellationToken)
		{
			using var request = new System.Net.Http.HttpRequestMessage(method, path);
			if (body != null)
			{
				request.Content = new System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body, _settings), System.Text.Encoding.UTF8, "application/json");
			}

			var response = await _httpClient.SendAsync(request, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
			if (!response.IsSuccessStatusCode)
			{
				var text = await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);
				response.Dispose();
				var message = "The HTTP status code of the response was not expected (" + (int)response.StatusCode + ").";
				throw (int)response.StatusCode switch
				{
					400 => new ApiException<Error400>(message, 400, text, ReadError<Error400>(text), null),
					409 => new ApiException<Error409>(message, 409, text, ReadError<Error409>(text), null),
					var status => new ApiException(message, status, text, null),
				};
			}

			return response;
		}

		/// <summary>The panel's error body; an empty or unreadable body gives an empty error.</summary>
		private static T ReadError<T>(string text) where T : new()
		{
			try
			{
				return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(text, _settings) ?? new T();
			}
			catch (Newtonsoft.Json.JsonException)
			{
				return new T();
			}
		}

		private static string ToQueryValue(object value)
		{
			return System.Uri.EscapeDataString(Newtonsoft.Json.JsonConvert.SerializeObject(value, _settings).Trim('"'));
		}

		public System.Threading.Tasks.Task<Desc> GetdescAsync()
		{
			return GetdescAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Desc> GetdescAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Desc>(System.Net.Http.HttpMethod.Get, "desc", null, cancellationToken);
		}

		public System.Threading.Tasks.Task<Time_out> GetTimeAsync()
		{
			return GetTimeAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Time_out> GetTimeAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Time_out>(System.Net.Http.HttpMethod.Get, "time", null, cancellationToken);
		}

		public System.Threading.Tasks.Task SetTimeAsync(Time_in body)
		{
			return SetTimeAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task SetTimeAsync(Time_in body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "time", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<AreaList> GetAreasAsync()
		{
			return GetAreasAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<AreaList> GetAreasAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<AreaList>(System.Net.Http.HttpMethod.Get, "areas", null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostAreasAsync(AreaArm body)
		{
			return PostAreasAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostAreasAsync(AreaArm body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "areas", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<Area> GetArea_SIIDAsync(string area_SIID)
		{
			return GetArea_SIIDAsync(area_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Area> GetArea_SIIDAsync(string area_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Area>(System.Net.Http.HttpMethod.Get, "area" + "/" + System.Uri.EscapeDataString(area_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task<AreaPostResponses> PostArea_SIIDAsync(string area_SIID, AreaArm body)
		{
			return PostArea_SIIDAsync(area_SIID, body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<AreaPostResponses> PostArea_SIIDAsync(string area_SIID, AreaArm body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<AreaPostResponses>(System.Net.Http.HttpMethod.Post, "area" + "/" + System.Uri.EscapeDataString(area_SIID), body, cancellationToken);
		}

		public System.Threading.Tasks.Task<Panel> GetPanelAsync()
		{
			return GetPanelAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Panel> GetPanelAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Panel>(System.Net.Http.HttpMethod.Get, "panel", null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostPanelAsync(DeviceRestart body)
		{
			return PostPanelAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostPanelAsync(DeviceRestart body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "panel", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<Config> GetConficAsync()
		{
			return GetConficAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Config> GetConficAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Config>(System.Net.Http.HttpMethod.Get, "confic", null, cancellationToken);
		}

		public System.Threading.Tasks.Task<SubList> GetSubAsync()
		{
			return GetSubAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<SubList> GetSubAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<SubList>(System.Net.Http.HttpMethod.Get, "sub", null, cancellationToken);
		}

		public System.Threading.Tasks.Task<CreatedSub> PostSubAsync(CreateSub body)
		{
			return PostSubAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<CreatedSub> PostSubAsync(CreateSub body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<CreatedSub>(System.Net.Http.HttpMethod.Post, "sub", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<Sub> GetSub_SIIDAsync(string sub_SIID)
		{
			return GetSub_SIIDAsync(sub_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Sub> GetSub_SIIDAsync(string sub_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Sub>(System.Net.Http.HttpMethod.Get, "sub" + "/" + System.Uri.EscapeDataString(sub_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task<FetchedEvents> PostSub_SIIDAsync(string sub_SIID, FetchEvents body)
		{
			return PostSub_SIIDAsync(sub_SIID, body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<FetchedEvents> PostSub_SIIDAsync(string sub_SIID, FetchEvents body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<FetchedEvents>(System.Net.Http.HttpMethod.Post, "sub" + "/" + System.Uri.EscapeDataString(sub_SIID), body, cancellationToken);
		}

		public System.Threading.Tasks.Task DeleteSub_SIIDAsync(string sub_SIID)
		{
			return DeleteSub_SIIDAsync(sub_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task DeleteSub_SIIDAsync(string sub_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Delete, "sub" + "/" + System.Uri.EscapeDataString(sub_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task<FileResponse> GetsupportfileAsync()
		{
			return GetsupportfileAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<FileResponse> GetsupportfileAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<FileResponse>(System.Net.Http.HttpMethod.Get, "supportfile", null, cancellationToken);
		}

		public System.Threading.Tasks.Task<Network_get> GetNetworkAsync()
		{
			return GetNetworkAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Network_get> GetNetworkAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Network_get>(System.Net.Http.HttpMethod.Get, "network", null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostNetworkAsync(Network_post body)
		{
			return PostNetworkAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostNetworkAsync(Network_post body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "network", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<BatteryList> GetBatteriesAsync()
		{
			return GetBatteriesAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<BatteryList> GetBatteriesAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<BatteryList>(System.Net.Http.HttpMethod.Get, "batteries", null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostBatteriesAsync(DeviceEnableDisable body)
		{
			return PostBatteriesAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostBatteriesAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "batteries", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<Battery> GetBattery_SIIDAsync(string battery_SIID)
		{
			return GetBattery_SIIDAsync(battery_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Battery> GetBattery_SIIDAsync(string battery_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Battery>(System.Net.Http.HttpMethod.Get, "battery" + "/" + System.Uri.EscapeDataString(battery_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostBattery_SIIDAsync(string battery_SIID, DeviceEnableDisable body)
		{
			return PostBattery_SIIDAsync(battery_SIID, body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostBattery_SIIDAsync(string battery_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "battery" + "/" + System.Uri.EscapeDataString(battery_SIID), body, cancellationToken);
		}

		public System.Threading.Tasks.Task<BatterychargerList> GetBatterychargersAsync()
		{
			return GetBatterychargersAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<BatterychargerList> GetBatterychargersAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<BatterychargerList>(System.Net.Http.HttpMethod.Get, "batterychargers", null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostBatterychargersAsync(DeviceEnableDisable body)
		{
			return PostBatterychargersAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostBatterychargersAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "batterychargers", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<Batterycharger> GetBatterycharger_SIIDAsync(string batterycharger_SIID)
		{
			return GetBatterycharger_SIIDAsync(batterycharger_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Batterycharger> GetBatterycharger_SIIDAsync(string batterycharger_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Batterycharger>(System.Net.Http.HttpMethod.Get, "batterycharger" + "/" + System.Uri.EscapeDataString(batterycharger_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostBatterycharger_SIIDAsync(string batterycharger_SIID, DeviceEnableDisable body)
		{
			return PostBatterycharger_SIIDAsync(batterycharger_SIID, body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostBatterycharger_SIIDAsync(string batterycharger_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "batterycharger" + "/" + System.Uri.EscapeDataString(batterycharger_SIID), body, cancellationToken);
		}

		public System.Threading.Tasks.Task<BlocklockList> GetBlocklocksAsync()
		{
			return GetBlocklocksAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<BlocklockList> GetBlocklocksAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<BlocklockList>(System.Net.Http.HttpMethod.Get, "blocklocks", null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostBlocklocksAsync(DeviceEnableDisable body)
		{
			return PostBlocklocksAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostBlocklocksAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "blocklocks", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<Blocklock> GetBlocklock_SIIDAsync(string blocklock_SIID)
		{
			return GetBlocklock_SIIDAsync(blocklock_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Blocklock> GetBlocklock_SIIDAsync(string blocklock_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Blocklock>(System.Net.Http.HttpMethod.Get, "blocklock" + "/" + System.Uri.EscapeDataString(blocklock_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostBlocklock_SIIDAsync(string blocklock_SIID, DeviceEnableDisable body)
		{
			return PostBlocklock_SIIDAsync(blocklock_SIID, body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostBlocklock_SIIDAsync(string blocklock_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "blocklock" + "/" + System.Uri.EscapeDataString(blocklock_SIID), body, cancellationToken);
		}

		public System.Threading.Tasks.Task<CouplerList> GetCouplersAsync()
		{
			return GetCouplersAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<CouplerList> GetCouplersAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<CouplerList>(System.Net.Http.HttpMethod.Get, "couplers", null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostCouplersAsync(DeviceEnableDisable body)
		{
			return PostCouplersAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostCouplersAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "couplers", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<Coupler> GetCoupler_SIIDAsync(string coupler_SIID)
		{
			return GetCoupler_SIIDAsync(coupler_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Coupler> GetCoupler_SIIDAsync(string coupler_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Coupler>(System.Net.Http.HttpMethod.Get, "coupler" + "/" + System.Uri.EscapeDataString(coupler_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostCoupler_SIIDAsync(string coupler_SIID, DeviceEnableDisable body)
		{
			return PostCoupler_SIIDAsync(coupler_SIID, body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostCoupler_SIIDAsync(string coupler_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "coupler" + "/" + System.Uri.EscapeDataString(coupler_SIID), body, cancellationToken);
		}

		public System.Threading.Tasks.Task<DevicesList> GetdevicesAsync()
		{
			return GetdevicesAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<DevicesList> GetdevicesAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<DevicesList>(System.Net.Http.HttpMethod.Get, "devices", null, cancellationToken);
		}

		public System.Threading.Tasks.Task<Device> GetDevice_SIIDAsync(string device_SIID)
		{
			return GetDevice_SIIDAsync(device_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Device> GetDevice_SIIDAsync(string device_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Device>(System.Net.Http.HttpMethod.Get, "device" + "/" + System.Uri.EscapeDataString(device_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task<FireDetectorList> GetfireDetectorsAsync()
		{
			return GetfireDetectorsAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<FireDetectorList> GetfireDetectorsAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<FireDetectorList>(System.Net.Http.HttpMethod.Get, "firedetectors", null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostfireDetectorsAsync(DeviceEnableDisable body)
		{
			return PostfireDetectorsAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostfireDetectorsAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "firedetectors", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<FireDetector> GetFiredetectorAsync(string fireDetector_SIID)
		{
			return GetFiredetectorAsync(fireDetector_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<FireDetector> GetFiredetectorAsync(string fireDetector_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<FireDetector>(System.Net.Http.HttpMethod.Get, "firedetector" + "/" + System.Uri.EscapeDataString(fireDetector_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task Firedetector_SIIDAsync(string fireDetector_SIID, DeviceEnableDisable body)
		{
			return Firedetector_SIIDAsync(fireDetector_SIID, body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task Firedetector_SIIDAsync(string fireDetector_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "firedetector" + "/" + System.Uri.EscapeDataString(fireDetector_SIID), body, cancellationToken);
		}

		public System.Threading.Tasks.Task<Printer> GetPrinter_SIIDAsync(string printer_SIID)
		{
			return GetPrinter_SIIDAsync(printer_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Printer> GetPrinter_SIIDAsync(string printer_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Printer>(System.Net.Http.HttpMethod.Get, "printer" + "/" + System.Uri.EscapeDataString(printer_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostPrinter_SIIDAsync(string printer_SIID, DeviceEnableDisable body)
		{
			return PostPrinter_SIIDAsync(printer_SIID, body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostPrinter_SIIDAsync(string printer_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "printer" + "/" + System.Uri.EscapeDataString(printer_SIID), body, cancellationToken);
		}

		public System.Threading.Tasks.Task<GroundfaultList> GetGroundfaultsAsync()
		{
			return GetGroundfaultsAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<GroundfaultList> GetGroundfaultsAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<GroundfaultList>(System.Net.Http.HttpMethod.Get, "groundfaults", null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostGroundfaultsAsync(DeviceEnableDisable body)
		{
			return PostGroundfaultsAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostGroundfaultsAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "groundfaults", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<Groundfault> GetGroundfault_SIIDAsync(string groundfault_SIID)
		{
			return GetGroundfault_SIIDAsync(groundfault_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Groundfault> GetGroundfault_SIIDAsync(string groundfault_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Groundfault>(System.Net.Http.HttpMethod.Get, "groundfault" + "/" + System.Uri.EscapeDataString(groundfault_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostGroundfault_SIIDAsync(string groundfault_SIID, DeviceEnableDisable body)
		{
			return PostGroundfault_SIIDAsync(groundfault_SIID, body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostGroundfault_SIIDAsync(string groundfault_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "groundfault" + "/" + System.Uri.EscapeDataString(groundfault_SIID), body, cancellationToken);
		}

		public System.Threading.Tasks.Task<IncList> GetIncAsync()
		{
			return GetIncAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<IncList> GetIncAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<IncList>(System.Net.Http.HttpMethod.Get, "inc", null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostIncAsync(IncidentResource body)
		{
			return PostIncAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostIncAsync(IncidentResource body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "inc", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<InternalProgramList> GetInternalprogramsAsync()
		{
			return GetInternalprogramsAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<InternalProgramList> GetInternalprogramsAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<InternalProgramList>(System.Net.Http.HttpMethod.Get, "internalprograms", null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostInternalprogramsAsync(DeviceActivateDeactivate body)
		{
			return PostInternalprogramsAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostInternalprogramsAsync(DeviceActivateDeactivate body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "internalprograms", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<InternalProgram> GetInternalprogram_SIIDAsync(string internalprogram_SIID)
		{
			return GetInternalprogram_SIIDAsync(internalprogram_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<InternalProgram> GetInternalprogram_SIIDAsync(string internalprogram_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<InternalProgram>(System.Net.Http.HttpMethod.Get, "internalprogram" + "/" + System.Uri.EscapeDataString(internalprogram_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task<IpArmingInfo> PostInterprogram_SIIDAsync(string internalprogram_SIID, DeviceActivateDeactivate body)
		{
			return PostInterprogram_SIIDAsync(internalprogram_SIID, body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<IpArmingInfo> PostInterprogram_SIIDAsync(string internalprogram_SIID, DeviceActivateDeactivate body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<IpArmingInfo>(System.Net.Http.HttpMethod.Post, "interprogram" + "/" + System.Uri.EscapeDataString(internalprogram_SIID), body, cancellationToken);
		}

		public System.Threading.Tasks.Task GetIpchistoryAsync()
		{
			return GetIpchistoryAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task GetIpchistoryAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Get, "ipchistory", null, cancellationToken);
		}

		public System.Threading.Tasks.Task<KeypadList> GetKeypadsAsync()
		{
			return GetKeypadsAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<KeypadList> GetKeypadsAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<KeypadList>(System.Net.Http.HttpMethod.Get, "keypads", null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostKeypadsAsync(DeviceEnableDisable body)
		{
			return PostKeypadsAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostKeypadsAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "keypads", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<Keypad> GetKeypad_SIIDAsync(string keypad_SIID)
		{
			return GetKeypad_SIIDAsync(keypad_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Keypad> GetKeypad_SIIDAsync(string keypad_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Keypad>(System.Net.Http.HttpMethod.Get, "keypad" + "/" + System.Uri.EscapeDataString(keypad_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostKeypad_SIIDAsync(string keypad_SIID, DeviceActivateDeactivate body)
		{
			return PostKeypad_SIIDAsync(keypad_SIID, body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostKeypad_SIIDAsync(string keypad_SIID, DeviceActivateDeactivate body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "keypad" + "/" + System.Uri.EscapeDataString(keypad_SIID), body, cancellationToken);
		}

		public System.Threading.Tasks.Task GetKeyswitchesAsync()
		{
			return GetKeyswitchesAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task GetKeyswitchesAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Get, "keyswitches", null, cancellationToken);
		}

		public System.Threading.Tasks.Task Getkeyswitch_SIIDAsync(string keyswitch_SIID)
		{
			return Getkeyswitch_SIIDAsync(keyswitch_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task Getkeyswitch_SIIDAsync(string keyswitch_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Get, "keyswitch" + "/" + System.Uri.EscapeDataString(keyswitch_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task<LsnGatewayList> GetlsnGatewaysAsync()
		{
			return GetlsnGatewaysAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<LsnGatewayList> GetlsnGatewaysAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<LsnGatewayList>(System.Net.Http.HttpMethod.Get, "lsngateways", null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostlsnGatewaysAsync(DeviceEnableDisable body)
		{
			return PostlsnGatewaysAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostlsnGatewaysAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "lsngateways", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<LsnGateway> Get_lsnGateway_SIIDAsync(string lsnGateway_SIID)
		{
			return Get_lsnGateway_SIIDAsync(lsnGateway_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<LsnGateway> Get_lsnGateway_SIIDAsync(string lsnGateway_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<LsnGateway>(System.Net.Http.HttpMethod.Get, "lsngateway" + "/" + System.Uri.EscapeDataString(lsnGateway_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostlsnGateway_SIIDAsync(string lsnGateway_SIID, DeviceEnableDisable body)
		{
			return PostlsnGateway_SIIDAsync(lsnGateway_SIID, body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostlsnGateway_SIIDAsync(string lsnGateway_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "lsngateway" + "/" + System.Uri.EscapeDataString(lsnGateway_SIID), body, cancellationToken);
		}

		public System.Threading.Tasks.Task<DEModule> Get_DEModule_SIIDAsync(string dEModule_SIID)
		{
			return Get_DEModule_SIIDAsync(dEModule_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<DEModule> Get_DEModule_SIIDAsync(string dEModule_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<DEModule>(System.Net.Http.HttpMethod.Get, "demodule" + "/" + System.Uri.EscapeDataString(dEModule_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostDEModule_SIIDAsync(string dEModule_SIID, DeviceEnableDisable body)
		{
			return PostDEModule_SIIDAsync(dEModule_SIID, body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostDEModule_SIIDAsync(string dEModule_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "demodule" + "/" + System.Uri.EscapeDataString(dEModule_SIID), body, cancellationToken);
		}

		public System.Threading.Tasks.Task<LsnauxList> GetLsnauxsAsync()
		{
			return GetLsnauxsAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<LsnauxList> GetLsnauxsAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<LsnauxList>(System.Net.Http.HttpMethod.Get, "lsnauxs", null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostLsnauxsAsync(DeviceEnableDisable body)
		{
			return PostLsnauxsAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostLsnauxsAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "lsnauxs", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<Lsnaux> GetLsnaux_SIIDAsync(string lsnaux_SIID)
		{
			return GetLsnaux_SIIDAsync(lsnaux_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Lsnaux> GetLsnaux_SIIDAsync(string lsnaux_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Lsnaux>(System.Net.Http.HttpMethod.Get, "lsnaux" + "/" + System.Uri.EscapeDataString(lsnaux_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostLsnaus_SIIDAsync(string lsnaux_SIID, DeviceEnableDisable body)
		{
			return PostLsnaus_SIIDAsync(lsnaux_SIID, body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostLsnaus_SIIDAsync(string lsnaux_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "lsnaus" + "/" + System.Uri.EscapeDataString(lsnaux_SIID), body, cancellationToken);
		}

		public System.Threading.Tasks.Task<LsnbusList> GetLsnbusesAsync()
		{
			return GetLsnbusesAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<LsnbusList> GetLsnbusesAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<LsnbusList>(System.Net.Http.HttpMethod.Get, "lsnbuses", null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostLsnbusesAsync(DeviceEnableDisable body)
		{
			return PostLsnbusesAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostLsnbusesAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "lsnbuses", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<Lsnbus> GetLsnbus_SIIDAsync(string lsnbus_SIID)
		{
			return GetLsnbus_SIIDAsync(lsnbus_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Lsnbus> GetLsnbus_SIIDAsync(string lsnbus_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Lsnbus>(System.Net.Http.HttpMethod.Get, "lsnbus" + "/" + System.Uri.EscapeDataString(lsnbus_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostLsnbus_SIIDAsync(string lsnbus_SIID, DeviceEnableDisable body)
		{
			return PostLsnbus_SIIDAsync(lsnbus_SIID, body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostLsnbus_SIIDAsync(string lsnbus_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "lsnbus" + "/" + System.Uri.EscapeDataString(lsnbus_SIID), body, cancellationToken);
		}

		public System.Threading.Tasks.Task<MainList> GetMainsAsync()
		{
			return GetMainsAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<MainList> GetMainsAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<MainList>(System.Net.Http.HttpMethod.Get, "mains", null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostMainsAsync(DeviceEnableDisable body)
		{
			return PostMainsAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostMainsAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "mains", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<Main> GetMain_SIIDAsync(string main_SIID)
		{
			return GetMain_SIIDAsync(main_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Main> GetMain_SIIDAsync(string main_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Main>(System.Net.Http.HttpMethod.Get, "main" + "/" + System.Uri.EscapeDataString(main_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostMain_SIIDAsync(string main_SIID, DeviceEnableDisable body)
		{
			return PostMain_SIIDAsync(main_SIID, body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostMain_SIIDAsync(string main_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "main" + "/" + System.Uri.EscapeDataString(main_SIID), body, cancellationToken);
		}

		public System.Threading.Tasks.Task<OutputList> GetOutputsAsync()
		{
			return GetOutputsAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<OutputList> GetOutputsAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<OutputList>(System.Net.Http.HttpMethod.Get, "outputs", null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostOutputsAsync(DeviceEnableDisable body)
		{
			return PostOutputsAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostOutputsAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "outputs", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<Output> GetOutput_SIIDAsync(string output_SIID)
		{
			return GetOutput_SIIDAsync(output_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Output> GetOutput_SIIDAsync(string output_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Output>(System.Net.Http.HttpMethod.Get, "output" + "/" + System.Uri.EscapeDataString(output_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostOutput_SIIDAsync(string output_SIID, DeviceEnableDisable body)
		{
			return PostOutput_SIIDAsync(output_SIID, body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostOutput_SIIDAsync(string output_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "output" + "/" + System.Uri.EscapeDataString(output_SIID), body, cancellationToken);
		}

		public System.Threading.Tasks.Task<PointList> GetPointsAsync()
		{
			return GetPointsAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<PointList> GetPointsAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<PointList>(System.Net.Http.HttpMethod.Get, "points", null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostPointsAsync(DeviceEnableDisable body)
		{
			return PostPointsAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostPointsAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "points", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<Point> GetPoint_SiidAsync(string point_SIID)
		{
			return GetPoint_SiidAsync(point_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Point> GetPoint_SiidAsync(string point_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Point>(System.Net.Http.HttpMethod.Get, "point" + "/" + System.Uri.EscapeDataString(point_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostPoint_SIIDAsync(string point_SIID, DeviceEnableDisable body)
		{
			return PostPoint_SIIDAsync(point_SIID, body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostPoint_SIIDAsync(string point_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "point" + "/" + System.Uri.EscapeDataString(point_SIID), body, cancellationToken);
		}

		public System.Threading.Tasks.Task GetPowerDevicesAsync()
		{
			return GetPowerDevicesAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task GetPowerDevicesAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Get, "powerdevices", null, cancellationToken);
		}

		public System.Threading.Tasks.Task GetpowerDevice_SIIDAsync(string powerDevice_SIID)
		{
			return GetpowerDevice_SIIDAsync(powerDevice_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task GetpowerDevice_SIIDAsync(string powerDevice_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Get, "powerdevice" + "/" + System.Uri.EscapeDataString(powerDevice_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task<PowerSupplyList> GetPowersuppliesAsync()
		{
			return GetPowersuppliesAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<PowerSupplyList> GetPowersuppliesAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<PowerSupplyList>(System.Net.Http.HttpMethod.Get, "powersupplies", null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostPowersuppliesAsync(DeviceEnableDisable body)
		{
			return PostPowersuppliesAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostPowersuppliesAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "powersupplies", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<PowerSupply> GetPosersupply_SIIDAsync(string powerSupply_SIID)
		{
			return GetPosersupply_SIIDAsync(powerSupply_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<PowerSupply> GetPosersupply_SIIDAsync(string powerSupply_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<PowerSupply>(System.Net.Http.HttpMethod.Get, "posersupply" + "/" + System.Uri.EscapeDataString(powerSupply_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostPowersupply_SIIDAsync(string powerSupply_SIID, DeviceEnableDisable body)
		{
			return PostPowersupply_SIIDAsync(powerSupply_SIID, body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostPowersupply_SIIDAsync(string powerSupply_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "powersupply" + "/" + System.Uri.EscapeDataString(powerSupply_SIID), body, cancellationToken);
		}

		public System.Threading.Tasks.Task<PsCanOpList> GetPsCanOpListAsync()
		{
			return GetPsCanOpListAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<PsCanOpList> GetPsCanOpListAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<PsCanOpList>(System.Net.Http.HttpMethod.Get, "pscanoplist", null, cancellationToken);
		}

		public System.Threading.Tasks.Task<PsCanOp> GetPsCanOp_SIIDAsync(string psCanOp_SIID)
		{
			return GetPsCanOp_SIIDAsync(psCanOp_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<PsCanOp> GetPsCanOp_SIIDAsync(string psCanOp_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<PsCanOp>(System.Net.Http.HttpMethod.Get, "pscanop" + "/" + System.Uri.EscapeDataString(psCanOp_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task<Communicator> Getcommunicator_SIIDAsync(string communicator_SIID)
		{
			return Getcommunicator_SIIDAsync(communicator_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Communicator> Getcommunicator_SIIDAsync(string communicator_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Communicator>(System.Net.Http.HttpMethod.Get, "communicator" + "/" + System.Uri.EscapeDataString(communicator_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task<SmartkeyList> GetSmartkeysAsync()
		{
			return GetSmartkeysAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<SmartkeyList> GetSmartkeysAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<SmartkeyList>(System.Net.Http.HttpMethod.Get, "smartkeys", null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostSmartkeysAsync(DeviceEnableDisable body)
		{
			return PostSmartkeysAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostSmartkeysAsync(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "smartkeys", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<Smartkey> GetSmartkey_SIIDAsync(string smartkey_SIID)
		{
			return GetSmartkey_SIIDAsync(smartkey_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Smartkey> GetSmartkey_SIIDAsync(string smartkey_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Smartkey>(System.Net.Http.HttpMethod.Get, "smartkey" + "/" + System.Uri.EscapeDataString(smartkey_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostSmartkey_SIIDAsync(string smartkey_SIID, DeviceEnableDisable body)
		{
			return PostSmartkey_SIIDAsync(smartkey_SIID, body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostSmartkey_SIIDAsync(string smartkey_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "smartkey" + "/" + System.Uri.EscapeDataString(smartkey_SIID), body, cancellationToken);
		}

		public System.Threading.Tasks.Task<SupervisedConnsList> GetSupervisedConnsAsync()
		{
			return GetSupervisedConnsAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<SupervisedConnsList> GetSupervisedConnsAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<SupervisedConnsList>(System.Net.Http.HttpMethod.Get, "supervisedconns", null, cancellationToken);
		}

		public System.Threading.Tasks.Task<SupervisedConns> GetSupervisedConns_SIIDAsync(string supervisedConns_SIID)
		{
			return GetSupervisedConns_SIIDAsync(supervisedConns_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<SupervisedConns> GetSupervisedConns_SIIDAsync(string supervisedConns_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<SupervisedConns>(System.Net.Http.HttpMethod.Get, "supervisedconns" + "/" + System.Uri.EscapeDataString(supervisedConns_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostSupervisedConnsAsync(string supervisedConns_SIID, DeviceEnableDisable body)
		{
			return PostSupervisedConnsAsync(supervisedConns_SIID, body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostSupervisedConnsAsync(string supervisedConns_SIID, DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "supervisedconns" + "/" + System.Uri.EscapeDataString(supervisedConns_SIID), body, cancellationToken);
		}

		public System.Threading.Tasks.Task<OiiInterface> Get1_1system_15_1Async()
		{
			return Get1_1system_15_1Async(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<OiiInterface> Get1_1system_15_1Async(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<OiiInterface>(System.Net.Http.HttpMethod.Get, "1_1system_15_1", null, cancellationToken);
		}

		public System.Threading.Tasks.Task Post1_1system_15_1Async(DeviceEnableDisable body)
		{
			return Post1_1system_15_1Async(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task Post1_1system_15_1Async(DeviceEnableDisable body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "1_1system_15_1", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<WalktestList> GetWalktestsAsync()
		{
			return GetWalktestsAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<WalktestList> GetWalktestsAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<WalktestList>(System.Net.Http.HttpMethod.Get, "walktests", null, cancellationToken);
		}

		public System.Threading.Tasks.Task DeleteWalktestsAsync()
		{
			return DeleteWalktestsAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task DeleteWalktestsAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Delete, "walktests", null, cancellationToken);
		}

		public System.Threading.Tasks.Task<Walktest> GetWalktest_SIIDAsync(string walktest_SIID)
		{
			return GetWalktest_SIIDAsync(walktest_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Walktest> GetWalktest_SIIDAsync(string walktest_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Walktest>(System.Net.Http.HttpMethod.Get, "walktest" + "/" + System.Uri.EscapeDataString(walktest_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task<DiagnoseResponse> PostWalktest_SIIDAsync(string walktest_SIID, Diagnose body)
		{
			return PostWalktest_SIIDAsync(walktest_SIID, body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<DiagnoseResponse> PostWalktest_SIIDAsync(string walktest_SIID, Diagnose body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<DiagnoseResponse>(System.Net.Http.HttpMethod.Post, "walktest" + "/" + System.Uri.EscapeDataString(walktest_SIID), body, cancellationToken);
		}

		public System.Threading.Tasks.Task DeleteWalktest_SIIDAsync(string walktest_SIID)
		{
			return DeleteWalktest_SIIDAsync(walktest_SIID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task DeleteWalktest_SIIDAsync(string walktest_SIID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Delete, "walktest" + "/" + System.Uri.EscapeDataString(walktest_SIID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task<Users> GetUsersAsync()
		{
			return GetUsersAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Users> GetUsersAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Users>(System.Net.Http.HttpMethod.Get, "users", null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostUsersAsync(UserActivate body)
		{
			return PostUsersAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostUsersAsync(UserActivate body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "users", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<User> GetUserIDAsync(string userID)
		{
			return GetUserIDAsync(userID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<User> GetUserIDAsync(string userID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<User>(System.Net.Http.HttpMethod.Get, "user" + "/" + System.Uri.EscapeDataString(userID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostUserIDAsync(string userID, UserActivate body)
		{
			return PostUserIDAsync(userID, body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostUserIDAsync(string userID, UserActivate body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "user" + "/" + System.Uri.EscapeDataString(userID), body, cancellationToken);
		}

		public System.Threading.Tasks.Task<History> GetHistoryAsync()
		{
			return GetHistoryAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<History> GetHistoryAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<History>(System.Net.Http.HttpMethod.Get, "history", null, cancellationToken);
		}

		public System.Threading.Tasks.Task<UserModelSyncID> PostUsermodelAsync(UserModelPost body)
		{
			return PostUsermodelAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<UserModelSyncID> PostUsermodelAsync(UserModelPost body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<UserModelSyncID>(System.Net.Http.HttpMethod.Post, "usermodel", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<UserModel> GetUsermodelByIdAsync(string id)
		{
			return GetUsermodelByIdAsync(id, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<UserModel> GetUsermodelByIdAsync(string id, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<UserModel>(System.Net.Http.HttpMethod.Get, "usermodel" + "/" + System.Uri.EscapeDataString(id), null, cancellationToken);
		}

		public System.Threading.Tasks.Task<UserModelList> GetUsermodellistAsync(Property? property)
		{
			return GetUsermodellistAsync(property, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<UserModelList> GetUsermodellistAsync(Property? property, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<UserModelList>(System.Net.Http.HttpMethod.Get, "usermodellist" + (property == null ? "" : "?property=" + ToQueryValue(property)), null, cancellationToken);
		}

		public System.Threading.Tasks.Task<UserModelList> PostUsermodellistAsync(UserModellistPost body)
		{
			return PostUsermodellistAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<UserModelList> PostUsermodellistAsync(UserModellistPost body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<UserModelList>(System.Net.Http.HttpMethod.Post, "usermodellist", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<DayModelSyncID> PostDayModelAsync(Daymodel_body body)
		{
			return PostDayModelAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<DayModelSyncID> PostDayModelAsync(Daymodel_body body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<DayModelSyncID>(System.Net.Http.HttpMethod.Post, "daymodel", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<Inline_response_200_1> GetDaymodelAsync(string dayModelID)
		{
			return GetDaymodelAsync(dayModelID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Inline_response_200_1> GetDaymodelAsync(string dayModelID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Inline_response_200_1>(System.Net.Http.HttpMethod.Get, "daymodel" + "/" + System.Uri.EscapeDataString(dayModelID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task<DayModelList> GetDaymodellistAsync()
		{
			return GetDaymodellistAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<DayModelList> GetDaymodellistAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<DayModelList>(System.Net.Http.HttpMethod.Get, "daymodellist", null, cancellationToken);
		}

		public System.Threading.Tasks.Task<DayModelList> PostdaymodellistAsync(DayModellistPost body)
		{
			return PostdaymodellistAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<DayModelList> PostdaymodellistAsync(DayModellistPost body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<DayModelList>(System.Net.Http.HttpMethod.Post, "daymodellist", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<TimeModelSyncID> PostTimemodelAsync(Timemodel_body body)
		{
			return PostTimemodelAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<TimeModelSyncID> PostTimemodelAsync(Timemodel_body body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<TimeModelSyncID>(System.Net.Http.HttpMethod.Post, "timemodel", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<Inline_response_200_2> GetTimemodelAsync(string timeModelID)
		{
			return GetTimemodelAsync(timeModelID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Inline_response_200_2> GetTimemodelAsync(string timeModelID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Inline_response_200_2>(System.Net.Http.HttpMethod.Get, "timemodel" + "/" + System.Uri.EscapeDataString(timeModelID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task<TimeModelList> GetTimemodellistAsync()
		{
			return GetTimemodellistAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<TimeModelList> GetTimemodellistAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<TimeModelList>(System.Net.Http.HttpMethod.Get, "timemodellist", null, cancellationToken);
		}

		public System.Threading.Tasks.Task<TimeModelList> PosttimemodellistAsync(TimeModellistPost body)
		{
			return PosttimemodellistAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<TimeModelList> PosttimemodellistAsync(TimeModellistPost body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<TimeModelList>(System.Net.Http.HttpMethod.Post, "timemodellist", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<SpecialDayModelSyncID> PostSpecialdaymodelAsync(Specialdaymodel_body body)
		{
			return PostSpecialdaymodelAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<SpecialDayModelSyncID> PostSpecialdaymodelAsync(Specialdaymodel_body body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<SpecialDayModelSyncID>(System.Net.Http.HttpMethod.Post, "specialdaymodel", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<Inline_response_200_3> GetSpecialdaymodelAsync(string specialDayModelID)
		{
			return GetSpecialdaymodelAsync(specialDayModelID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Inline_response_200_3> GetSpecialdaymodelAsync(string specialDayModelID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Inline_response_200_3>(System.Net.Http.HttpMethod.Get, "specialdaymodel" + "/" + System.Uri.EscapeDataString(specialDayModelID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task<SpecialDayModelList> GetSpecialdaymodellistAsync()
		{
			return GetSpecialdaymodellistAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<SpecialDayModelList> GetSpecialdaymodellistAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<SpecialDayModelList>(System.Net.Http.HttpMethod.Get, "specialdaymodellist", null, cancellationToken);
		}

		public System.Threading.Tasks.Task<SpecialDayModelList> PostspecialdaymodellistAsync(SpecialDayModellistPost body)
		{
			return PostspecialdaymodellistAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<SpecialDayModelList> PostspecialdaymodellistAsync(SpecialDayModellistPost body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<SpecialDayModelList>(System.Net.Http.HttpMethod.Post, "specialdaymodellist", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<SmartkeyModelSyncID> PostSmartkeymodelAsync(Smartkeymodel_body body)
		{
			return PostSmartkeymodelAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<SmartkeyModelSyncID> PostSmartkeymodelAsync(Smartkeymodel_body body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<SmartkeyModelSyncID>(System.Net.Http.HttpMethod.Post, "smartkeymodel", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<Inline_response_200_4> GetSmartkeymodelAsync(string smartkeyModelID)
		{
			return GetSmartkeymodelAsync(smartkeyModelID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Inline_response_200_4> GetSmartkeymodelAsync(string smartkeyModelID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Inline_response_200_4>(System.Net.Http.HttpMethod.Get, "smartkeymodel" + "/" + System.Uri.EscapeDataString(smartkeyModelID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task<SmartkeyModelList> GetSmartkeymodellistAsync()
		{
			return GetSmartkeymodellistAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<SmartkeyModelList> GetSmartkeymodellistAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<SmartkeyModelList>(System.Net.Http.HttpMethod.Get, "smartkeymodellist", null, cancellationToken);
		}

		public System.Threading.Tasks.Task<SmartkeyModelList> PostSmartkeymodellistAsync(SmartkeyModelListPost body)
		{
			return PostSmartkeymodellistAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<SmartkeyModelList> PostSmartkeymodellistAsync(SmartkeyModelListPost body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<SmartkeyModelList>(System.Net.Http.HttpMethod.Post, "smartkeymodellist", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<AreaAndTimeModelSyncID> PostAreaandtimemodelAsync(Areaandtimemodel_body body)
		{
			return PostAreaandtimemodelAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<AreaAndTimeModelSyncID> PostAreaandtimemodelAsync(Areaandtimemodel_body body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<AreaAndTimeModelSyncID>(System.Net.Http.HttpMethod.Post, "areaandtimemodel", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<Inline_response_200_5> GetAreaandtimemodelAsync(string areaAndTimeModelID)
		{
			return GetAreaandtimemodelAsync(areaAndTimeModelID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Inline_response_200_5> GetAreaandtimemodelAsync(string areaAndTimeModelID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Inline_response_200_5>(System.Net.Http.HttpMethod.Get, "areaandtimemodel" + "/" + System.Uri.EscapeDataString(areaAndTimeModelID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task<AreaAndTimeModelList> GetAreaandtimemodellistAsync()
		{
			return GetAreaandtimemodellistAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<AreaAndTimeModelList> GetAreaandtimemodellistAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<AreaAndTimeModelList>(System.Net.Http.HttpMethod.Get, "areaandtimemodellist", null, cancellationToken);
		}

		public System.Threading.Tasks.Task<AreaAndTimeModelList> PostareaandtimemodellistAsync(AreaAndTimeModellistPost body)
		{
			return PostareaandtimemodellistAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<AreaAndTimeModelList> PostareaandtimemodellistAsync(AreaAndTimeModellistPost body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<AreaAndTimeModelList>(System.Net.Http.HttpMethod.Post, "areaandtimemodellist", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<AccessModelSyncID> PostAccessmodelAsync(Accessmodel_body body)
		{
			return PostAccessmodelAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<AccessModelSyncID> PostAccessmodelAsync(Accessmodel_body body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<AccessModelSyncID>(System.Net.Http.HttpMethod.Post, "accessmodel", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<Inline_response_200_6> GetAccessmodelAsync(string accessModelID)
		{
			return GetAccessmodelAsync(accessModelID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Inline_response_200_6> GetAccessmodelAsync(string accessModelID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Inline_response_200_6>(System.Net.Http.HttpMethod.Get, "accessmodel" + "/" + System.Uri.EscapeDataString(accessModelID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task<AccessModelList> GetAccessmodellistAsync()
		{
			return GetAccessmodellistAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<AccessModelList> GetAccessmodellistAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<AccessModelList>(System.Net.Http.HttpMethod.Get, "accessmodellist", null, cancellationToken);
		}

		public System.Threading.Tasks.Task<AccessModelList> PostaccessmodellistAsync(AccessModelistPost body)
		{
			return PostaccessmodellistAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<AccessModelList> PostaccessmodellistAsync(AccessModelistPost body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<AccessModelList>(System.Net.Http.HttpMethod.Post, "accessmodellist", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<PermissionModelSyncID> PostPermisionmodelAsync(Permissionmodel_body body)
		{
			return PostPermisionmodelAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<PermissionModelSyncID> PostPermisionmodelAsync(Permissionmodel_body body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<PermissionModelSyncID>(System.Net.Http.HttpMethod.Post, "permisionmodel", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<Inline_response_200_7> GetPermissionmodelAsync(string permissionModelID)
		{
			return GetPermissionmodelAsync(permissionModelID, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Inline_response_200_7> GetPermissionmodelAsync(string permissionModelID, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Inline_response_200_7>(System.Net.Http.HttpMethod.Get, "permissionmodel" + "/" + System.Uri.EscapeDataString(permissionModelID), null, cancellationToken);
		}

		public System.Threading.Tasks.Task<PermissionModelList> GetPermissionmodellistAsync()
		{
			return GetPermissionmodellistAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<PermissionModelList> GetPermissionmodellistAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<PermissionModelList>(System.Net.Http.HttpMethod.Get, "permissionmodellist", null, cancellationToken);
		}

		public System.Threading.Tasks.Task<PermissionModelList> PostpermissionmodellistAsync(PermissionModellistPost body)
		{
			return PostpermissionmodellistAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<PermissionModelList> PostpermissionmodellistAsync(PermissionModellistPost body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<PermissionModelList>(System.Net.Http.HttpMethod.Post, "permissionmodellist", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<SynchronizationIDs> GetSyncstatusAsync()
		{
			return GetSyncstatusAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<SynchronizationIDs> GetSyncstatusAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<SynchronizationIDs>(System.Net.Http.HttpMethod.Get, "syncstatus", null, cancellationToken);
		}

		public System.Threading.Tasks.Task<Mumusergroup_mixarray> GetmumusergroupAsync()
		{
			return GetmumusergroupAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Mumusergroup_mixarray> GetmumusergroupAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Mumusergroup_mixarray>(System.Net.Http.HttpMethod.Get, "mumusergroup", null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostmumusergroupAsync(Mumusergroup_mixarray body)
		{
			return PostmumusergroupAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostmumusergroupAsync(Mumusergroup_mixarray body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "mumusergroup", body, cancellationToken);
		}

		public System.Threading.Tasks.Task<Sharedkey_get> GetsharedkeyAsync()
		{
			return GetsharedkeyAsync(System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task<Sharedkey_get> GetsharedkeyAsync(System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync<Sharedkey_get>(System.Net.Http.HttpMethod.Get, "sharedkey", null, cancellationToken);
		}

		public System.Threading.Tasks.Task PostsharedkeyAsync(Sharedkey_post body)
		{
			return PostsharedkeyAsync(body, System.Threading.CancellationToken.None);
		}

		public System.Threading.Tasks.Task PostsharedkeyAsync(Sharedkey_post body, System.Threading.CancellationToken cancellationToken)
		{
			return SendAsync(System.Net.Http.HttpMethod.Post, "sharedkey", body, cancellationToken);
		}
	}
}
