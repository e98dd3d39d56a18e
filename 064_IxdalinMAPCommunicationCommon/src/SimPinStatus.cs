/*
 * Serializable holder for SIM and signal status tied to one SIID: PIN state, GPRS registration,
 * whether a SIM is inserted, and signal quality. Each value is a plain get/set pair with no
 * validation, and holds its type's default until assigned. The Browsable(false) attribute on SIID
 * only affects component-model property listings such as a PropertyGrid. SIID is still an ordinary
 * public property and is still part of serialization.
 */
using System;
using System.ComponentModel;

namespace Ixdalin.MAP.Communication.Common
{
    [Serializable()]
    public class SimPinStatus
    {
        /// <summary>
        /// The backing fields end in Modifier, but the public properties drop that suffix, for
        /// example m_SimGPRSModifier backs SimGPRSRegistration. Match on the property names when
        /// binding or serializing by name.
        /// </summary>
        private Ixdalin.MAP.Core.SimPinStateTypes m_SimPinStateModifier;
        private Ixdalin.MAP.Core.SimGPRSRegistrationTypes m_SimGPRSModifier;
        private Ixdalin.MAP.Core.SimInsertedTypes m_SimInsertedModifier;
        private Ixdalin.MAP.Core.SignalQualityTypes m_SignalQualityModifier;
        private string m_SIID;
        public Ixdalin.MAP.Core.SimPinStateTypes SimPinState
        {
            get
            {
                return m_SimPinStateModifier;
            }
            set
            {
                m_SimPinStateModifier = value;
            }
        }

        public Ixdalin.MAP.Core.SimGPRSRegistrationTypes SimGPRSRegistration
        {
            get
            {
                return m_SimGPRSModifier;
            }
            set
            {
                m_SimGPRSModifier = value;
            }
        }

        public Ixdalin.MAP.Core.SimInsertedTypes SimInserted
        {
            get
            {
                return m_SimInsertedModifier;
            }
            set
            {
                m_SimInsertedModifier = value;
            }
        }

        public Ixdalin.MAP.Core.SignalQualityTypes SignalQuality
        {
            get
            {
                return m_SignalQualityModifier;
            }
            set
            {
                m_SignalQualityModifier = value;
            }
        }
        //Siid should not show on UI
        [Browsable(false)]
        public string SIID
        {
            get
            {
                return m_SIID;
            }
            set
            {
                m_SIID = value;
            }
        }
    }
}
