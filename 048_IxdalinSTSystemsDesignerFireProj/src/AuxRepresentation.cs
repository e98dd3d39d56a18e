/*
 * One aux output: its current limit, its zone and its consumer list, which starts empty and is
 * printed by ToString.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    class AuxRepresentation
    {
        public override string ToString()
        {
            return $"[Zone:{Zone} Current:{Limit} ({string.Join("; ", Assigned)})]";
        }

        public decimal Limit;
        public string Zone;
        public List<AuxConsumer> Assigned = new List<AuxConsumer>();

    }
}
