/*
 * Base entity with an integer id, a name and optional tags text.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class Entity
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string? Tags { get; set; }
    }
}
