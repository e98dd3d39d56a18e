/*
 * Simulation settings read from the SimulationData configuration entry by the container module,
 * the simulated data provider and the simulated registrator.
 */
using System;
using Ixdalin.ST.SystemsDesigner.Common.Registration;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI
{
    public class SimulationData
    {
        private bool _isSimulationMode;

        public bool IsSimulationMode
        {
            // The getter returns false whatever the setter stored, so the module's resolvers
            // select the RealInstance services.
            get
            {
                return false;
            }
            set
            {
                this._isSimulationMode = value;
            }
        }

        public string AppId { get; set; }
        public DateTime InstallDate { get; set; }

        public DateTime ConnectionDate { get; set; } 
        public RegistrationStatus RegistrationStatus { get; set; }

        public bool FailRegistrationRequest { get; set; }
        /// <summary>
        /// SimulationRegistrator compares this text against OK and LicenseNotFound.
        /// </summary>
        public string ConnectionStatus { get; set; }
        public string OfflineRegistrationCode { get; set; }
    }
}
