namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// One value a property may take, with its display name; a disabled value is shown but cannot be chosen.
    /// </summary>
    public class PossibleValue
    {
        public object Value { get; set; }

        public IDisplayNameProvider DisplayNameProvider { get; set; }

        public bool IsEnabled { get; set; } = true;

        public string Tooltip { get; set; }

        public override string ToString()
        {
            return DisplayNameProvider?.DisplayName ?? Value?.ToString();
        }
    }
}
