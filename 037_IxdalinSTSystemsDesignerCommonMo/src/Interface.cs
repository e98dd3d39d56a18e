/*
 * An entity with an interface type and an optional behavior string.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class Interface : Entity
    {
        private string? _behavior;

        public InterfaceTypes Type { get; set; }

        public string? Behavior
        {
            get => this._behavior;

            set
            {
                // Empty or whitespace-only values are stored as null, so Behavior is either null
                // or contains visible text.
                if (string.IsNullOrWhiteSpace(value))
                {
                    this._behavior = null;
                    return;
                }

                this._behavior = value;
            }
        }
    }
}
