/*
 * Serializable pairing of an SIID string with a deactivation condition. Both members are
 * unvalidated get/set properties, so SIID stays null and the condition keeps its type's default
 * value until assigned.
 */
using System;

namespace Ixdalin.MAP.Communication.Common
{
    [Serializable()]
    public class DeactivateStatus
    {
        private string m_SIID;
        private DeactivateConditionTypes m_DeactivateConditionTypes;
        public DeactivateConditionTypes DeactivateCondition
        {
            get
            {
                return m_DeactivateConditionTypes;
            }
            set
            {
                m_DeactivateConditionTypes = value;
            }
        }

        public String SIID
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
