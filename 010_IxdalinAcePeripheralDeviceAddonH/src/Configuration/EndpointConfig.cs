namespace Ixdalin.Ace.PeripheralDeviceAddon.Configuration.Models.AppConfig;

/// <summary>
/// One entry of HttpServer:Endpoints: where Kestrel listens and, for https, which certificate it uses
/// (from a certificate store by thumbprint, or from a PFX file).
/// </summary>
public class EndpointConfig
{
    public string Host { get; set; }

    public int? Port { get; set; }

    public string Scheme { get; set; }

    public string StoreName { get; set; }

    public string StoreLocation { get; set; }

    public string Thumbprint { get; set; }

    public string FilePath { get; set; }

    public string Password { get; set; }
}
