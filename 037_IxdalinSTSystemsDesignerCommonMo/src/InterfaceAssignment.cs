/*
 * Entity assignment with a multiplicity and a flag for the down direction.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class InterfaceAssignment : EntityAssignment
    {
        public int Multiplicity { get; set; }

        public bool IsDownDirection { get; set; }
    }
}
