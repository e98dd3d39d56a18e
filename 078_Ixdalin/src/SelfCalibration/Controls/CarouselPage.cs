using System.Windows.Forms;
namespace Ixdalin.SelfCalibration.Controls
{
    /// <summary>
    /// The interface ICarouselPage defines the page
    /// </summary>
    public interface ICarouselPage
    {
        string Name { get;}
        Control Control { get; }
        string HelpText { get;}
        /// <summary>
        /// Raised when the page requests a carousel action.
        /// </summary>
        event CarouselCommand.ActionHandler Action;
    }

    /// <summary>
    /// The interface ICarouselPageProvider defines the
    /// minimum needed interface to build a carousel.
    /// </summary>
    public interface ICarouselPageProvider
    {
        int NumberOfPages { get;}
        /// <summary>
        /// idx runs from 0 to NumberOfPages-1.
        /// </summary>
        ICarouselPage GetControl(int idx);
    }
}
