/*
 * Aux source with two separate aux outputs, numbered 1 and 2 by SetAssignments, plus overall and
 * capacity limits that callers set.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    class AuxSourceRepresentation : IAuxSourceRepresentation
    {
        public AuxSourceRepresentation()
        {
            Auxs = new AuxRepresentation[]
            {
                new AuxRepresentation(),
                new AuxRepresentation()
            };
        }

        public decimal OverallLimit { get; set; }
        public decimal CapacityLimit { get; set; }

        public AuxRepresentation[] Auxs { get; set; }
    }
}
