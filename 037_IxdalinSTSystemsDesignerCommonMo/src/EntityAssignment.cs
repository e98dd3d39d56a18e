/*
 * Base assignment that links two entities through their ids.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class EntityAssignment
    {
        public int FirstId { get; set; }

        public int SecondId { get; set; }
    }
}
