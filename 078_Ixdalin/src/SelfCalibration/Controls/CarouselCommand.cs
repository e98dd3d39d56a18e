using System;

namespace Ixdalin.SelfCalibration.Controls
{
	/// <summary>
	/// Commands send to the Carousel
	/// </summary>
	public class CarouselCommand
	{
        #region Action
		/// <summary>
		/// Commands that are supported by the Carousel
		/// </summary>
		public enum CarouselActionCommand
		{
			/// <summary>
			/// Next or previous page of the next and previous button
			/// </summary>
			GotoPageRelative    = 0,
			/// <summary>
			/// Page clicked in the panel
			/// </summary>
			GotoPageAbsolute    = 1
		};
        #endregion Action

		/// <summary>
		/// This must hold a boxed int, because the Carousel unboxes it with (int). For a relative
		/// command it is an offset added to the current page, such as 1 or -1. For an absolute
		/// command it is a zero-based index. The Carousel clamps both.
		/// </summary>
		private object parameter_;
		/// <summary>
		/// Parameter []
        /// EventArgs if GotoPageRelative = page count
        /// else GotoPageAbsolute = page index
		/// </summary>
		public object Parameter
		{
			get{return parameter_;}
		}

		private CarouselActionCommand command_;
		/// <summary>
		/// GotoPage command
		/// </summary>
		public CarouselActionCommand Command
		{
			get{return command_;}
		}
		
		/// <summary>
		/// Create a carousel command
		/// </summary>
		/// <param name="command">Command</param>
		/// <param name="parameter">Parameter</param>
		public CarouselCommand(CarouselActionCommand command, object parameter)
		{
			// The command and parameter cannot change after construction.
			parameter_ = parameter;
			command_ = command;
		}
        /// <summary>
        /// Notifies the listener in case an action is executed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="action"></param>
        public delegate void ActionHandler(ICarouselPage sender, CarouselCommand action);
	}
}
