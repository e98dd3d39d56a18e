namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// A view that the error list navigates to for the errors registered with it.
    /// </summary>
    public interface INavigationalView
    {
    }
}
