namespace Ixdalin.ST.SystemsDesigner.Common.UI.Converters
{
    /// <summary>
    /// Converter parameter: Normal shows when the condition holds, Inverted when it does not; the
    /// Hide variants keep the layout space instead of collapsing.
    /// </summary>
    public enum InvertableConverterDirection
    {
        Normal,
        Inverted,
        NormalHide,
        InvertedHide
    }
}
