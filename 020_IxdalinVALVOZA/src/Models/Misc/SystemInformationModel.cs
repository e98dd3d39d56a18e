/*
 * Holds four settable strings describing the system: version, product version, operating system
 * language and server name.
 */
namespace Ixdalin.VALVOZA.Models.Misc;

public sealed record SystemInformationModel
{
    public string Version
    {
        get;
        set;
    }
    public string ProductVersion
    {
        get;
        set;
    }

    public string OperatingSystemLanguage
    {
        get;
        set;
    }

    public string ServerName
    {
        get;
        set;
    }
}
