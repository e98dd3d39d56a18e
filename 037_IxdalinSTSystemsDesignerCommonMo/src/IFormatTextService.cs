namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// Shortens texts for display.
    /// </summary>
    public interface IFormatTextService
    {
        string CutTextIfNeeded(string text);
    }
}
