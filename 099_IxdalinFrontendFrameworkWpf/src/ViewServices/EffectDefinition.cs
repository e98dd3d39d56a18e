/*
 * One key-to-value entry of ViewAreaEffectConverter; IsDefault marks the fallback entry.
 */
namespace Ixdalin.Frontend.Framework.Wpf.ViewServices
{
    public class EffectDefinition
    {
        public string Key { get; set; }

        public object Value { get; set; }

        public bool IsDefault { get; set; }
    }
}
