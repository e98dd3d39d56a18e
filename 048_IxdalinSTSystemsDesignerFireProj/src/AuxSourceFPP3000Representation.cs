/*
 * Aux source with seven separate aux outputs, so no two outputs share a consumer list.
 * SetAssignments numbers them 1 to 7 by array position, and callers set the two limits.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    class AuxSourceFPP3000Representation : IAuxSourceRepresentation
    {

        public AuxSourceFPP3000Representation()
        {
            Auxs = new AuxRepresentation[7]
            {
                new AuxRepresentation(),
                new AuxRepresentation(),
                new AuxRepresentation(),
                new AuxRepresentation(),
                new AuxRepresentation(),
                new AuxRepresentation(),
                new AuxRepresentation()
            };
        }

        public decimal OverallLimit { get; set; }
        public decimal CapacityLimit { get; set; }

        public AuxRepresentation[] Auxs { get; set; }
    }
}
