/*
 * Answers registration status checks and registration requests from the SimulationData
 * configuration entry instead of a server. Responses are built synchronously and wrapped in
 * completed tasks. Their registration objects are serialized RegistrationMarker JSON, without
 * encryption.
 */
using System;
using System.Threading.Tasks;
using Ixdalin.ST.SystemsDesigner.Common.Registration;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Newtonsoft.Json;
using IConfiguration = Ixdalin.ST.SystemsDesigner.Foundation.IConfiguration;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI
{
    /// <summary>
    /// Simulates the registration server responses from configured simulation data
    /// </summary>
    internal class SimulationRegistrator : IRegistrator
    {
        private readonly SimulationData _data;

        public SimulationRegistrator(IConfiguration config)
        {
            this._data = config.Get<SimulationData>("SimulationData");
        }

        public async Task<Response> CheckStatus(string computerSignature, string applicationID)
        {
            var response = new Response();

            // ConnectionStatus must be set, because Equals is called on it. The case-sensitive
            // ordinal value OK yields an Ok response carrying the configured status and connection
            // date, plus fixed country strings. LicenseNotFound yields NotFound, and any other
            // text yields Error with no registration object.
            if (this._data.ConnectionStatus.Equals("OK"))
            {
                response.Status = ResponseStatus.Ok;
                var marker = new RegistrationMarker
                {
                    Status = this._data.RegistrationStatus,
                    ConnectionDate = this._data.ConnectionDate,
                    ApplicationData = "Portugal",
                    RegistrationCountry = "Portugal"
                };
                
                response.RegistrationObject = JsonConvert.SerializeObject(marker);
            }
            else
            {
                if (this._data.ConnectionStatus.Equals("LicenseNotFound"))
                {
                    response.Status = ResponseStatus.NotFound;
                }
                else
                {
                    response.Status = ResponseStatus.Error;
                }
            }

            return await FromResult(response);
        }

        public async Task<Response> Register( RegistrationRequestData data, string computerSignature, string applicationID)
        {
            var response = new Response();

            // Setting FailRegistrationRequest makes every registration attempt return Error.
            if (this._data.FailRegistrationRequest)
            {
                response.Status = ResponseStatus.Error;
            }
            else
            {
                // A successful registration always reports Registered, stamped with the current
                // local time rather than the configured connection date.
                var marker = new RegistrationMarker
                {
                    ConnectionDate = DateTime.Now,
                    Status = RegistrationStatus.Registered,
                };
                response.Status = ResponseStatus.Ok;
                response.RegistrationObject = JsonConvert.SerializeObject(marker);
            }

            return await FromResult(response);
        }
        
        /// <summary>
        /// Returns a task already completed with the value, so awaiting it continues synchronously.
        /// </summary>
        private async Task<T> FromResult<T>(T result)
        {
            var tcs = new TaskCompletionSource<T>();
            tcs.SetResult(result);
            return await tcs.Task;
        }
    }
}
