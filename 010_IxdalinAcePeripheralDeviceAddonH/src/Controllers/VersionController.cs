/*
 * Answers GET api/version with the assembly file version and a fixed API version.
 */
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Contracts;
using Microsoft.AspNetCore.Mvc;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Hardware.Controllers
{
    [ApiController]
    [Route("api/[controller]")]
    public class VersionController:Controller
    {
        [HttpGet(Name = "GetVersion")]
        public VersionDocument GetVersion()
        {
            // ApiVersion is a literal, so it changes only when edited here, never with the
            // assembly version.
            return new VersionDocument()
            {
                Version = ThisAssembly.AssemblyFileVersion,
                ApiVersion="1"
            };
        }
    }
}
