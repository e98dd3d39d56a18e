using System;
using System.Windows.Forms;

namespace Ixdalin.SelfCalibration.Controls
{
    /// <summary>
    /// define new control with an event
    /// </summary>
    public class BasicCarouselPage : ICarouselPage
    {
        /// <summary>
        /// Detect action calls from one of the controls.
        /// </summary>
        public event CarouselCommand.ActionHandler Action;

        private Control control_;
        private string name_;
        private string help_;

        /// <inheritdoc/>
        public string Name
        {
            get { return name_;}
        }
        /// <inheritdoc/>
        public Control Control
        {
            get { return control_;}
        }

        /// <inheritdoc/>
        public string HelpText
        {
            get { return help_; }
        }

        /// <summary>
        /// Create control with name.
        /// </summary>
        /// <param name="control">The control or a container control.</param>
        public BasicCarouselPage(Control control)
        {
            // These are placeholders until SetText is called.
            name_ = "name";
            control_ = control;
            help_ = "help";
        }

        /// <summary>
        /// Provide title and help for title in the guidance panel.
        /// </summary>
        /// <param name="name">Page label of the title guidance.</param>
        /// <param name="help">Help text.</param>
        public void SetText(string name, string help)
        {
            // The Carousel reads Name for the navigation strip only in InitCarousel, so call this
            // before then. The name and help text shown in the help panel are re-read on every
            // page change.
            name_ = name;
            help_ = help;
        }
    }
}
